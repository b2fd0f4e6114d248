/*
 * Slows the player passing through a tree, and on an airborne entry it blocks jumping for a short
 * time while it rustles.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class d_Tree : MonoBehaviour {
	
	private GameControl gameControl;
	private Animation myAnimation;
	
	virtual public void Start () {
		gameControl = (GameControl) GameObject.FindGameObjectWithTag("GameController").GetComponent(typeof(GameControl));
		myAnimation = animation;
	}
	
	virtual public IEnumerator DoggieEnter( bool grounded ) {
		// Only the horizontal parts are halved, so (6, y, -4) becomes (3, y, -2); vertical speed
		// is kept.
		GameControl.playerMotor.movement.velocity.x = GameControl.playerMotor.movement.velocity.x * 0.5f;
		GameControl.playerMotor.movement.velocity.z = GameControl.playerMotor.movement.velocity.z * 0.5f;
		yield return new WaitForSeconds(0.1f);
		// grounded is the value passed at entry and is not rechecked after the 0.1 s wait; jumping
		// stays off for 0.3 s.
		if(!grounded) {
			GameControl.playerMotor.jumping.enabled = false;
			GameControl.deejay["Rustle"].Play();
			myAnimation.Play();
			yield return new WaitForSeconds(0.3f);
			GameControl.playerMotor.jumping.enabled = true;
		}
	}
	new public void Main () {}
}
