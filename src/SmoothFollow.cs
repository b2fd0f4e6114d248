using System;
using UnityEngine;
using System.Collections;

using UnityScript.Lang;
using Boo.Lang;
using Boo.Lang.Runtime;
using System.Runtime.CompilerServices;

[Serializable]
public class SmoothFollow : MonoBehaviour
{
	public  Transform target;
	private int distance = 23;
	private int height = 23;
	private int view = 42;
	private int damping = 4;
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
		triggered = new UnityScript.Lang.Array();
		triggered = (UnityScript.Lang.Array)(System.Array)GameObject.FindGameObjectsWithTag( "Triggered" );
		myTransform = transform;
		cam = this.camera;
		lens = Butler.lens;
		float z = target.position.z;
		Vector3 vector = myTransform.position;
		double num;
		Vector3 vector2;
		double num2;
		Vector3 vector3;
		float z2 = ( vector.z = z );
		Vector3 pixelInset;
		myTransform.position = pixelInset = vector;
		num = target.position.x + (double)distance * lens;
		vector2 = myTransform.position;
		float x;
		vector2.x = x = (float)num;
		Vector3 pixelInset2;
		myTransform.position = pixelInset2 = vector2;
		num2 = target.position.y + (double)height * lens;
		vector3 = myTransform.position;
		float y;
		vector3.y = y = (float)num2;
		Vector3 pixelInset3;
		myTransform.position = pixelInset3 = vector3;
	}
	public virtual void Update()
	{
		if ( Input.GetKey( KeyCode.Escape ) && GameControl.quitEnabled )
		{
			gameControl.GameQuit();
		}
		if ( !GameControl.isPaused )
		{
			if ( (UnityEngine.Object)GameControl.playerMotor )
			{
				if ( GameControl.stickDown && !isPaning )
				{
					distance = stickDown_zoom;
					height = stickDown_zoom;
					view = stickDown_view;
					damping = stickDown_damp;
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
			float z = Mathf.Lerp( myTransform.position.z, target.position.z, calcDamping );
			Vector3 vector = myTransform.position;
			float z2;
			vector.z = z2 = z;
			Vector3 pixelInset;
			myTransform.position = pixelInset = vector;
			float num = Mathf.Lerp( myTransform.position.x, (float)(target.position.x + (double)distance * lens), calcDamping );
			Vector3 vector2 = myTransform.position;
			float x;
			vector2.x = x = num;
			Vector3 pixelInset2;
			myTransform.position = pixelInset2 = vector2;
			float num2 = Mathf.Lerp( myTransform.position.y, (float)(target.position.y + (double)height * lens), calcDamping );
			Vector3 vector3 = myTransform.position;
			float y;
			vector3.y = y = num2;
			Vector3 pixelInset3;
			myTransform.position = pixelInset3 = vector3;
			rotation = Quaternion.LookRotation( target.position - myTransform.position );
			myTransform.rotation = Quaternion.Slerp( myTransform.rotation, rotation, 2f * Time.deltaTime );
		}
	}
	public virtual IEnumerator ZoomOut()
	{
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
		distance = 15;
		height = 6;
		target = trg;
	}
	public virtual void Pan( Transform trg )
	{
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
			object obj = enumerator.Current;
			GameObject gameObject;
			if ( !( obj is GameObject ) )
			{
				obj = RuntimeServices.Coerce( obj, typeof ( GameObject ) );
			}
			gameObject = (GameObject)obj;
			if ( gameObject != trg.gameObject )
			{
				gameObject.gameObject.SendMessage( "Disable", SendMessageOptions.DontRequireReceiver );
				UnityRuntimeServices.Update( enumerator, gameObject );
			}
		}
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
