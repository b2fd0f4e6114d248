/*
 * A switch that, on entry or when hurt, sends Repos to its target and plays feedback. After 0.6 s
 * it has the camera script run Switch on the target. Reset forwards Reset(true) to the target, and
 * neither message requires a receiver.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class d_Switch : MonoBehaviour {
	public Transform target;
	
	private GameControl gameControl;
	private Animation myAnimation;
	private Vector3 direction;
	private bool entered;
	
	virtual public void Start () {
		gameControl = (GameControl) GameObject.FindGameObjectWithTag("GameController").GetComponent(typeof(GameControl));		
		myAnimation = animation;
	}
	
	virtual public IEnumerator DoggieEnter(bool grounded) {
		// entered blocks re-triggering until 0.4 s after the camera move begins, about 1 s in all
		// plus any pause.
		if(!entered) {
			GameControl.crates.Add(transform);
			target.gameObject.SendMessage("Repos", SendMessageOptions.DontRequireReceiver);
			entered = true;
			myAnimation.Play();
			GameControl.deejay["Trigger"].Play();
			GameControl.effect["Trigger"].StartCoroutine(GameControl.effect["Trigger"].init(transform.position));
			if(!GameControl.camScript.TestBounds(target)) GameControl.playerMotor.canControl = false; // target buggs screen
			while(GameControl.isPaused) yield return null;
			yield return new WaitForSeconds(0.6f);
			GameControl.camScript.StartCoroutine(GameControl.camScript.Switch(target));
			yield return new WaitForSeconds(0.4f);
			entered = false;
		}
	}
	
	virtual public void Reset(){ target.gameObject.SendMessage("Reset", true, SendMessageOptions.DontRequireReceiver);	}
	virtual public void OnHurt(){ StartCoroutine(DoggieEnter(false)); }
	new public void Main () {}	
}
