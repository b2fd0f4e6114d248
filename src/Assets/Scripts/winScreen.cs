/// <summary>
/// Shows the end-of-level results panel. Start caches the child widgets and hides them all, then
/// waits half a second and starts init. init reveals the sheep, heart and star badges one after
/// another, building a score string that starts as "A". It may award a coin, saves progress to
/// PlayerPrefs, and then sets selectable. Update reacts to a mouse release only after that, and Do
/// animates the pressed button before handing scene loading to GameControl.butler.
/// </summary>
[System.Serializable]
public class winScreen : UnityEngine.MonoBehaviour
{
    private int id;
    private int count;
    private UnityEngine.Touch touch;
    private UnityEngine.Animation btn_anim;
    private UnityEngine.AudioSource source;
    private GameControl gameControl;
    private UnityEngine.GUITexture homebtn;
    private UnityEngine.GUITexture homeico;
    private UnityEngine.GUITexture replaybtn;
    private UnityEngine.GUITexture replayico;
    private UnityEngine.GUITexture playbtn;
    private UnityEngine.GUITexture playico;
    private UnityEngine.GUITexture coinico;
    private UnityEngine.GameObject heartspos;
    private UnityEngine.GameObject heartsneg;
    private UnityEngine.GameObject starspos;
    private UnityEngine.GameObject starsneg;
    private UnityEngine.GameObject sheeppos;
    private int levelnum;
    private string oldscore;
    private bool soundon;
    private bool selectable;
    public UnityEngine.AudioClip win1;
    public UnityEngine.AudioClip win2;
    public UnityEngine.AudioClip win3;
    public UnityEngine.AudioClip fail;
    public UnityEngine.AudioClip coin;
    /// <summary>
    /// levelnum is the loaded scene index minus one, and the saved score key uses levelnum - 1:
    /// with scene index 3, levelnum is 2 and the key is "level1". oldscore stays null when no such
    /// key exists. Every widget is hidden here so that init can reveal them in order.
    /// </summary>
    public virtual System.Collections.IEnumerator Start() { soundon = false; levelnum = UnityEngine.Application.loadedLevel - 1; if (UnityEngine.PlayerPrefs.GetInt("sound") == 1) soundon = true; if (UnityEngine.PlayerPrefs.HasKey("level" + (levelnum - 1))) oldscore = UnityEngine.PlayerPrefs.GetString("level" + (levelnum - 1)); id = 0; homebtn = this.transform.Find("homebtn").transform.guiTexture; homeico = this.transform.Find("homeico").transform.guiTexture; replaybtn = this.transform.Find("replaybtn").transform.guiTexture; replayico = this.transform.Find("replayico").transform.guiTexture; playbtn = this.transform.Find("playbtn").transform.guiTexture; playico = this.transform.Find("playico").transform.guiTexture; coinico = this.transform.Find("coinico").transform.guiTexture; heartspos = this.transform.Find("heartspos").gameObject; heartsneg = this.transform.Find("heartsneg").gameObject; starspos = this.transform.Find("starspos").gameObject; starsneg = this.transform.Find("starsneg").gameObject; sheeppos = this.transform.Find("sheeppos").gameObject; this.homebtn.gameObject.active = false; this.homeico.gameObject.active = false; this.replaybtn.gameObject.active = false; this.replayico.gameObject.active = false; this.playbtn.gameObject.active = false; this.playico.gameObject.active = false; this.coinico.gameObject.active = false; this.heartspos.active = false; this.heartsneg.active = false; this.starspos.active = false; this.starsneg.active = false; this.sheeppos.active = false; gameControl = UnityEngine.GameObject.FindGameObjectWithTag("GameController").GetComponent<GameControl>(); source = this.audio; yield return new UnityEngine.WaitForSeconds(0.5f); StartCoroutine(init()); }
    public virtual System.Collections.IEnumerator init()
    {
        gameControl.StartCoroutine(gameControl.FadeDownMusic());
        // max_level is only ever raised, never lowered.
        if (UnityEngine.PlayerPrefs.GetInt("max_level") < levelnum) UnityEngine.PlayerPrefs.SetInt("max_level", levelnum);
        string score = "A";
        this.sheeppos.active = true;
        this.sheeppos.animation.Play();
        if (soundon) source.PlayOneShot(win1);
        yield return new UnityEngine.WaitForSeconds(0.12f);
        // The heart check passes when heart_down is at least heart_start, and a pass appends "B".
        if (GameScreen.heart_down >= GameScreen.heart_start) { if (soundon) source.PlayOneShot(win2); this.heartspos.active = true; this.heartspos.animation.Play(); score = score + "B"; } else { if (soundon) source.PlayOneShot(fail); this.heartsneg.active = true; this.heartsneg.animation.Play(); }
        yield return new UnityEngine.WaitForSeconds(0.12f);
        // Unlike the heart check, the star check needs exact equality with star_max, and a pass
        // appends "C".
        if (GameScreen.star_down == GameScreen.star_max) { if (soundon) source.PlayOneShot(win3); this.starspos.active = true; this.starspos.animation.Play(); score = score + "C"; } else { if (soundon) source.PlayOneShot(fail); this.starsneg.active = true; this.starsneg.animation.Play(); }
        if (oldscore != "ABC" && score == "ABC")
        {
            yield return new UnityEngine.WaitForSeconds(0.6f);
            if (soundon) source.PlayOneShot(coin);
            this.coinico.gameObject.active = true;
            this.coinico.gameObject.animation.Play();
            GameScreen.heart_down = GameScreen.heart_down + 1;
        }
        this.homebtn.gameObject.active = true;
        this.homeico.gameObject.active = true;
        this.replaybtn.gameObject.active = true;
        this.replayico.gameObject.active = true;
        this.playbtn.gameObject.active = true;
        this.playico.gameObject.active = true;
        this.homebtn.gameObject.animation.Play();
        this.replaybtn.gameObject.animation.Play();
        this.playbtn.gameObject.animation.Play();
        UnityEngine.PlayerPrefs.SetInt("coins", GameScreen.heart_down);
        // A new score replaces the saved one only if it is at least as long. With "AB" saved, a
        // new "AC" overwrites it and a new "A" does not, so a score string of equal length can
        // swap "B" for "C".
        if (oldscore == null || score.Length >= oldscore.Length) UnityEngine.PlayerPrefs.SetString("level" + (levelnum - 1), score);
        UnityEngine.PlayerPrefs.Save();
        // Set last, so clicks are ignored until the results have been shown and saved.
        selectable = true;
    }
    /// <summary>
    /// The buttons are tested in the order replay, home, play, and only the first hit is acted on.
    /// </summary>
    public virtual void Update() { if (selectable && UnityEngine.Input.GetMouseButtonUp(0)) if (this.replaybtn.HitTest(UnityEngine.Input.mousePosition)) StartCoroutine(Do("replaybtn")); else if (this.homebtn.HitTest(UnityEngine.Input.mousePosition)) StartCoroutine(Do("homebtn")); else if (this.playbtn.HitTest(UnityEngine.Input.mousePosition)) StartCoroutine(Do("playbtn")); }
    public virtual System.Collections.IEnumerator Do(string action)
    {
        // Cleared first so that further clicks cannot start a second Do while this one waits.
        selectable = false;
        btn_anim = this.transform.Find(action).animation;
        btn_anim.Play();
        GameControl.deejay["Trigger"].Play();
        // The pause lets the button animation and trigger sound play before the scene changes.
        yield return new UnityEngine.WaitForSeconds(0.4f);
        {
            // The loop body runs once. Each branch breaks after starting its load, and an
            // unrecognised action falls through to the final break and does nothing.
            while (true)
            {
                if (action == "homebtn")
                {
                    Butler.goTick = false;
                    GameControl.butler.StartCoroutine(GameControl.butler.LoadScene("main", false));
                    break;
                }
                if (action == "replaybtn")
                {
                    GameControl.butler.StartCoroutine(GameControl.butler.Replay());
                    break;
                }
                if (action == "playbtn")
                {
                    // The scene name is built from levelnum, so with levelnum 2 this loads
                    // "level2".
                    GameControl.butler.StartCoroutine(GameControl.butler.LoadScene("level" + levelnum, true));
                    break;
                }
                break;
            }
        }
    }
}
