/*
 * Makes a cloud strike the player once per visit. Entering plays the cloud's animation, sound and
 * effect. After 0.2 s it adds a blast and a flash at the player's position and calls OnHurt on the
 * player script.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class d_Cloud : MonoBehaviour {	
	private GameControl gameControl;
	private Animation myAnimation;
	private Transform myTransform;
	private bool attackYield;
		
	virtual public void Start () {
		gameControl = (GameControl) GameObject.FindGameObjectWithTag("GameController").GetComponent(typeof(GameControl));
		myAnimation = animation;
		myTransform = transform;
	}
	
	virtual public IEnumerator DoggieEnter(bool grounded) {
		// attackYield blocks re-entry for the whole 2 s sequence, which is a 0.2 s wind-up plus a
		// 1.8 s cooldown.
		if(!attackYield){
			attackYield = true;
			myAnimation.Play();
			GameControl.deejay["AttackCloud"].Play();
			GameControl.effect["AttackCloud"].gameObject.SetActiveRecursively(true);
			GameControl.effect["AttackCloud"].StartCoroutine(GameControl.effect["AttackCloud"].init(myTransform.position));
			yield return new WaitForSeconds(0.2f);
			GameControl.deejay["Blast"].Play();
			GameControl.effect["Blast"].StartCoroutine(GameControl.effect["Blast"].init(GameControl.playerTransform.position));			
			gameControl.flash.init(GameControl.playerTransform.position);
			GameControl.playerScript.OnHurt();			
			yield return new WaitForSeconds(1.8f);
			attackYield = false;	
		}
	}
	new public void Main () {}
}
