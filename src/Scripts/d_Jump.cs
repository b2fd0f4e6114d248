/*
 * A spring that launches the player straight up at rebound, about 0.3 s after entry; for example,
 * rebound 12 gives a velocity of (0, 12, 0).
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class d_Jump : MonoBehaviour {
	public int rebound;
	private GameControl gameControl;
	private Animation myAnimation;
	private Vector3 force;
	
	virtual public void Start () {
		gameControl = (GameControl) GameObject.FindGameObjectWithTag("GameController").GetComponent(typeof(GameControl));
		myAnimation = animation;
		force = new Vector3(0,rebound,0);
	}

	virtual public IEnumerator DoggieEnter(bool grounded ) {
		CharacterMotor.inTrigger = true;
		GameControl.deejay["Spring"].Play();
		myAnimation.Play();
		yield return new WaitForSeconds(0.2f);
		// The launch happens only if the shared CharacterMotor.inTrigger flag is still true after
		// 0.2 s. DoggieExit clearing the flag cancels it.
		if(CharacterMotor.inTrigger) {
			CharacterMotor.inTrigger = false;
			yield return new WaitForSeconds(0.1f);
			GameControl.playerMotor.SetVelocity(force);
		}
	}
	
	virtual public void DoggieExit(){ CharacterMotor.inTrigger = false; }
	new public void Main () {}
}
