/*
 * Runs a switch that is set off when the doggie touches it or a cannonball hits it. It plays its
 * feedback, hands the camera to a target object and then deactivates its own parent; Reset brings
 * the target back.
 */
using UnityEngine;
using System.Collections;

public class d_Trigger : MonoBehaviour {
	
	public Transform target;
	
	GameControl gameControl;
	Animation myAnimation;
	Vector3 direction;
	bool entered;

	// Use this for initialization
	public void Start () {
		gameControl = 
			(GameControl) GameObject.FindGameObjectWithTag("GameController").GetComponent(typeof(GameControl));
		myAnimation = animation;
	}

	public virtual IEnumerator DoggieEnter (bool grounded) {
		// entered blocks a second run while the sequence is still waiting, because both
		// DoggieEnter and OnHurt start it.
		if (!entered) {
			GameControl.crates.Add(transform);
			target.gameObject.SendMessage("Repos",SendMessageOptions.DontRequireReceiver);
			
			entered = true;
			myAnimation.Play();
			GameControl.deejay["Trigger"].Play();
			GameControl.effect["Trigger"].StartCoroutine(GameControl.effect["Trigger"].init(transform.position));
			
			// Player control is turned off when TestBounds rejects the target.
			if (!GameControl.camScript.TestBounds(target))
				GameControl.playerMotor.canControl = false;
			
			// Each pause loop only delays the start of the wait after it, so 0.9 s of unpaused
			// waiting pass before the camera switch.
			while (GameControl.isPaused)
				yield return null;
			yield return new WaitForSeconds(0.3f);
			GameControl.deejay["Pooff"].Play();
			GameControl.effect["Pooff"].StartCoroutine(GameControl.effect["Pooff"].init(transform.position));
			
			collider.enabled = false;
			while (GameControl.isPaused)
				yield return null;
			yield return new WaitForSeconds(0.6f);
			
			GameControl.camScript.StartCoroutine(GameControl.camScript.Switch(target));
			
			entered = false;
			transform.parent.gameObject.SetActiveRecursively(false);
		}
	}
	
	public virtual void Reset () {
		collider.enabled = true;
		// Reset(true) lets receivers such as tr_Portal and tr_Rainbow restore their starting
		// enabled state.
		target.gameObject.SetActiveRecursively(true);
		target.gameObject.SendMessage("Reset", true, SendMessageOptions.DontRequireReceiver);
	}
	
	public virtual void OnHurt () {
		StartCoroutine(DoggieEnter(false));
	}
}
