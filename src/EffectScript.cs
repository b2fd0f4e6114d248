/*
 * Reuses one particle effect: init moves it to a point and plays its child emitter, then parks it
 * back at the position recorded in Start; kill stops the emitter and clears its particles. Start
 * must run first, and init must be run with StartCoroutine.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class EffectScript : MonoBehaviour
{
	private GameControl gameControl;

	private ParticleSystem myEmitter;

	private Transform myTransform;

	private Vector3 home;

	public virtual void Start()
	{
		gameControl = ((GameControl)GameObject.FindGameObjectWithTag("GameController").GetComponent(typeof(GameControl)));
		myTransform = transform;
		myEmitter = ((ParticleSystem)myTransform.GetComponentInChildren(typeof(ParticleSystem)));
		home = myTransform.position;
	}

	public virtual IEnumerator init(Vector3 p)
	{
		myTransform.position = p;
		myEmitter.Play();
		// Waits one second past the emitter duration so the last particles can finish before the
		// object moves back.
		yield return new WaitForSeconds(myEmitter.duration + 1);
		myTransform.position = home;
	}

	public virtual void kill()
	{
		myEmitter.Stop();
		myEmitter.Clear();
	}
}
