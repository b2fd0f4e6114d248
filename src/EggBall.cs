/*
 * A reusable projectile. Start hides it and makes it kinematic. init shows it at a point, clears
 * leftover motion and pushes it with a force. On a collision it sends OnHurt to what it hit, plays
 * the Splat sound and the Splatter effect at its position, and hides itself again until the next
 * init.
 */
using System;
using UnityEngine;

[Serializable]
public class EggBall : MonoBehaviour
{
	private GameControl gameControl;

	private Transform myTransform;

	private Rigidbody myBody;

	private Collider myCollider;

	private Renderer myRenderer;

	public virtual void Start()
	{
		gameControl = ((GameControl)GameObject.FindGameObjectWithTag("GameController").GetComponent(typeof(GameControl)));
		myTransform = transform;
		myCollider = collider;
		myCollider.enabled = false;
		myRenderer = renderer;
		myRenderer.enabled = false;
		myBody = rigidbody;
		myBody.Sleep();
		myBody.isKinematic = true;
	}

	public virtual void init(Vector3 p, Vector3 force)
	{
		myTransform.position = p;
		myCollider.enabled = true;
		myRenderer.enabled = true;
		myBody.isKinematic = false;
		// Cleared so speed or spin left from a previous throw does not add to the new force.
		myBody.velocity = Vector3.zero;
		myBody.angularVelocity = Vector3.zero;
		myTransform.LookAt(GameControl.camTransform);
		myBody.AddForce(force);
	}

	public virtual void OnCollisionEnter(Collision collision)
	{
		Collider other = collision.collider;
		other.gameObject.SendMessage("OnHurt", SendMessageOptions.DontRequireReceiver);
		GameControl.deejay["Splat"].Play();
		GameControl.effect["Splatter"].StartCoroutine(GameControl.effect["Splatter"].init(myTransform.position));
		myCollider.enabled = false;
		myRenderer.enabled = false;
		myBody.Sleep();
		myBody.isKinematic = true;
	}
}
