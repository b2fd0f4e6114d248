/*
 * Fires the shared cannonball. Enable replays the cannon animation and sounds the blast and flash
 * at the exitPoint child. It then waits 0.2 s plus any pause, activates the ball and launches it
 * along this cannon's forward axis.
 */
using UnityEngine;
using System.Collections;

public class tr_Cannon : MonoBehaviour {
	
	public int power = 1;
	
	GameControl gameControl;
	Vector3 spawnPoint;
	Animation myAnimation;
	Transform myTransform;

	public virtual void Start () {
		gameControl = 
			(GameControl) GameObject.FindGameObjectWithTag("GameController").GetComponent(typeof(GameControl));
		
		myAnimation=transform.Find("cannon").animation;
		myTransform = transform;
	}

	public virtual IEnumerator Enable () {
		myAnimation.Rewind();
		myAnimation.Play();
		spawnPoint = myTransform.Find("exitPoint").transform.position;
		
		GameControl.deejay["Blast"].Play();
		gameControl.flash.init(spawnPoint);
		
		yield return new WaitForSeconds(0.2f);
		
		while (GameControl.isPaused)
			yield return new WaitForSeconds(0.01f);
		
		GameControl.effect["Blast"].StartCoroutine(GameControl.effect["Blast"].init(spawnPoint));
		gameControl.cannonBall.gameObject.SetActiveRecursively(true);
		// Force is 400 per power unit, so power 2 gives 800 along forward.
		gameControl.cannonBall.init(spawnPoint,
		                  myTransform.forward * 400 * power);
		
		
	}
}
