using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class HelpUI : MonoBehaviour
{
    private Butler butler;

    private TextMesh txt;

    private Animation ani;

    private Renderer img;

    private string orientate;

    private string show;

    private string control;

    private string jump;

    private string hide;

    public HelpUI()
    {
    }

    /// <summary>
    /// Shifts the main texture offset of the img renderer to show one frame of its image. The calls
    /// below only use x values 0, 0.333333 and 0.666666 and y values 0, -0.25, -0.5 and -0.75, so
    /// frames are picked in steps of a third across and a quarter down. For example, (0.333333,
    /// -0.25) steps one third across and one quarter down.
    /// </summary>
    private void SetOffset(float x, float y)
    {
        img.material.mainTextureOffset = new Vector2(x, y);
    }

    /// <summary>
    /// Unity runs an IEnumerator Start as a coroutine, so each WaitForSeconds pauses this timed
    /// sequence. The sequence has five sections: orientate, show, control, jump and hide. Each
    /// section sets the text, then steps through image frames; every section after the first also
    /// replays the text animation.
    /// </summary>
    public virtual IEnumerator Start()
    {
        butler = (Butler)GameObject.FindGameObjectWithTag("Butler").GetComponent(typeof(Butler));
        // When Butler.lens is above 1, only the camera's z position changes, to -10, and x and y
        // are kept.
        if (Butler.lens > 1)
        {
            Transform cam = (Transform)GameObject.FindGameObjectWithTag("MainCamera").GetComponent(typeof(Transform));
            Vector3 position = cam.position;
            position.z = -10;
            cam.position = position;
        }
        // The objects are looked up by the names "txt" and "img". Both must be present in the
        // scene before the first SetOffset call, which resets the image to the top-left frame.
        txt = (TextMesh)GameObject.Find("txt").GetComponent(typeof(TextMesh));
        ani = (Animation)GameObject.Find("txt").GetComponent(typeof(Animation));
        img = (Renderer)GameObject.Find("img").GetComponent(typeof(Renderer));
        SetOffset(0f, 0f);
        // All five help strings are read from LocaleSet.dir and passed through Butler.FormatString
        // with the same second argument, 30.
        orientate = Butler.FormatString(LocaleSet.dir["help_orientate"], 30);
        show = Butler.FormatString(LocaleSet.dir["help_show"], 30);
        control = Butler.FormatString(LocaleSet.dir["help_control"], 30);
        jump = Butler.FormatString(LocaleSet.dir["help_jump"], 30);
        hide = Butler.FormatString(LocaleSet.dir["help_hide"], 30);

        // The first section holds for 1.5 s, then steps across row 0, for 2.8 s in all.
        txt.text = orientate;
        yield return new WaitForSeconds(1.5f);
        SetOffset(0.333333f, 0f);
        yield return new WaitForSeconds(0.3f);
        SetOffset(0.666666f, 0f);
        yield return new WaitForSeconds(1f);

        txt.text = show;
        ani.Play();
        yield return new WaitForSeconds(0.3f);
        SetOffset(0f, -0.25f);
        yield return new WaitForSeconds(0.3f);
        SetOffset(0.333333f, -0.25f);
        yield return new WaitForSeconds(0.3f);
        SetOffset(0.666666f, -0.25f);
        yield return new WaitForSeconds(0.8f);

        // This section cycles the -0.5 row back and forth every 0.2 s. The cycle briefly shows
        // frame (0.666666, -0.25) from the previous row between passes.
        txt.text = control;
        ani.Play();
        yield return new WaitForSeconds(0.2f);
        SetOffset(0f, -0.5f);
        yield return new WaitForSeconds(0.2f);
        SetOffset(0.333333f, -0.5f);
        yield return new WaitForSeconds(0.2f);
        SetOffset(0.666666f, -0.5f);
        yield return new WaitForSeconds(0.2f);
        SetOffset(0.333333f, -0.5f);
        yield return new WaitForSeconds(0.2f);
        SetOffset(0f, -0.5f);
        yield return new WaitForSeconds(0.2f);
        SetOffset(0.666666f, -0.25f);
        yield return new WaitForSeconds(0.2f);
        SetOffset(0f, -0.5f);
        yield return new WaitForSeconds(0.2f);
        SetOffset(0.333333f, -0.5f);
        yield return new WaitForSeconds(0.2f);
        SetOffset(0.666666f, -0.5f);
        yield return new WaitForSeconds(0.2f);
        SetOffset(0.333333f, -0.5f);
        yield return new WaitForSeconds(0.2f);
        SetOffset(0f, -0.5f);
        yield return new WaitForSeconds(0.2f);
        SetOffset(0.666666f, -0.25f);
        yield return new WaitForSeconds(0.2f);
        SetOffset(0f, -0.5f);
        yield return new WaitForSeconds(0.2f);
        SetOffset(0.333333f, -0.5f);
        yield return new WaitForSeconds(0.2f);
        SetOffset(0.666666f, -0.5f);
        yield return new WaitForSeconds(0.2f);
        SetOffset(0.333333f, -0.5f);

        // This section runs the -0.75 row up and back three times, with a 0.6 s hold on the first
        // frame between runs.
        txt.text = jump;
        ani.Play();
        yield return new WaitForSeconds(0.2f);
        SetOffset(0f, -0.75f);
        yield return new WaitForSeconds(0.2f);
        SetOffset(0.333333f, -0.75f);
        yield return new WaitForSeconds(0.2f);
        SetOffset(0.666666f, -0.75f);
        yield return new WaitForSeconds(0.2f);
        SetOffset(0.333333f, -0.75f);
        yield return new WaitForSeconds(0.2f);
        SetOffset(0f, -0.75f);
        yield return new WaitForSeconds(0.6f);
        SetOffset(0.333333f, -0.75f);
        yield return new WaitForSeconds(0.2f);
        SetOffset(0.666666f, -0.75f);
        yield return new WaitForSeconds(0.2f);
        SetOffset(0.333333f, -0.75f);
        yield return new WaitForSeconds(0.2f);
        SetOffset(0f, -0.75f);
        yield return new WaitForSeconds(0.6f);
        SetOffset(0.333333f, -0.75f);
        yield return new WaitForSeconds(0.2f);
        SetOffset(0.666666f, -0.75f);
        yield return new WaitForSeconds(0.2f);
        SetOffset(0.333333f, -0.75f);
        yield return new WaitForSeconds(0.2f);
        SetOffset(0f, -0.75f);

        // This section plays the earlier frames backwards, ending on the last frame of row 0, and
        // then loads the "help" scene.
        txt.text = hide;
        ani.Play();
        yield return new WaitForSeconds(0.6f);
        SetOffset(0.333333f, -0.25f);
        yield return new WaitForSeconds(0.3f);
        SetOffset(0f, -0.25f);
        yield return new WaitForSeconds(0.3f);
        SetOffset(0.666666f, 0f);
        // The load coroutine is started on butler, not on this component, so it keeps running even
        // if this object is removed during the load.
        butler.StartCoroutine_Auto(butler.LoadScene("help", false));
    }

    public virtual void Main()
    {
    }
}
