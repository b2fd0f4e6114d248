/*
 * Runs a teleporter whose two ring renderers spin while it is enabled. A listed object that stays
 * in its trigger, or the linked item once it is active, is hidden, moved to spawnPoint with sound,
 * effects and camera pans, then shown again. Enable, Disable and Reset change isEnabled, which
 * DoUpdate and OnTriggerStay both check, so disabling ends the spin loop on its next pass. Reset
 * restores the last non-player object that was teleported.
 */
using UnityEngine;
using System.Collections;

public class tr_Portal : MonoBehaviour {

	public bool isEnabled;
	public bool destroy;
	public bool canDisable = true;
	public Transform item;
	
	bool initEnabled;
	GameControl gameControl;
	Component[] rings;
	int speed;
	Transform myTransform;
	public Transform spawnPoint;
	
	/// <summary>
	/// Names are matched with IndexOf on this comma list; for example, d_Brick is found at index 6.
	/// </summary>
	string teleporters = "d_Box,d_Brick,d_Bridge,Player";
	bool embed;
	bool toggled;
	GameObject resetItem;
	Coroutine updating;

	// Use this for initialization
	public virtual void Start () {
		gameControl = 
			(GameControl) GameObject.FindGameObjectWithTag("GameController").GetComponent(typeof(GameControl));
		
		
		speed = 20;
		rings = GetComponentsInChildren(typeof(Renderer));
		myTransform = transform;
		
		initEnabled = isEnabled;
		if (isEnabled)
			updating = StartCoroutine(DoUpdate());
	
	}
	
	public virtual IEnumerator DoUpdate () {
	while (isEnabled) {
		if (!GameControl.isPaused) {
			// toggled makes the linked item teleport only once until Reset, and embed makes it
			// take spawnPoint's parent afterward.
			if (item && !toggled && item.gameObject.active)
			{
				StartCoroutine(Teleport(item.collider));
				embed = true;
				toggled = true;
			}
			
			
			// Needs at least two renderers in this hierarchy. At speed 20 each ring turns 200
			// degrees a second, and the two turn in opposite directions.
			rings[0].transform.Rotate(Vector3.up * Time.deltaTime*10*speed);
			rings[1].transform.Rotate(Vector3.down * Time.deltaTime*10*speed);
		
		}
		yield return typeof(WaitForEndOfFrame);
	}
	}
	
	public virtual void OnTriggerStay (Collider other) {
		if (isEnabled && teleporters.IndexOf(other.gameObject.name) >= 0)
			StartCoroutine(Teleport(other));
	}
	
	public virtual void Reset (bool trigger) {
		if(trigger) isEnabled = initEnabled;
		spawnPoint.gameObject.SetActiveRecursively(true);
		collider.enabled = true;
		toggled = false;
		
		if (resetItem != null) {
			resetItem.SetActiveRecursively(true);
			resetItem.BroadcastMessage("Reset", false, SendMessageOptions.DontRequireReceiver);
		}
		
		// Stopping the old loop before restarting keeps a single DoUpdate running.
		if (updating != null) StopCoroutine(updating);
		if (isEnabled) 
			updating = StartCoroutine(DoUpdate());
	}
	
	public virtual IEnumerator Teleport (Collider other) {
		GameControl.crates.Add(transform);
		
		if (other.gameObject.name != "Player")
			resetItem = other.gameObject;
		
		// Disabling the collider stops OnTriggerStay from starting another teleport while this one
		// runs.
		collider.enabled = false;
		if (!GameControl.camScript.TestBounds(spawnPoint))
			GameControl.playerMotor.canControl = false;
		
		GameControl.deejay["TeleIn"].Play();
		GameControl.effect["Spawn"].StartCoroutine(GameControl.effect["Spawn"].init(myTransform.position));
		gameControl.flash.init(myTransform.position);
	
		
		while (GameControl.isPaused)
			yield return null;
		
		
		// Objects without a rigidbody are handled as the player: control is turned off,
		// CharacterMotor velocity is zeroed, and one frame passes before hiding.
		if (other.gameObject.rigidbody)
			other.gameObject.rigidbody.velocity = Vector3.zero;
		else {
			GameControl.playerMotor.canControl = false;
			CharacterMotor.velocity = Vector3.zero;
			yield return typeof(WaitForEndOfFrame);
		}
		
		
		other.gameObject.SetActiveRecursively(false);
		
		while (GameControl.isPaused)
			yield return null;
		yield return new WaitForSeconds(0.4f);
		
		
		GameControl.camScript.Pan(spawnPoint);
		
		other.gameObject.transform.position = spawnPoint.position;
		
		if (embed)
			other.gameObject.transform.parent = spawnPoint.parent;
		embed = false;
		
		GameControl.deejay["TeleOut"].Play();
		GameControl.effect["Spawn"].StartCoroutine(GameControl.effect["Spawn"].init(spawnPoint.position));
		gameControl.flash.init(spawnPoint.position);
		
		
		while (GameControl.isPaused)
			yield return null;
		yield return new WaitForSeconds(0.4f);
		
		
		other.gameObject.SetActiveRecursively(true);
		
		while (GameControl.isPaused)
			yield return null;
		yield return new WaitForSeconds(0.4f);
		
		
		GameControl.playerMotor.canControl = true;
		GameControl.camScript.Pan(GameControl.playerTransform);
		
		// A destroy portal is spent after one use; otherwise the collider is re-enabled for the
		// next one.
		if (destroy) {
			spawnPoint.gameObject.SetActiveRecursively(false);
			gameObject.SetActiveRecursively(false);
		} else {
			collider.enabled = true;
		}
	}
	
	public virtual void Enable () {
		if (isEnabled) {
			if (canDisable)
				isEnabled = false;
		} else {
			isEnabled = true;
			if (updating != null) StopCoroutine(updating);
			updating = StartCoroutine(DoUpdate());
		}
	}
	
	public virtual void Disable () {
		if (canDisable)
			isEnabled = false;
	}
}
