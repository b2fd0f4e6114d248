/*
 * Spins this object about its forward axis at 10 times speed degrees a second while enabled; for
 * example, speed 3 gives 30. Enable toggles the spin, Disable stops it when allowed, and Reset
 * restores the starting rotation.
 */
using UnityEngine;
using System.Collections;

public class tr_Rainbow : MonoBehaviour {
	
	public int speed;
	public bool isEnabled;
	public bool canDisable = true;
	
	bool initEnabled;
	Quaternion initRotation;
	Transform myTransform;
	GameControl gameControl;
	

	// Use this for initialization
	public virtual void Start () {
		myTransform = transform;
		initEnabled = isEnabled;
		initRotation = myTransform.rotation;
		
		gameControl = 
			(GameControl) GameObject.FindGameObjectWithTag("GameController").GetComponent(typeof(GameControl));
		
		
		if (isEnabled)
			StartCoroutine(DoUpdate());
	}
	
	public virtual IEnumerator DoUpdate () {
		while (isEnabled) {
			if (!GameControl.isPaused)
				myTransform.Rotate(Vector3.forward * Time.deltaTime*10*speed);
			yield return typeof(WaitForEndOfFrame);
		}
	}
	
	public virtual void Enable () {
		if (isEnabled) {
			if (canDisable)
				isEnabled = false;
		} else {
			isEnabled = true;
			// Stopping all coroutines before restarting keeps only one spin loop running.
			StopAllCoroutines();
			StartCoroutine(DoUpdate());
		}
	}
	
	public virtual void Reset (bool trigger) {
		myTransform.rotation = initRotation;
		// With trigger true, the enabled state saved in Start returns as well.
		if(trigger) isEnabled = initEnabled;
		StopAllCoroutines();
		if (isEnabled) 
			StartCoroutine(DoUpdate());
	}
	
	public virtual void Disable () {
		if (canDisable)
			isEnabled = false;
	}
}
