/*
 * Moves a camera after a target each frame, easing field of view, position and rotation toward
 * values set by presets. A held stick selects the close preset. A release starts the ZoomOut
 * coroutine, which switches to the far preset after 0.8 seconds if nothing changed. Pan and Switch
 * retarget the camera to other objects, disabling player control and the HUD, and later return to
 * the player. Shared state comes from GameControl statics, and Start must run before Update.
 */
using System;
using UnityEngine;
using System.Collections;

using UnityScript.Lang;

[Serializable]
public class SmoothFollow : MonoBehaviour
{
	public  Transform target;
	/// <summary>
	/// Offsets along x and y from the target are scaled by lens. Damping is a per-second lerp rate:
	/// 4 at 0.02-second frames closes 8 percent of the gap.
	/// </summary>
	private int distance = 23;
	private int height = 23;
	private int view = 42;
	private int damping = 4;
	/// <summary>
	/// Presets for a held stick (close, wide view) and a released one (far, narrow view).
	/// </summary>
	private int stickDown_zoom = 7;
	private int stickDown_damp = 5;
	private int stickDown_view = 60;
	private int stickUp_zoom = 22;
	private int stickUp_damp = 1;
	private int stickUp_view = 42;
	[NonSerialized]
	public static double lens;
	private UnityScript.Lang.Array triggered;
	private GameControl gameControl;
	private bool isZooming;
	private Quaternion rotation;
	private int zoomCount;
	private float calcDamping;
	private Transform myTransform;
	private Camera cam;
	private Plane[] planes;
	private bool isPaning;
	private Vector3 direction;
	public virtual void Start()
	{
		gameControl = (GameControl)GameObject.FindGameObjectWithTag( "GameController" ).GetComponent( typeof ( GameControl ) );
		// Collected once here; Switch disables all of these except its target.
		triggered = GameObject.FindGameObjectsWithTag( "Triggered" );
		myTransform = transform;
		cam = this.camera;
		lens = Butler.lens;
		Vector3 vector = myTransform.position;
		vector.z = target.position.z;
		myTransform.position = vector;
		Vector3 vector2 = myTransform.position;
		vector2.x = (float)( target.position.x + distance * lens );
		myTransform.position = vector2;
		Vector3 vector3 = myTransform.position;
		vector3.y = (float)( target.position.y + height * lens );
		myTransform.position = vector3;
	}
	public virtual void Update()
	{
		if ( Input.GetKey( KeyCode.Escape ) && GameControl.quitEnabled )
		{
			gameControl.GameQuit();
		}
		if ( !GameControl.isPaused )
		{
			if ( GameControl.playerMotor )
			{
				if ( GameControl.stickDown && !isPaning )
				{
					distance = stickDown_zoom;
					height = stickDown_zoom;
					view = stickDown_view;
					damping = stickDown_damp;
					// Grabbing the stick again after a release shows the HUD that ZoomOut hides.
					if ( isZooming )
					{
						GameControl.gameScreen.ToggleHUD( "show" );
					}
					isZooming = false;
				}
				else if ( ( !( isZooming || GameControl.playerMotor.jumping.jumping ) ) && !isPaning )
				{
					isZooming = true;
					StartCoroutine_Auto( ZoomOut() );
				}
			}
			calcDamping = damping * Time.deltaTime;
			this.camera.fieldOfView = Mathf.Lerp( this.camera.fieldOfView, view, calcDamping );
			// z follows the target directly, while x and y follow the target plus scaled offsets.
			float z = Mathf.Lerp( myTransform.position.z, target.position.z, calcDamping );
			Vector3 vector = myTransform.position;
			vector.z = z;
			myTransform.position = vector;
			float x = Mathf.Lerp( myTransform.position.x, (float)( target.position.x + distance * lens ), calcDamping );
			Vector3 vector2 = myTransform.position;
			vector2.x = x;
			myTransform.position = vector2;
			float y = Mathf.Lerp( myTransform.position.y, (float)( target.position.y + height * lens ), calcDamping );
			Vector3 vector3 = myTransform.position;
			vector3.y = y;
			myTransform.position = vector3;
			rotation = Quaternion.LookRotation( target.position - myTransform.position );
			myTransform.rotation = Quaternion.Slerp( myTransform.rotation, rotation, 2f * Time.deltaTime );
		}
	}
	public virtual IEnumerator ZoomOut()
	{
		// zoomCount acts as a token, so only the latest coroutine applies the far preset. For
		// example, after release, grab and release within 0.8 seconds, the first coroutine sees 2
		// against its 1 and does nothing.
		zoomCount++;
		int tmp = zoomCount;
		yield return new WaitForSeconds( 0.8f );
		if ( isZooming && !isPaning && tmp == zoomCount )
		{
			GameControl.gameScreen.ToggleHUD( "hide" );
			distance = stickUp_zoom;
			height = stickUp_zoom;
			view = stickUp_view;
			damping = stickUp_damp;
		}
	}
	public virtual void Goto( Transform trg )
	{
		// These values last only until the held-stick branch of Update overwrites them.
		distance = 15;
		height = 6;
		target = trg;
	}
	public virtual void Pan( Transform trg )
	{
		// Panning to a non-player target hides the HUD and removes control. Passing the player
		// transform ends the pan with damping 2.
		if ( trg != GameControl.player.transform )
		{
			GameControl.gameScreen.ToggleHUD( "hide" );
			isPaning = true;
			distance = stickUp_zoom;
			height = stickUp_zoom;
			view = stickUp_view;
			damping = stickDown_damp;
			target = trg;
			GameControl.playerMotor.canControl = false;
		}
		else
		{
			isPaning = false;
			GameControl.playerMotor.canControl = true;
			distance = stickDown_zoom;
			height = stickDown_zoom;
			view = stickDown_view;
			damping = 2;
			target = trg;
		}
	}
	public virtual bool TestBounds( Transform trg )
	{
		direction = trg.position - GameControl.playerTransform.position;
		// Targets 20 or more units from the player count as unseen; nearer ones are tested as a
		// single point against the camera frustum.
		if ( !( direction.magnitude < 20 ) )
		{
			return false;
		}
		planes = GeometryUtility.CalculateFrustumPlanes( cam );
		return GeometryUtility.TestPlanesAABB( planes, new Bounds( trg.position, Vector3.zero ) );
	}
	public virtual IEnumerator Switch( Transform trg )
	{
		IEnumerator enumerator = UnityRuntimeServices.GetEnumerator( triggered );
		while ( enumerator.MoveNext() )
		{
			GameObject triggeredObject = (GameObject)enumerator.Current;
			if ( triggeredObject != trg.gameObject )
			{
				triggeredObject.SendMessage( "Disable", SendMessageOptions.DontRequireReceiver );
			}
		}
		// An unseen target gets a pan out and back, with pauses waited out before each delay. The
		// target field, set by Pan, is what gets enabled.
		if ( !TestBounds( trg ) )
		{
			Pan( trg );
			while ( GameControl.isPaused )
			{
				yield return null;
			}
			yield return new WaitForSeconds( 0.5f );
			target.gameObject.SendMessage( "Enable", SendMessageOptions.DontRequireReceiver );
			while ( GameControl.isPaused )
			{
				yield return null;
			}
			yield return new WaitForSeconds( 1f );
			Pan( GameControl.playerTransform );
		}
		else
		{
			// A visible target is enabled once the game is unpaused, polling every 0.01 seconds,
			// and then control is restored.
			while ( GameControl.isPaused )
			{
				yield return new WaitForSeconds( 0.01f );
			}
			trg.gameObject.SendMessage( "Enable", SendMessageOptions.DontRequireReceiver );
			GameControl.playerMotor.canControl = true;
		}
	}
	public virtual void Main()
	{
	}
}
