/*
 * Drives the in-game HUD. Start finds the child icons and counters, counts the objects tagged
 * Sheep and Star to set the totals, and loads the heart count from the saved coins value.
 * SheepAdd, StarAdd, StarRemove, HeartAdd and HeartRemove each change a counter, redraw its text
 * and replay its icon animation. Collecting every sheep leads to GameWin, and running out of
 * hearts calls the player's OnDeath. ToggleHUD, FartShow and FartHide control which parts are
 * visible.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class GameScreen : MonoBehaviour
{
	/// <summary>
	/// The star and heart counters are static, so they are shared by every instance, and Start
	/// resets them.
	/// </summary>
	public static int star_max;

	public static int star_down;

	/// <summary>
	/// The coins value read from PlayerPrefs at Start; heart_down begins equal to it and then
	/// changes during play.
	/// </summary>
	public static int heart_start;

	public static int heart_down;

	private int sheep_down;

	private GameObject[] Sheep;

	private GameObject[] Star;

	private GameObject pauseBtn;

	private GameControl gameControl;

	private GUITexture fartTexture;

	private GUITexture heartTexture;

	private GUITexture sheepTexture;

	private GUITexture starTexture;

	private GUIText fartText;

	private GUIText heartText;

	private GUIText sheepText;

	private GUIText starText;

	/// <summary>
	/// Remembers that the fart display is on, so ToggleHUD("show") can bring it back after a hide.
	/// </summary>
	private bool isFarting;

	/// <summary>
	/// Only "hide" and "show" have any effect. "show" turns the counters on only when
	/// GameControl.loadedLevel is 10 or more, and turns the fart display on only while isFarting is
	/// set.
	/// </summary>
	public virtual void ToggleHUD(string mode)
	{
		if (mode == "hide")
		{
			heartTexture.enabled = false;
			heartText.enabled = false;
			sheepTexture.enabled = false;
			sheepText.enabled = false;
			starTexture.enabled = false;
			starText.enabled = false;
			fartTexture.enabled = false;
			fartText.enabled = false;
		}
		else
		{
			if (mode == "show")
			{
				if (GameControl.loadedLevel >= 10)
				{
					heartTexture.enabled = true;
					heartText.enabled = true;
					sheepTexture.enabled = true;
					sheepText.enabled = true;
					starTexture.enabled = true;
					starText.enabled = true;
				}
				if (isFarting)
				{
					fartTexture.enabled = true;
					fartText.enabled = true;
				}
			}
		}
	}

	public virtual void Start()
	{
		fartTexture = transform.Find("Fart").transform.guiTexture;
		fartText = transform.Find("FartCount").transform.guiText;
		heartTexture = transform.Find("Heart").transform.guiTexture;
		heartText = transform.Find("HeartCount").transform.guiText;
		sheepTexture = transform.Find("Sheep").transform.guiTexture;
		sheepText = transform.Find("SheepCount").transform.guiText;
		pauseBtn = transform.Find("Pause").gameObject;
		starTexture = transform.Find("Star").transform.guiTexture;
		starText = transform.Find("StarCount").transform.guiText;
		fartTexture.enabled = false;
		fartText.enabled = false;
		Sheep = GameObject.FindGameObjectsWithTag("Sheep");
		sheep_down = 0;
		// Text uses the format collected:total, for example "0:5" when five sheep are tagged.
		sheepText.text = "0:" + Sheep.Length;
		Star = GameObject.FindGameObjectsWithTag("Star");
		star_max = Star.Length;
		star_down = 0;
		starText.text = star_down + ":" + star_max;
		heart_start = UnityEngine.PlayerPrefs.GetInt("coins");
		heart_down = heart_start;
		heartText.text = heart_down.ToString();
		gameControl = ((GameControl)GameObject.FindGameObjectWithTag("GameController").GetComponent(typeof(GameControl)));
	}

	/// <summary>
	/// Must be started as a coroutine. The win check uses ==, so it fires only on the call that
	/// brings the count exactly to the total, for example the fifth of five.
	/// </summary>
	public virtual IEnumerator SheepAdd()
	{
		sheep_down++;
		sheepText.text = sheep_down.ToString() + ":" + Sheep.Length;
		sheepTexture.animation.Rewind();
		sheepTexture.animation.Play();
		gameControl.TrackAdd();
		if (sheep_down == Sheep.Length)
		{
			pauseBtn.active = false;
			GameControl.player.SetActiveRecursively(false);
			// The pause button and player are turned off before the 1.4 second delay, so there is
			// no input during the wait before GameWin.
			yield return new WaitForSeconds(1.4f);
			gameControl.GameWin();
		}
	}

	public virtual void StarAdd()
	{
		star_down++;
		starText.text = star_down.ToString() + ":" + star_max;
		starTexture.animation.Play();
	}

	public virtual void StarRemove()
	{
		star_down--;
		starText.text = star_down.ToString() + ":" + star_max;
		starTexture.animation.Play();
	}

	public virtual void HeartAdd()
	{
		heart_down++;
		heartText.text = heart_down.ToString();
		heartTexture.animation.Rewind();
		heartTexture.animation.Play();
	}

	public virtual void HeartRemove()
	{
		heart_down--;
		// Any call that leaves the count at zero or below triggers death, for example the first
		// call when coins started at 1. The text and animation still update afterwards.
		if (heart_down <= 0)
		{
			pauseBtn.gameObject.active = false;
			GameControl.playerScript.OnDeath();
		}
		heartText.text = heart_down.ToString();
		heartTexture.animation.Rewind();
		heartTexture.animation.Play();
	}

	public virtual void FartShow()
	{
		isFarting = true;
		// The animation is stopped and rewound to its first frame but not played here.
		fartTexture.animation.Stop();
		fartTexture.animation.Rewind();
		fartTexture.enabled = true;
		fartText.enabled = true;
	}

	public virtual void FartHide()
	{
		isFarting = false;
		fartTexture.enabled = false;
		fartText.enabled = false;
	}
}
