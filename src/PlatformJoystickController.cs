/*
 * Turns touches into movement for the shared player motor while the game is not paused. A touch
 * that begins on the left half of the screen anchors a virtual stick there, and that finger then
 * drags the knob inside the ring. The knob's offset is scaled, dead-zoned and shaped, then rotated
 * into character space and written to GameControl.playerMotor. Exactly two touches set jump. Stick
 * state lives in the static GameControl.stickDown, which other components also read, and Start
 * must run before Update because it sets the radii and the screen midpoint.
 */
using System;
using UnityEngine;

[RequireComponent( typeof( CharacterMotor ) )]
[AddComponentMenu( "Character/Platform Input Controller" )]
[Serializable]
public class PlatformJoystickController : MonoBehaviour
{
	/// <summary>
	/// Ring, knob and jump graphics stay hidden until a stick touch starts, and they are placed by
	/// moving their pixelInset rectangles in screen pixels.
	/// </summary>
	public GUITexture circle;
	public GUITexture knob;
	public GUITexture jump;
	public GUITexture pauseButton;
	/// <summary>
	/// Turn rate in degrees per second; it is scaled by frame time before being passed to
	/// ConstantSlerp as an angle.
	/// </summary>
	public float maxRotationSpeed = 600;
	public Vector2 deadZone = Vector2.zero;
	private GameControl gameControl;
	private float stickRadius;
	private float knobRadius;
	private int stickTouchId;
	/// <summary>
	/// Half the screen width in pixels: stick touches must start left of it, and jump-graphic
	/// touches lie right of it.
	/// </summary>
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
		// Screens 320 pixels tall or less get the ring and knob at half width and height, before
		// the radii are derived from them below.
		if ( Screen.height <= 320 )
		{
			Rect rect = circle.pixelInset;
			rect.width = circle.pixelInset.width * 0.5f;
			circle.pixelInset = rect;
			Rect rect2 = circle.pixelInset;
			rect2.height = circle.pixelInset.height * 0.5f;
			circle.pixelInset = rect2;
			Rect rect3 = knob.pixelInset;
			rect3.width = knob.pixelInset.width * 0.5f;
			knob.pixelInset = rect3;
			Rect rect4 = knob.pixelInset;
			rect4.height = knob.pixelInset.height * 0.5f;
			knob.pixelInset = rect4;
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
				// A pause-button hit while the stick is free pauses the game in any touch phase
				// and skips the other checks for that touch.
				if ( !GameControl.stickDown && pauseButton.HitTest( touchPosition ) )
				{
					gameControl.GamePause();
					{ i++; continue; }
				}
				// A new touch on the left half anchors the stick, and the ring and knob are
				// centred on it by offsetting each inset by its radius.
				if ( touch.phase == TouchPhase.Began && !GameControl.stickDown && !( touchPosition.x >= middle ) )
				{
					GameControl.stickDown = true;
					stickCenter = touchPosition;
					stickTouchId = touch.fingerId;
					circle.enabled = true;
					knob.enabled = true;
					jump.enabled = true;
					Rect rect = circle.pixelInset;
					rect.x = stickCenter.x - stickRadius;
					circle.pixelInset = rect;
					Rect rect2 = circle.pixelInset;
					rect2.y = stickCenter.y - stickRadius;
					circle.pixelInset = rect2;
					Rect rect3 = knob.pixelInset;
					rect3.x = stickCenter.x - knobRadius;
					knob.pixelInset = rect3;
					Rect rect4 = knob.pixelInset;
					rect4.y = stickCenter.y - knobRadius;
					knob.pixelInset = rect4;
				}
				else if ( GameControl.stickDown && touch.fingerId == stickTouchId )
				{
					// The stick is released when its finger lifts or when the motor loses control,
					// which happens during a camera pan.
					if ( touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled || !GameControl.playerMotor.canControl )
					{
						GameControl.stickDown = false;
						circle.enabled = false;
						knob.enabled = false;
						jump.enabled = false;
						{ i++; continue; }
					}
					// The offset is clamped so the knob centre stays inside the ring; for example,
					// a ring radius of 50 and a knob radius of 20 allow at most 30 pixels.
					touchPosition -= stickCenter;
					if ( !( touchPosition.magnitude <= stickRadius - knobRadius ) )
					{
						touchPosition = touchPosition.normalized * ( stickRadius - knobRadius );
					}
					Rect rect5 = knob.pixelInset;
					rect5.x = touchPosition.x + stickCenter.x - knobRadius;
					knob.pixelInset = rect5;
					Rect rect6 = knob.pixelInset;
					rect6.y = touchPosition.y + stickCenter.y - knobRadius;
					knob.pixelInset = rect6;
				}
				else if ( GameControl.stickDown && !( touchPosition.x <= middle ) )
				{
					Rect rect7 = jump.pixelInset;
					rect7.x = touchPosition.x - knobRadius;
					jump.pixelInset = rect7;
					Rect rect8 = jump.pixelInset;
					rect8.y = touchPosition.y - knobRadius;
					jump.pixelInset = rect8;
				}
				i++;
			}
			// Jump needs exactly two touches at once, wherever they are.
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
				// The offset is measured in half knob radii, so with a knob radius of 20 a
				// 30-pixel offset gives 3. Each axis below its deadZone value is then zeroed.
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
				// Length is capped at 1 and squared: a raw length of 0.5 becomes 0.25, and
				// anything 1 or above stays 1.
				directionLength = directionVector.magnitude;
				directionVector /= directionLength;
				directionLength = Mathf.Min( 1, directionLength );
				directionLength *= directionLength;
				directionVector *= directionLength;
			}
			// Camera rotation is applied first, then the camera's back direction is turned onto
			// the character's up, laying screen input on the ground plane.
			directionVector = Camera.main.transform.rotation * directionVector;
			camToCharacterSpace = Quaternion.FromToRotation( -Camera.main.transform.forward, transform.up );
			directionVector = camToCharacterSpace * directionVector;
			GameControl.playerMotor.inputMoveDirection = directionVector;
			GameControl.playerMotor.inputJump = isJumping;
			// Turning needs an output length above 0.1, which needs a raw length above about 0.32
			// because of the squaring.
			if ( !( directionVector.sqrMagnitude <= 0.01f ) )
			{
				// Forward turns by at most maxRotationSpeed times frame time degrees, then is
				// flattened against up so the character stays upright.
				newForward = ConstantSlerp( transform.forward, directionVector, maxRotationSpeed * Time.deltaTime );
				newForward = ProjectOntoPlane( newForward, transform.up );
				transform.rotation = Quaternion.LookRotation( newForward, transform.up );
			}
		}
		else
		{
			// While paused, the stick is dropped and hidden, and the motor keeps its last input.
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
		// Fraction of the way needed to cover the given angle, capped at 1; for example, 12
		// degrees of a 90-degree gap gives about 0.13.
		value = Mathf.Min( 1, angle / Vector3.Angle( from, to ) );
		return Vector3.Slerp( from, to, value );
	}
	public virtual void Main()
	{
	}
}
