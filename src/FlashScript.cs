/*
 * Rewinds and replays the animation on the child named group, then moves the object to the given
 * point.
 */
using System;
using UnityEngine;

[Serializable]
public class FlashScript : MonoBehaviour
{
	private Animation myAnimation;

	private Transform myTransform;

	public virtual void Awake()
	{
		myTransform = transform;
		myAnimation = myTransform.Find("group").animation;
	}

	public virtual void init(Vector3 p)
	{
		myAnimation.Rewind();
		myAnimation.Play();
		myTransform.position = p;
	}
}
