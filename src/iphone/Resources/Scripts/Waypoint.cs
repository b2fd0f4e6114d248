/*
 * Moves this object toward waypoint[wp_current] each unpaused frame at speed units per second. It
 * can optionally turn to face its travel. On arrival it advances, either wrapping to 0 (loop) or
 * reversing at either end. Stepping halts at each arrival until Enable is called again. Repos
 * records the start index and direction, and Reset restores them.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Waypoint : MonoBehaviour {
	public Transform[] waypoint;
	public bool stepping;
	public bool loop;
	public float speed;
	public bool isEnabled;
	public bool canDisable;
	public bool lookie;
	
	private int initWP;
	private int initDirection;
	private float damping;
	private object rotation;
	private Vector3 target;
	private Vector3 moveDirection;
	private Vector3 velocity;
	private int wp_current;
	private int direction;
	private Transform myTransform;
	private GameControl gameControl;
    
	public Waypoint() {
		speed=1;
		canDisable=true;
	}
	
	public virtual void Start (){
		damping = 6.0f;
		// Starting at index 1 with direction 1 means the object first heads to waypoint[1]. Reset
		// then places it at waypoint[0].
		wp_current = 1;
		direction = 1;
		myTransform = transform;
		gameControl = (GameControl)GameObject.FindGameObjectWithTag("GameController").GetComponent(typeof(GameControl));
		Repos();
		if (isEnabled) {
			StartCoroutine(DoUpdate());
		}
		
	}
	
	public virtual void Repos () {
		initWP = wp_current;
		initDirection = direction;
	}
	
	public virtual void Reset (bool trigger) {
		wp_current = initWP;
		direction = initDirection;
		myTransform.position = waypoint[wp_current-direction].position;
		if (trigger) {
			isEnabled=false;
		}
	}
	
	public virtual IEnumerator DoUpdate () {
		while (isEnabled) {
			target = waypoint[wp_current].position;

			if (!GameControl.isPaused) {
				moveDirection = target - myTransform.position;
				if (moveDirection.magnitude<0.1f) {
					wp_current+= direction;
					// Example with 4 waypoints and no loop: arriving at 3 gives 4, which equals
					// Length, so it becomes 2 with direction -1. Arriving at 0 gives -1, so it
					// becomes 1 with direction 1.
					if (wp_current==waypoint.Length) {
						if (loop) {
							wp_current=0;
						}
						else {
							wp_current-=2;
							direction=-1;
						}
					}
					else if (wp_current<0) {
						wp_current=1;
						direction=1;
					}
					if (stepping) {
						isEnabled = false;
					}
				}
				else {
					velocity = moveDirection.normalized*speed;
					myTransform.Translate(velocity*Time.deltaTime, Space.World);
					if (moveDirection.magnitude>=0.1f) {
						if (lookie) {transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(moveDirection), damping*Time.deltaTime);}
					}
				}
			}
			yield return typeof(WaitForEndOfFrame);
		}
	}
	
	public virtual void Enable () {
		if (isEnabled) {
			if (canDisable) {
				isEnabled=false;
			}
		}
		else {
			isEnabled=true;
			// Stopping first ensures only one DoUpdate loop drives the object.
			StopAllCoroutines();
			StartCoroutine(DoUpdate());
		}
	}
	
	public virtual void Disable () {
		if (canDisable) {
			isEnabled=false;
		}
	}

	public virtual void  Main (){
	}
}
