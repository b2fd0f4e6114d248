/*
 * Drives a brick that either floats at rest or falls under gravity, returning it to its start pose
 * after disturbances. Collisions hurt the objects listed in victims, play a sound and snap the
 * rotation back once spinning stops. Float turns on drag and lifts the brick to just above
 * GameControl.waterPlane, and DoggieEnter later hands it back to gravity. Repos and Reset work as
 * a pair: Repos moves the saved start height to the water level, so the next Reset respawns the
 * brick there with gravity on.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class d_Brick : MonoBehaviour
{
    private GameControl gameControl;
    public bool floating;
    private bool wet;
    private SphereCollider trigger;
    private Transform myTransform;
    private Vector3 initPos;
    private Quaternion initRot;
    private double ypos;
    /// <summary>
    /// Comma-separated names checked by substring, so "d_Chicken" matches, and so would any name
    /// contained in the list, such as "Chicken".
    /// </summary>
    private string victims;
    private bool colnew;
    private bool waterspawn;
    public d_Brick()
    {
        victims = "group,d_Chicken,d_Spikey";
    }
    public virtual void Start()
    {
        trigger = (SphereCollider)(GetComponent(typeof(SphereCollider)));
        // The sphere trigger is on only while the brick floats; Float switches it on and Reset
        // restores this starting state.
        trigger.enabled = floating;
        myTransform = transform;
        initPos = myTransform.position;
        initRot = myTransform.rotation;
        gameControl = (GameControl)(GameObject.FindGameObjectWithTag("GameController").GetComponent(typeof(GameControl)));
        rigidbody.useGravity = !(floating);
    }
    public virtual IEnumerator OnCollisionEnter(Collision hit)
    {
        if (!(colnew))
        {
            // Blocks overlapping runs of this coroutine while an earlier hit is still settling.
            colnew = true;
            if (victims.IndexOf(hit.gameObject.name) >= 0) hit.gameObject.SendMessage("OnHurt", SendMessageOptions.DontRequireReceiver);
            GameControl.deejay["Brick"].Play();
            while (rigidbody.angularVelocity != Vector3.zero) yield return typeof(WaitForFixedUpdate);
            myTransform.rotation = initRot;
            rigidbody.Sleep();
            yield return typeof(WaitForEndOfFrame);
            colnew = false;
        }
    }
    public virtual IEnumerator Float()
    {
        if (!(wet))
        {
            wet = true;
            trigger.enabled = true;
            if (!(waterspawn))
            {
                GameControl.effect["Splash"].StartCoroutine_Auto(GameControl.effect["Splash"].init(myTransform.position));
                GameControl.deejay["Splash"].Play();
            }
            rigidbody.drag = 19;
            rigidbody.angularDrag = 10;
            yield return new WaitForSeconds(0.2f);
            // Target height is half a unit above the water plane; with waterPlane 2 the brick
            // rises to 2.5.
            ypos = GameControl.waterPlane + 0.5f;
            rigidbody.useGravity = false;
            // Ends once the brick is at or above ypos with its rotation restored, or as soon as
            // DoggieEnter turns gravity back on.
            while (!(rigidbody.useGravity) && ((myTransform.position.y < ypos) || myTransform.rotation != initRot))
            {
                // Gravity is off here, so this 1.5×g push and the drag of 19 carry the brick up to
                // ypos.
                if (!(myTransform.position.y >= ypos)) rigidbody.AddForce(Vector3.up * Physics.gravity.magnitude * 1.5f);
                if (myTransform.rotation != initRot) myTransform.rotation = Quaternion.Slerp(myTransform.rotation, initRot, Time.deltaTime * 6);
                yield return new WaitForFixedUpdate();
            }
        }
    }
    public virtual void Reset(bool p)
    {
        wet = false;
        rigidbody.drag = 0;
        rigidbody.angularDrag = 0.05f;
        trigger.enabled = floating;
        myTransform.position = initPos;
        rigidbody.rotation = initRot;
        // A brick flagged waterspawn always restarts with gravity on, even if it is marked
        // floating.
        if (waterspawn) rigidbody.useGravity = true; else if (floating)
        {
            rigidbody.useGravity = false;
            rigidbody.Sleep();
        }
        else rigidbody.useGravity = true;
    }
    public virtual void Repos()
    {
        if (wet)
        {
            // Only after Float has set ypos does this take effect; it makes Reset place the brick
            // at water level.
            initPos.y = (float)ypos;
            waterspawn = true;
        }
    }
    public virtual IEnumerator DoggieEnter(bool grounded)
    {
        GameControl.playerMotor.movement.velocity.x = GameControl.playerMotor.movement.velocity.x * 0.5f;
        GameControl.playerMotor.movement.velocity.z = GameControl.playerMotor.movement.velocity.z * 0.5f;
        // Only a brick still held up without gravity records its current spot and registers itself
        // in GameControl.crates.
        if (!(rigidbody.useGravity))
        {
            initPos = myTransform.position;
            GameControl.crates.Add(transform);
            if (wet) waterspawn = true;
        }
        yield return new WaitForSeconds(0.2f);
        GameControl.deejay["Brick"].Play();
        if (wet)
        {
            rigidbody.drag = 10;
            GameControl.effect["Splash"].StartCoroutine_Auto(GameControl.effect["Splash"].init(myTransform.position));
            GameControl.deejay["Splash"].Play();
        }
        yield return new WaitForSeconds(0.6f);
        while (GameControl.isPaused) yield return null;
        rigidbody.useGravity = true;
    }
}
