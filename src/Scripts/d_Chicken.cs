/*
 * Makes a chicken act as a turret while the player is inside its area. It turns to face the player
 * and fires the shared egg from GameControl. DoggieEnter starts two coroutines that share the
 * intruder and fire flags: Attack raises fire each second, and Enable uses that flag to shoot and
 * otherwise turns. DoggieExit or OnHurt clear both flags, which ends both loops.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class d_Chicken : MonoBehaviour {
	public int power;
	private GameControl gameControl;
	private Transform player;
	private Transform spawnPoint;
	private Animation myAnimation;
	private Transform myTransform;
	private Quaternion rotation;
	private bool intruder;
	private bool rotate;
	private float calcDamping;
	private bool fire;
	private Vector3 target;

	
	public d_Chicken() { power = 1; }
	
	virtual public void Start () {
		gameControl = (GameControl) GameObject.FindGameObjectWithTag("GameController").GetComponent(typeof(GameControl));
		player = GameObject.FindGameObjectWithTag("Player").transform;
		spawnPoint = transform.Find("exitpoint").transform;
		myAnimation = transform.Find("chicken").animation;
		myTransform = transform;
	}
	
	virtual public void DoggieEnter(bool grounded) {
		// Stopping running coroutines first keeps a repeat entry from adding a second pair of
		// Enable and Attack loops beside the old ones.
		StopAllCoroutines();
		intruder = true;
		GameControl.deejay["AttackChicken"].Play();
		myAnimation.CrossFade("aim", 0.2f);
		StartCoroutine(Enable());
		StartCoroutine(Attack());
	}
	
	virtual public System.Collections.IEnumerator DoggieExit(bool grounded) {
		intruder = false;
		fire = false;
		myAnimation.CrossFade("return", 0.2f);
		yield return new WaitForSeconds(0.3f);
		myAnimation.CrossFade("idle", 0.2f);
	}
	
	virtual public IEnumerator Enable() {
		while (intruder) {
			while(GameControl.isPaused) yield return new WaitForSeconds(0.01f);
			if(fire) {
				fire = false;
				GameControl.deejay["Pop"].Play();
				yield return new WaitForSeconds(0.2f);
				myAnimation.CrossFade("attack", 0.1f);
				gameControl.eggBall.gameObject.SetActiveRecursively(true);
				// The egg is a single object owned by gameControl, so each shot reactivates it and
				// re-initialises it at the exit point. Its launch vector is forward times 400
				// times power, so power 2 gives length 800.
				gameControl.eggBall.init(spawnPoint.position, myTransform.forward * 400 *power);
				yield return new WaitForSeconds(0.5f);
			}
			else {
				// The Slerp fraction is 10 times the frame time, so at 0.02 s the chicken turns
				// 0.2 of the remaining angle per step. The target is flattened to the chicken's
				// height, so it turns only about the vertical axis.
				calcDamping = 10 * Time.deltaTime;
				target = player.position;
				target.y = myTransform.position.y;
				rotation = Quaternion.LookRotation(target -myTransform.position);
				myTransform.rotation = Quaternion.Slerp (myTransform.rotation, rotation, calcDamping);
			}		
			yield return typeof(WaitForFixedUpdate);
		}
	}

	virtual public IEnumerator Attack() {
		while(intruder) {
			while(GameControl.isPaused) yield return new WaitForSeconds(0.01f);
			yield return new WaitForSeconds(1);
			// Rechecked after the one-second wait so that an exit during the wait leaves no shot
			// pending.
			if(intruder) fire = true;
		}		
	}
	
	virtual public void OnHurt() {
		fire = false;
		intruder = false;
		GameControl.deejay["AttackChicken"].Play();
		GameControl.deejay["Pooff"].Play();
		GameControl.effect["Pooff"].StartCoroutine(GameControl.effect["Pooff"].init(myTransform.position));
		gameObject.SetActiveRecursively(false);
		gameObject.active=false;
	}
	new public void Main () {}
}
