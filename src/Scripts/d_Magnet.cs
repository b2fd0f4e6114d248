/*
 * Pulls the player toward the magnet in two phases. While CharacterMotor.bonk holds, it only
 * watches the distance and gives up once the player moves away. Afterwards, while the player has
 * control, it draws the player in each frame until the player is within 0.5 units or inTrigger is
 * cleared.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class d_Magnet : MonoBehaviour {
	public bool tractorBeam;

	private GameControl gameControl;	
	private Transform myTransform;
	private bool inTrigger;
	/// <summary>
	/// This field is static, so each magnet's Start overwrites it and the last one to start wins.
	/// </summary>
	[System.NonSerialized]public static SphereCollider trigger;
	private Vector3 vel;
	private Vector3 directionVector;
	private float directionLength;
	private float recLength;
	
	virtual public void Start () {		
		gameControl = (GameControl) GameObject.FindGameObjectWithTag("GameController").GetComponent(typeof(GameControl));			
		myTransform = transform;
		inTrigger = false;
		trigger = (SphereCollider)myTransform.GetComponent(typeof(SphereCollider)); }
	
	virtual public IEnumerator DoggieEnter(bool grounded ) {
		inTrigger = true;	
		vel = Vector3.zero;	
		directionVector = GameControl.playerTransform.position - myTransform.position;
		recLength = directionVector.magnitude;
		while(CharacterMotor.bonk && inTrigger) {
			directionVector = GameControl.playerTransform.position - myTransform.position;
			directionLength = directionVector.magnitude;
			if(!(directionLength<=recLength)) inTrigger = false;
			recLength = directionLength;		
			yield return null;
		}				
		while(!CharacterMotor.bonk && inTrigger && GameControl.playerMotor.canControl) {
			while(GameControl.isPaused) yield return null;
			directionVector = GameControl.playerTransform.position - myTransform.position;
			directionLength = directionVector.magnitude;
			if(!(directionLength>=0.5f)) inTrigger = false;	
			else if(tractorBeam && !(directionLength>=1)) GameControl.playerMotor.movement.velocity = (myTransform.position - GameControl.playerTransform.position)*8;
			else GameControl.playerTransform.position = Vector3.SmoothDamp(GameControl.playerTransform.position, myTransform.position, ref vel, directionLength*0.2f, 3);
			yield return null;
		}		
		inTrigger = false;
	}
	
	virtual public void DoggieExit(bool grounded) { inTrigger = false; }
	new public void Main () {}
}
