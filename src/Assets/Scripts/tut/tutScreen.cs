/*
 * Shows a localized tutorial message and waits for a click on the child "acceptbtn". The click
 * then plays that button's animation and the "Trigger" sound, waits 0.4 seconds, and starts Exit
 * on the Screens component of the same object. The selectable flag stays false until Start has set
 * up the text, and goes back to false at the first click.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class tutScreen : MonoBehaviour
{
    private int id;
    private int count;
    private Touch touch;
    private Animation btn_anim;
    private GUITexture acceptbtn;
    private GUIText txt;
    private GameControl gameControl;
    private Screens screenScript;
    private bool selectable = false;

    public virtual void Start()
    {

        id = 0;
        acceptbtn = this.transform.Find("acceptbtn").transform.guiTexture;

        gameControl = (GameControl)GameObject.FindGameObjectWithTag("GameController").GetComponent(typeof(GameControl));
        screenScript = (Screens)this.transform.GetComponent(typeof(Screens));

        txt = this.transform.Find("txt").transform.guiText;

        // IndexOf must be above zero, so a tutorial string that starts with "jump" or "move" is
        // left unchanged.
        if (GameControl.tutorial.IndexOf("jump") > 0)
            GameControl.tutorial = "tut_stickjump";
        else if (GameControl.tutorial.IndexOf("move") > 0)
            GameControl.tutorial = "tut_stickmove";
        txt.text = Butler.FormatString(LocaleSet.dir[GameControl.tutorial], 20);

        selectable = true;
    }

    public virtual void Update()
    {

        if (selectable && Input.GetMouseButtonUp(0) && acceptbtn.HitTest(Input.mousePosition))
            StartCoroutine_Auto(Do("acceptbtn"));
    }

    public virtual IEnumerator Do(string action)
    {

        // Clearing the flag first stops further clicks during the 0.4 second wait from starting
        // more Do coroutines.
        selectable = false;
        btn_anim = this.transform.Find(action).transform.animation;
        btn_anim.Play();

        GameControl.deejay["Trigger"].Play();
        yield return new WaitForSeconds(0.4f);
        screenScript.StartCoroutine_Auto(screenScript.Exit());

    }
}
