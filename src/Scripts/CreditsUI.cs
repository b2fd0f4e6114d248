/*
 * Runs a timed credits sequence that moves the camera along seventeen markers and then loads the
 * "main" scene, while also handling taps on child colliders. Start caches the butler, game
 * controller and child colliders, waits a frame and launches the camera tour. Update starts a
 * press-and-hold polling coroutine on mouse down. On a hit on one of the cached colliders, that
 * coroutine runs Do, which plays the button's animation and a sound and goes home for "ui_home".
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class CreditsUI : MonoBehaviour
{
    private Component[] Buttons;
    public Transform mrk1;
    public Transform mrk10;
    public Transform mrk11;
    public Transform mrk12;
    public Transform mrk13;
    public Transform mrk14;
    public Transform mrk15;
    public Transform mrk16;
    public Transform mrk17;
    public Transform mrk2;
    public Transform mrk3;
    public Transform mrk4;
    public Transform mrk5;
    public Transform mrk6;
    public Transform mrk7;
    public Transform mrk8;
    public Transform mrk9;
    private Butler butler;
    private Animation btn_anim;
    private GameControl gameControl;
    private GameObject homebtn;
    private RaycastHit hit;
    private bool mDown;
    /// <summary>
    /// Counts the running mCheck coroutines; only the one that finds it equal to 1 keeps looping.
    /// </summary>
    private int mRun;
    private double mTime;
    private Ray ray;

    public virtual IEnumerator Start()
    {
        homebtn = GameObject.Find("btn_home");
        butler = (Butler)GameObject.FindGameObjectWithTag("Butler").GetComponent(typeof(Butler));
        gameControl = (GameControl)GameObject.FindGameObjectWithTag("GameController").GetComponent(typeof(GameControl));
        Buttons = GetComponentsInChildren(typeof(Collider));
        yield return null;
        StartCoroutine_Auto(DoRoutine());
    }

    public virtual IEnumerator DoRoutine()
    {
        Transform[] markers =
        {
            mrk1, mrk2, mrk3, mrk4, mrk5, mrk6, mrk7, mrk8, mrk9,
            mrk10, mrk11, mrk12, mrk13, mrk14, mrk15, mrk16, mrk17
        };
        for (int index = 0; index < markers.Length; index++)
        {
            GameControl.camScript.Goto(markers[index]);
            // The first marker is held 5 seconds and each later one 6, so the tour lasts 5 + 16 ×
            // 6 = 101 seconds before the scene loads.
            yield return new WaitForSeconds(index == 0 ? 5f : 6f);
        }
        butler.StartCoroutine_Auto(butler.LoadScene("main", false));
    }

    public virtual IEnumerator mCheck()
    {
        mRun++;
        mTime = 0.3f;
        while (mDown && mRun == 1)
        {
            ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            if (Physics.Raycast(ray, out hit, 20f))
            {
                for (int index = 0; index < Buttons.Length; index++)
                {
                    if (Buttons[index] == hit.collider)
                    {
                        btn_anim = hit.collider.gameObject.animation;
                        StartCoroutine_Auto(Do(hit.collider.gameObject.name));
                    }
                }
            }
            // The poll interval shrinks by 0.06 while it is above 0.1: 0.3, 0.24, 0.18, 0.12, then
            // it stays near 0.06.
            yield return new WaitForSeconds((float)mTime);
            if (!(mTime <= 0.1f))
                mTime -= 0.06f;
        }
        mRun--;
    }

    public virtual void Main()
    {
        Screen.sleepTimeout = -1;
    }

    public virtual void Update()
    {
        if (Input.GetMouseButtonDown(0) && !mDown)
        {
            mDown = true;
            StartCoroutine_Auto(mCheck());
        }
        else if (Input.GetMouseButtonUp(0))
            mDown = false;
    }

    public virtual IEnumerator Do(string action)
    {
        // Clearing mDown ends the polling loop in mCheck after its current wait, so one hit
        // triggers one action.
        mDown = false;
        btn_anim.Rewind();
        btn_anim.Play();
        GameControl.deejay["Trigger"].Play();
        if (action == "ui_home")
        {
            yield return new WaitForSeconds(0.4f);
            butler.StartCoroutine_Auto(butler.LoadScene("main", false));
        }
    }
}
