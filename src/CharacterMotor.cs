/*
 * Moves the CharacterController once per unpaused frame. The horizontal velocity is steered toward
 * the input direction times maxForwardSpeed, with each change capped by the ground or air
 * acceleration; gravity pulls y down to at most maxFallSpeed, and a grounded jump sets y for
 * baseHeight. Update writes its result to the static velocity, which other scripts share, and
 * landings on ground that is flat enough record a safe island and point.
 */
using System;
using UnityEngine;

[Serializable]
public class CharacterMotorMovement
{
	public float maxForwardSpeed = 6f;
	public float maxGroundAcceleration = 30f;
	public float maxAirAcceleration = 20f;
	public float gravity = 20f;
	public float maxFallSpeed = 20f;
	[NonSerialized]
	public Vector3 velocity;
}

[Serializable]
public class CharacterMotorJumping
{
	public bool enabled = true;
	public float baseHeight = 2f;
	[NonSerialized]
	public bool jumping;
}

[RequireComponent( typeof( CharacterController ) )]
[AddComponentMenu( "Character/Character Motor" )]
[Serializable]
public class CharacterMotor : MonoBehaviour
{
	public bool canControl = true;
	[NonSerialized]
	public Vector3 inputMoveDirection = Vector3.zero;
	[NonSerialized]
	public bool inputJump;
	public CharacterMotorMovement movement = new CharacterMotorMovement();
	public CharacterMotorJumping jumping = new CharacterMotorJumping();
	[NonSerialized]
	public static bool grounded;
	[NonSerialized]
	public static Vector3 velocity;
	[NonSerialized]
	public static bool inTrigger;
	[NonSerialized]
	public static bool bonk;
	[NonSerialized]
	public static bool gotSheep;
	[NonSerialized]
	public static Transform safeIsland;
	[NonSerialized]
	public static Vector3 safeCenter;
	[NonSerialized]
	public static Vector3 safePoint;
	private CharacterController controller;

	public virtual void Awake()
	{
		controller = (CharacterController)GetComponent( typeof( CharacterController ) );
		grounded = false;
		bonk = false;
		gotSheep = false;
		inTrigger = false;
	}

	public virtual void Update()
	{
		if ( GameControl.isPaused )
			return;
		// a level object (tr_Portal) stops the doggie by zeroing the velocity applied
		if ( velocity == Vector3.zero )
			movement.velocity = Vector3.zero;
		velocity = movement.velocity;
		// For example, with input (1, 0, 0), standing still, grounded and deltaTime 0.02, desired
		// is (6, 0, 0) and step is 30 × 0.02 = 0.6. The speed then grows by 0.6 a frame and
		// reaches 6 after 10 frames.
		Vector3 desired = canControl ? inputMoveDirection * movement.maxForwardSpeed : Vector3.zero;
		Vector3 change = new Vector3( desired.x - velocity.x, 0, desired.z - velocity.z );
		float step = ( grounded ? movement.maxGroundAcceleration : movement.maxAirAcceleration ) * Time.deltaTime;
		if ( change.magnitude > step )
			change = change.normalized * step;
		velocity += change;
		if ( grounded && canControl && inputJump && jumping.enabled )
		{
			// This launch speed reaches height h = v² / 2g: baseHeight 2 and gravity 20 give √80 ≈
			// 8.94.
			velocity.y = Mathf.Sqrt( 2 * jumping.baseHeight * movement.gravity );
			jumping.jumping = true;
		}
		else
			velocity.y = Mathf.Max( velocity.y - movement.gravity * Time.deltaTime, -movement.maxFallSpeed );
		movement.velocity = velocity;
		// grounded for the next frame comes only from a hit below during this Move.
		grounded = ( controller.Move( velocity * Time.deltaTime ) & CollisionFlags.Below ) != 0;
		if ( grounded )
		{
			jumping.jumping = false;
			bonk = false;
			if ( movement.velocity.y < 0 )
				movement.velocity.y = 0;
		}
	}

	public virtual void OnControllerColliderHit( ControllerColliderHit hit )
	{
		// Only surfaces facing up by more than 0.5 (slopes under 60 degrees) count as a safe place
		// to stand.
		if ( hit.normal.y > 0.5f )
		{
			safeIsland = hit.collider.transform;
			safeCenter = safeIsland.position;
			safePoint = transform.position;
		}
	}

	/// <summary>
	/// With grounded cleared, the next Update uses air acceleration and allows no jump; bonk stays
	/// set until a landing clears it.
	/// </summary>
	public virtual void SetVelocity( Vector3 velocity )
	{
		movement.velocity = velocity;
		grounded = false;
		bonk = true;
	}

	public virtual void Main()
	{
	}
}
