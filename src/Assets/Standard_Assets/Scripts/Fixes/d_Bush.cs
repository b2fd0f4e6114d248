/*
 * When the player enters the bush, jumping is turned off, a rustle sound and the bush animation
 * play, and jumping returns 0.3 seconds later.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class d_Bush : MonoBehaviour
{
    private GameControl gameControl;
    private Animation myAnimation;
    public d_Bush()
    {
    }
    public virtual void Start()
    {
        gameControl = (GameControl)(GameObject.FindGameObjectWithTag("GameController").GetComponent(typeof(GameControl)));
        myAnimation = animation;
    }
    public virtual IEnumerator DoggieEnter(bool grounded)
    {
        GameControl.playerMotor.jumping.enabled = false;
        GameControl.deejay["Rustle"].Play();
        myAnimation.Play();
        yield return new WaitForSeconds(0.3f);
        // Restored after a fixed delay with no other check.
        GameControl.playerMotor.jumping.enabled = true;
    }
}
