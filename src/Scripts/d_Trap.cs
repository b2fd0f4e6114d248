/*
 * A trap that hurts the player, plays its trap animation and sound, then retracts after 2 s.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class d_Trap : MonoBehaviour {	
	private GameControl gameControl;
	private Collider myCollider;
	private Animation myAnimation;

	virtual public void Start () {
		gameControl = (GameControl) GameObject.FindGameObjectWithTag("GameController").GetComponent(typeof(GameControl));
		myCollider = collider;
		myAnimation = animation;
	}

	virtual public IEnumerator DoggieEnter(bool grounded) {
		// The collider stays off for the whole 2 s so that the player cannot set the trap off
		// again during the sequence.
		myCollider.enabled = false;
		GameControl.playerScript.OnHurt();			
		myAnimation.Stop();
		myAnimation.CrossFade("trap");
		GameControl.deejay["AttackTrap"].Play();
		yield return new WaitForSeconds(2);
		myAnimation.Stop();
		myAnimation.CrossFade("retract");
		myCollider.enabled = true;
	}	
	new public void Main () {}
}
