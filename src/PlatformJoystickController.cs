using System;
using UnityEngine;

using System.Runtime.CompilerServices;

[RequireComponent( typeof( CharacterMotor ) )]
[AddComponentMenu( "Character/Platform Input Controller" )]
[Serializable]
public class PlatformJoystickController : MonoBehaviour
{
	public GUITexture circle;
	public GUITexture knob;
	public GUITexture jump;
	public GUITexture pauseButton;
	public float maxRotationSpeed = 600;
	public Vector2 deadZone = Vector2.zero;
	private GameControl gameControl;
	private float stickRadius;
	private float knobRadius;
	private int stickTouchId;
	private double middle;
	private Vector2 stickCenter;
	private int count;
	private int i;
	private Touch touch;
	private Vector2 touchPosition;
	private Vector2 position;
	private bool isJumping;
	private float absoluteX;
	private float absoluteY;
	private Vector3 directionVector;
	private float directionLength;
	private Quaternion camToCharacterSpace;
	private Vector3 newForward;
	private float value;
	public virtual void Start()
	{
		middle = Screen.width * 0.5f;
		if ( Screen.height <= 320 )
		{
			float num = circle.pixelInset.width * 0.5f;
			Rect rect = circle.pixelInset;
			float width;
			rect.width = width = num;
			Rect pixelInset;
			circle.pixelInset = pixelInset = rect;
			float num2 = circle.pixelInset.height * 0.5f;
			Rect rect2 = circle.pixelInset;
			float height;
			rect2.height = height = num2;
			Rect pixelInset2;
			circle.pixelInset = pixelInset2 = rect2;
			float num3 = knob.pixelInset.width * 0.5f;
			Rect rect3 = knob.pixelInset;
			float width2;
			rect3.width = width2 = num3;
			Rect pixelInset3;
			knob.pixelInset = pixelInset3 = rect3;
			float num4 = knob.pixelInset.height * 0.5f;
			Rect rect4 = knob.pixelInset;
			float height2;
			rect4.height = height2 = num4;
			Rect pixelInset4;
			knob.pixelInset = pixelInset4 = rect4;
		}
		gameControl = (GameControl)GameObject.FindGameObjectWithTag( "GameController" ).GetComponent( typeof ( GameControl ) );
		stickRadius = circle.pixelInset.width * 0.5f;
		knobRadius = knob.pixelInset.width * 0.5f;
		stickTouchId = -1;
		knob.enabled = false;
		circle.enabled = false;
		jump.enabled = false;
	}
	public virtual void Update()
	{
		if ( !GameControl.isPaused )
		{
			count = Input.touchCount;
			i = 0;
			while ( i < count )
			{
				touch = Input.GetTouch( i );
				touchPosition = touch.position;
				if ( !GameControl.stickDown && pauseButton.HitTest( touchPosition ) )
				{
					gameControl.GamePause();
					{ i++; continue; }
				}
				if ( touch.phase == TouchPhase.Began && !GameControl.stickDown && !( touchPosition.x >= middle ) )
				{
					GameControl.stickDown = true;
					stickCenter = touchPosition;
					stickTouchId = touch.fingerId;
					circle.enabled = true;
					knob.enabled = true;
					jump.enabled = true;
					float num = stickCenter.x - stickRadius;
					Rect rect = circle.pixelInset;
					float x;
					rect.x = x = num;
					Rect pixelInset;
					circle.pixelInset = pixelInset = rect;
					float num2 = stickCenter.y - stickRadius;
					Rect rect2 = circle.pixelInset;
					float y;
					rect2.y = y = num2;
					Rect pixelInset2;
					circle.pixelInset = pixelInset2 = rect2;
					float num3 = stickCenter.x - knobRadius;
					Rect rect3 = knob.pixelInset;
					float x2;
					rect3.x = x2 = num3;
					Rect pixelInset3;
					knob.pixelInset = pixelInset3 = rect3;
					float num4 = stickCenter.y - knobRadius;
					Rect rect4 = knob.pixelInset;
					float y2;
					rect4.y = y2 = num4;
					Rect pixelInset4;
					knob.pixelInset = pixelInset4 = rect4;
				}
				else if ( GameControl.stickDown && touch.fingerId == stickTouchId )
				{
					if ( touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled || !GameControl.playerMotor.canControl )
					{
						GameControl.stickDown = false;
						circle.enabled = false;
						knob.enabled = false;
						jump.enabled = false;
						{ i++; continue; }
					}
					touchPosition -= stickCenter;
					if ( !( touchPosition.magnitude <= stickRadius - knobRadius ) )
					{
						touchPosition = touchPosition.normalized * ( stickRadius - knobRadius );
					}
					float num5 = touchPosition.x + stickCenter.x - knobRadius;
					Rect rect5 = knob.pixelInset;
					float x3;
					rect5.x = x3 = num5;
					Rect pixelInset5;
					knob.pixelInset = pixelInset5 = rect5;
					float num6 = touchPosition.y + stickCenter.y - knobRadius;
					Rect rect6 = knob.pixelInset;
					float y3;
					rect6.y = y3 = num6;
					Rect pixelInset6;
					knob.pixelInset = pixelInset6 = rect6;
				}
				else if ( GameControl.stickDown && !( touchPosition.x <= middle ) )
				{
					float num7 = touchPosition.x - knobRadius;
					Rect rect7 = jump.pixelInset;
					float x4;
					rect7.x = x4 = num7;
					Rect pixelInset7;
					jump.pixelInset = pixelInset7 = rect7;
					float num8 = touchPosition.y - knobRadius;
					Rect rect8 = jump.pixelInset;
					float y4;
					rect8.y = y4 = num8;
					Rect pixelInset8;
					jump.pixelInset = pixelInset8 = rect8;
				}
				i++;
			}
			if ( count == 2 )
			{
				isJumping = true;
			}
			else
			{
				isJumping = false;
			}
			if ( !GameControl.stickDown )
			{
				position = Vector2.zero;
			}
			else
			{
				position.x = ( knob.pixelInset.x + knobRadius - stickCenter.x ) / ( knobRadius * 0.5f );
				position.y = ( knob.pixelInset.y + knobRadius - stickCenter.y ) / ( knobRadius * 0.5f );
				absoluteX = Mathf.Abs( position.x );
				absoluteY = Mathf.Abs( position.y );
				if ( !( absoluteX >= deadZone.x ) )
				{
					position.x = 0;
				}
				if ( !( absoluteY >= deadZone.y ) )
				{
					position.y = 0;
				}
			}
			directionVector = new Vector3( position.x, position.y, 0 );
			if ( directionVector != Vector3.zero )
			{
				directionLength = directionVector.magnitude;
				directionVector /= directionLength;
				directionLength = Mathf.Min( 1, directionLength );
				directionLength *= directionLength;
				directionVector *= directionLength;
			}
			directionVector = Camera.main.transform.rotation * directionVector;
			camToCharacterSpace = Quaternion.FromToRotation( -Camera.main.transform.forward, transform.up );
			directionVector = camToCharacterSpace * directionVector;
			GameControl.playerMotor.inputMoveDirection = directionVector;
			GameControl.playerMotor.inputJump = isJumping;
			if ( !( directionVector.sqrMagnitude <= 0.01f ) )
			{
				newForward = ConstantSlerp( transform.forward, directionVector, maxRotationSpeed * Time.deltaTime );
				newForward = ProjectOntoPlane( newForward, transform.up );
				transform.rotation = Quaternion.LookRotation( newForward, transform.up );
			}
		}
		else
		{
			GameControl.stickDown = false;
			circle.enabled = false;
			knob.enabled = false;
			jump.enabled = false;
			position = Vector2.zero;
		}
	}
	public virtual Vector3 ProjectOntoPlane( Vector3 v, Vector3 normal )
	{
		return v - Vector3.Project( v, normal );
	}
	public virtual Vector3 ConstantSlerp( Vector3 from, Vector3 to, float angle )
	{
		value = Mathf.Min( 1, angle / Vector3.Angle( from, to ) );
		return Vector3.Slerp( from, to, value );
	}
	public virtual void Main()
	{
	}
}
