/*
 * Runs a dialog whose buttons are child GUITextures named after six actions. On mouse-button
 * release it tests them in list order, plays the hit one's animation and the Trigger sound, and
 * after 0.4 s resumes play, loads main, replays the scene, quits, or toggles sound or music.
 * selectable blocks further clicks from the first hit on and is set back only after sound or
 * music.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class Screens : MonoBehaviour
{
    private static string[] buttons = { "playbtn", "homebtn", "replaybtn", "soundbtn", "musicbtn", "quitbtn" };
    private Animation btn_anim;
    private GameControl gameControl;
    private bool selectable;

    public virtual void Start()
    {
        gameControl = (GameControl)GameObject.FindGameObjectWithTag("GameController").GetComponent(typeof(GameControl));
        selectable = true;
    }

    public virtual void Update()
    {
        if (selectable && Input.GetMouseButtonUp(0))
            foreach (string action in buttons)
            {
                Transform button = transform.Find(action);
                // Missing children are skipped, and the first hit in list order wins.
                if (button && button.guiTexture.HitTest(Input.mousePosition))
                {
                    StartCoroutine_Auto(Do(action));
                    break;
                }
            }
    }

    public virtual IEnumerator Do(string action)
    {
        selectable = false;
        btn_anim = transform.Find(action).animation;
        btn_anim.Play();
        GameControl.deejay["Trigger"].Play();
        yield return new WaitForSeconds(0.4f);
        if (action == "playbtn")
            StartCoroutine_Auto(Exit());
        else if (action == "homebtn")
            GameControl.butler.StartCoroutine_Auto(GameControl.butler.LoadScene("main", false));
        else if (action == "replaybtn")
            GameControl.butler.StartCoroutine_Auto(GameControl.butler.Replay());
        else if (action == "quitbtn")
            Application.Quit();
        else
        {
            if (action == "soundbtn")
                gameControl.SetSound();
            else if (action == "musicbtn")
                gameControl.SetMusic();
            selectable = true;
        }
    }

    public virtual IEnumerator Exit()
    {
        gameControl.ScreenClear(transform);
        gameControl.GameResume();
        yield break;
    }
}
