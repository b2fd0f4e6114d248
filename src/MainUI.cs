/*
 * Runs a main menu scene: Start finds the scene's buttons and text meshes by name, builds a title
 * per level up to the highest unlocked one, loads the coin count and moves the camera to a panel
 * through GameControl.camScript.Goto and the mrk transforms. Update and mCheck turn mouse presses
 * into raycasts against this object's child colliders, and Do runs the action named by the hit
 * object. Coins live in PlayerPrefs; running out starts a countdown stored under "datum" that
 * refills two coins, while rating, liking, sharing, coupons and in-app purchases also add coins.
 * Nothing in this class calls AppPurchaseSupport, QueryInventorySuccess, Output or
 * AppPurchaseCancelled.
 */
using System;

[System.Serializable]
public class MainUI : UnityEngine.MonoBehaviour
{
	/// <summary>
	/// Created only when Start takes the countdown path; OnDestroy unbinds the billing service only
	/// if this is non-null.
	/// </summary>
	private GoogleIAB android_iap;
	private string android_key;
	private UnityEngine.Component[] Buttons;
	private Butler butler;
	private GameControl gameControl;
	private int span;
	private UnityEngine.GameObject youtube;
	private UnityEngine.GameObject sheep;
	private UnityEngine.GameObject hearts;
	private UnityEngine.GameObject stars;
	private UnityEngine.GameObject disabled;
	private UnityEngine.GameObject addbtn;
	private UnityEngine.GameObject subbtn;
	private UnityEngine.GameObject couponbtn;
	private UnityEngine.GameObject sharebtn;
	private UnityEngine.Animation titleanim;
	private UnityEngine.TextMesh title;
	private UnityEngine.TextMesh txt_ticker;
	private UnityEngine.TextMesh txt_connect;
	private UnityEngine.TextMesh txt_output;
	private UnityEngine.TextMesh txt_rate;
	private UnityEngine.TextMesh txt_like;
	private UnityEngine.TextMesh txt_share;
	private UnityEngine.TextMesh level;
	private UnityEngine.TextMesh isocode;
	/// <summary>
	/// Selected level, kept between 1 and max_level by LevelUpdate; it indexes titles and builds
	/// the scene name "level" + current.
	/// </summary>
	private int current;
	private int coins;
	/// <summary>
	/// Slots 0 and 1 hold placeholders, so titles[n] is the title of level n.
	/// </summary>
	private UnityScript.Lang.Array titles;
	private UnityEngine.RaycastHit hit;
	private UnityEngine.Ray ray;
	private UnityEngine.Animation btn_anim;
	/// <summary>
	/// Camera targets for Goto: mrk6, mrk7 and mrk8 are used when the rate, like and share keys are
	/// missing, mrk3 by settings, mrk10 with txt_output messages, and mrk4 when no coins remain
	/// after those prompts.
	/// </summary>
	public UnityEngine.Transform mrk1;
	public UnityEngine.Transform mrk2;
	public UnityEngine.Transform mrk3;
	public UnityEngine.Transform mrk4;
	public UnityEngine.Transform mrk6;
	public UnityEngine.Transform mrk7;
	public UnityEngine.Transform mrk8;
	public UnityEngine.Transform mrk9;
	public UnityEngine.Transform mrk10;
	/// <summary>
	/// True while the primary button is held; it keeps mCheck repeating and stops Update from
	/// starting another mCheck.
	/// </summary>
	private bool mDown;
	private double mTime;
	/// <summary>
	/// Number of running mCheck coroutines; only one that finds it equal to 1 enters its loop.
	/// </summary>
	private int mRun;
	/// <summary>
	/// Keeps Ticker_Run looping; every path that grants coins clears it to stop the countdown.
	/// </summary>
	private bool tick;
	/// <summary>
	/// Ticker_Run's own clock in Unix seconds, advanced by one each loop and reset from the system
	/// clock on resume.
	/// </summary>
	private int nowt;
	/// <summary>
	/// Coins AppPurchaseConfirmed adds, set by AppPurchase or AppPurchaseNotSupported.
	/// </summary>
	private int ammount;
	private string product;
	/// <summary>
	/// False until AppPurchaseSupport reports support, so AppPurchase takes the denied path by
	/// default.
	/// </summary>
	private bool iapsupport;
	private string skustr;
	private string[] skuarr;
	public MainUI()
	{
		android_key = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";
	}
	public virtual System.Collections.IEnumerator Start()
	{
		UnityEngine.Screen.sleepTimeout = Butler.defTimeout;
		youtube = UnityEngine.GameObject.Find("ui_youtube");
		sheep = UnityEngine.GameObject.Find("ui_sheep");
		hearts = UnityEngine.GameObject.Find("ui_hearts");
		stars = UnityEngine.GameObject.Find("ui_stars");
		disabled = UnityEngine.GameObject.Find("ui_stop");
		addbtn = UnityEngine.GameObject.Find("btn_add");
		subbtn = UnityEngine.GameObject.Find("btn_sub");
		couponbtn = UnityEngine.GameObject.Find("btn_coupon");
		sharebtn = UnityEngine.GameObject.Find("btn_share");
		// "free" is saved after a successful coupon, so the coupon button stays hidden from then
		// on.
		if (UnityEngine.PlayerPrefs.HasKey("free"))
		{
			couponbtn.SetActiveRecursively(false);
		}
		title = (UnityEngine.TextMesh)UnityEngine.GameObject.Find("txt").GetComponent(typeof(UnityEngine.TextMesh));
		txt_connect = (UnityEngine.TextMesh)UnityEngine.GameObject.Find("txt_connect").GetComponent(typeof(UnityEngine.TextMesh));
		txt_output = (UnityEngine.TextMesh)UnityEngine.GameObject.Find("txt_output").GetComponent(typeof(UnityEngine.TextMesh));
		txt_ticker = (UnityEngine.TextMesh)UnityEngine.GameObject.Find("txt_ticker").GetComponent(typeof(UnityEngine.TextMesh));
		txt_rate = (UnityEngine.TextMesh)UnityEngine.GameObject.Find("txt_rate").GetComponent(typeof(UnityEngine.TextMesh));
		txt_like = (UnityEngine.TextMesh)UnityEngine.GameObject.Find("txt_like").GetComponent(typeof(UnityEngine.TextMesh));
		txt_share = (UnityEngine.TextMesh)UnityEngine.GameObject.Find("txt_share").GetComponent(typeof(UnityEngine.TextMesh));
		titleanim = (UnityEngine.Animation)UnityEngine.GameObject.Find("txt").GetComponent(typeof(UnityEngine.Animation));
		level = (UnityEngine.TextMesh)UnityEngine.GameObject.Find("lvl").GetComponent(typeof(UnityEngine.TextMesh));
		isocode = (UnityEngine.TextMesh)UnityEngine.GameObject.Find("iso").GetComponent(typeof(UnityEngine.TextMesh));
		txt_rate.text = Butler.FormatString(LocaleSet.dir["main_rate"], 20);
		txt_like.text = Butler.FormatString(LocaleSet.dir["main_like"], 20);
		txt_share.text = Butler.FormatString(LocaleSet.dir["main_share"], 20);
		txt_connect.text = Butler.FormatString(LocaleSet.dir["main_connect"], 20);
		butler = (Butler)UnityEngine.GameObject.FindGameObjectWithTag("Butler").GetComponent(typeof(Butler));
		gameControl = (GameControl)UnityEngine.GameObject.FindGameObjectWithTag("GameController").GetComponent(typeof(GameControl));
		Buttons = this.GetComponentsInChildren(typeof(UnityEngine.Collider));
		// Music setting 1 hides the "ui_stop" overlay; ui_music toggles it later.
		if (UnityEngine.PlayerPrefs.GetInt("music") == 1)
		{
			disabled.active = false;
		}
		yield return null;
		current = UnityEngine.PlayerPrefs.GetInt("max_level");
		// With only level 1 unlocked there is nothing to step through, so the add and sub buttons
		// are hidden.
		if (current == 1)
		{
			addbtn.SetActiveRecursively(false);
			subbtn.SetActiveRecursively(false);
		}
		titles = new UnityScript.Lang.Array();
		titles.Add("nil");
		titles.Add("...");
		string stamp = string.Empty;
		// Levels whose ":n:" marker is in Butler.episodeByLevel get a new localized title; other
		// levels repeat the last one found, so with markers at 2 and 5, levels 3 and 4 show level
		// 2's title.
		int i = 2;
		while (i <= current)
		{
			string lvl = (":" + i) + ":";
			if (Butler.episodeByLevel.IndexOf(lvl) >= 0)
			{
				stamp = Butler.FormatString(LocaleSet.dir["level" + i + "_title"], 20);
			}
			titles.Add(stamp);
			i++;
		}
		isocode.text = UnityEngine.PlayerPrefs.GetString("locale");
		coins = UnityEngine.PlayerPrefs.GetInt("coins");
		LevelUpdate(0);
		// Ticker_Span creates "datum" 1500 seconds ahead when missing, so this refill fires only
		// for a stored deadline that has passed; deleting "datum" lets the next countdown start
		// fresh.
		if (coins <= 0 && Ticker_Span() <= 0)
		{
			coins = coins + 2;
			UnityEngine.PlayerPrefs.SetInt("coins", coins);
			UnityEngine.PlayerPrefs.DeleteKey("datum");
			UnityEngine.PlayerPrefs.Save();
			Butler.goTick = false;
		}
		// With like and share both done the share button is hidden, but on non-desktop platforms
		// it returns until the game has been rated.
		if (UnityEngine.PlayerPrefs.HasKey("like") && UnityEngine.PlayerPrefs.HasKey("share"))
		{
			sharebtn.SetActiveRecursively(false);
			if (Butler.platform != "desktop" && !UnityEngine.PlayerPrefs.HasKey("rate"))
			{
				sharebtn.SetActiveRecursively(true);
			}
		}
		// Runs when goTick is set or coins are gone: starts billing and the countdown, then shows
		// the first missing prompt of rate (not on desktop), like and share, else mrk4.
		if (Butler.goTick || coins <= 0)
		{
			android_iap = new GoogleIAB();
			GoogleIAB.init(android_key);
			StartCoroutine_Auto(Ticker_Run());
			if (!UnityEngine.PlayerPrefs.HasKey("rate") && Butler.platform != "desktop")
			{
				GameControl.camScript.Goto(mrk6);
			}
			else if (!UnityEngine.PlayerPrefs.HasKey("like"))
			{
				GameControl.camScript.Goto(mrk7);
			}
			else if (!UnityEngine.PlayerPrefs.HasKey("share"))
			{
				GameControl.camScript.Goto(mrk8);
			}
			else
			{
				GameControl.camScript.Goto(mrk4);
			}
		}
		else
		{
			GameControl.camScript.Goto(mrk1);
		}
		Butler.goTick = false;
	}
	/// <summary>
	/// p is a step of -1, 0 or +1; 0 just redraws the current level.
	/// </summary>
	public virtual void LevelUpdate(int p)
	{
		sheep.active = false;
		hearts.active = false;
		stars.active = false;
		youtube.active = false;
		current += p;
		// Wraps around: with max_level 5, stepping down from 1 gives 0 and becomes 5, and stepping
		// up from 5 gives 6 and becomes 1.
		if (current == 0)
		{
			current = UnityEngine.PlayerPrefs.GetInt("max_level");
		}
		else if (current > UnityEngine.PlayerPrefs.GetInt("max_level"))
		{
			current = 1;
		}
		level.text = Convert.ToString(current);
		// The title animation replays only when the title text changes.
		if (!object.Equals(title.text, titles[current]))
		{
			titleanim.Rewind();
			titleanim.Play();
		}
		title.text = (string)titles[current];
		string r;
		// The saved string for a level lists earned badges as letters: "A" shows the sheep, "B"
		// the hearts, "C" the stars.
		if (UnityEngine.PlayerPrefs.HasKey("level" + current))
		{
			r = UnityEngine.PlayerPrefs.GetString("level" + current);
			if (r.IndexOf("A") >= 0)
			{
				sheep.active = true;
				sheep.animation.Play();
			}
			if (r.IndexOf("B") >= 0)
			{
				hearts.active = true;
				hearts.animation.Play();
			}
			if (r.IndexOf("C") >= 0)
			{
				stars.active = true;
				stars.animation.Play();
			}
		}
		string lvl = (":" + current + ":");
		// The youtube badge appears only for level 2, and only when ":2:" is in episodeByLevel.
		if ((Butler.episodeByLevel.IndexOf(lvl) >= 0) && lvl == ":2:")
		{
			youtube.active = true;
			youtube.animation.Play();
		}
	}
	public virtual System.Collections.IEnumerator mCheck()
	{
		// A coroutine started while another is looping sees mRun 2, skips its loop and just
		// decrements.
		mRun++;
		mTime = 0.3f;
		while (mDown && mRun == 1)
		{
			ray = UnityEngine.Camera.main.ScreenPointToRay(UnityEngine.Input.mousePosition);
			// Rays reach 20 units, and only hits on this object's own child colliders start an
			// action.
			if (UnityEngine.Physics.Raycast(ray, out hit, 20f))
			{
				for (int index = 0; index < Buttons.Length; index++)
					if (Buttons[index] == hit.collider)
					{
						btn_anim = hit.collider.gameObject.animation;
						StartCoroutine_Auto(Do(hit.collider.gameObject.name));
					}
			}
			yield return new UnityEngine.WaitForSeconds((float)mTime);
			// Repeat delay shrinks 0.3, 0.24, 0.18, 0.12, 0.06 seconds and then holds, since it
			// only shrinks while above 0.1.
			if (mTime > 0.1f)
				mTime -= 0.06f;
		}
		mRun--;
	}
	public virtual void Update()
	{
		if (!GameControl.isPaused)
		{
			// Input is ignored while the game is paused.
			if (UnityEngine.Input.GetMouseButtonDown(0) && !mDown)
			{
				mDown = true;
				StartCoroutine_Auto(mCheck());
			}
			else if (UnityEngine.Input.GetMouseButtonUp(0))
			{
				mDown = false;
			}
		}
	}
	public virtual int Ticker_Sec()
	{
		// Seconds since 1970-01-01 measured from local time (DateTime.Now), truncated to int.
		DateTime e = new DateTime(1970, 1, 1);
		return (int)DateTime.Now.Subtract(e).TotalSeconds;
	}
	/// <summary>
	/// Returns seconds left until "datum", negative once it has passed; with no "datum" it saves
	/// now + 1500 and returns 1500.
	/// </summary>
	public virtual int Ticker_Span()
	{
		int r;
		if (UnityEngine.PlayerPrefs.HasKey("datum"))
		{
			r = UnityEngine.PlayerPrefs.GetInt("datum");
		}
		else
		{
			r = Ticker_Sec();
			r += 1500;
			UnityEngine.PlayerPrefs.SetInt("datum", r);
			UnityEngine.PlayerPrefs.Save();
		}
		int o = Ticker_Sec();
		return r - o;
	}
	/// <summary>
	/// Counts down by adding one to nowt each second instead of rereading the clock, so
	/// OnApplicationPause must resync nowt.
	/// </summary>
	public virtual System.Collections.IEnumerator Ticker_Run()
	{
		tick = true;
		string local = Butler.FormatString(LocaleSet.dir["main_ticker"] + "\n", 20);
		nowt = Ticker_Sec();
		int datum;
		int span;
		int min;
		int sec;
		if (UnityEngine.PlayerPrefs.HasKey("datum"))
		{
			datum = UnityEngine.PlayerPrefs.GetInt("datum");
		}
		else
		{
			datum = Ticker_Sec();
			datum += 1500;
			UnityEngine.PlayerPrefs.SetInt("datum", datum);
			UnityEngine.PlayerPrefs.Save();
		}
		while (tick)
		{
			nowt = nowt + 1;
			span = datum - nowt;
			// Splits the remaining seconds, e.g. 125 gives 2 minutes and 5 seconds, shown as "2m
			// 5s".
			min = (int)UnityEngine.Mathf.Floor((float)(span / 60));
			sec = span - min * 60;
			txt_ticker.text = local + min + "m " + sec + "s";
			// At zero: two coins, "datum" removed so the next countdown starts fresh, camera to
			// mrk2, loop ends.
			if (span <= 0)
			{
				coins = coins + 2;
				UnityEngine.PlayerPrefs.SetInt("coins", coins);
				UnityEngine.PlayerPrefs.DeleteKey("datum");
				UnityEngine.PlayerPrefs.Save();
				GameControl.camScript.Goto(mrk2);
				tick = false;
			}
			yield return new UnityEngine.WaitForSeconds(1);
		}
	}
	public virtual void OnApplicationPause(bool pause)
	{
		// Coroutines do not run while the app is paused, so nowt is reset on resume to count the
		// time spent away.
		if (!pause && tick)
		{
			nowt = Ticker_Sec();
		}
	}
	/// <summary>
	/// action is the name of the hit object; btn_anim must already be set by mCheck.
	/// </summary>
	public virtual System.Collections.IEnumerator Do(string action)
	{
		// Clearing mDown ends the repeat, so only add and sub repeat while the button is held.
		if (action != "ui_add" && action != "ui_sub")
		{
			mDown = false;
		}
		btn_anim.Rewind();
		btn_anim.Play();
		GameControl.deejay["Trigger"].Play();
		if (action == "ui_play")
		{
			// Navigation actions wait 0.4 seconds after the button animation starts.
			yield return new UnityEngine.WaitForSeconds(0.4f);
			if (coins > 0)
			{
				// With only level 1 unlocked, play loads it directly instead of going to mrk2.
				if (UnityEngine.PlayerPrefs.GetInt("max_level") == 1)
				{
					butler.StartCoroutine_Auto(butler.LoadScene("level" + current, true));
				}
				else
				{
					GameControl.camScript.Goto(mrk2);
				}
			}
			else if (!UnityEngine.PlayerPrefs.HasKey("rate") && Butler.platform != "desktop")
			{
				GameControl.camScript.Goto(mrk6);
			}
			else if (!UnityEngine.PlayerPrefs.HasKey("like"))
			{
				GameControl.camScript.Goto(mrk7);
			}
			else if (!UnityEngine.PlayerPrefs.HasKey("share"))
			{
				GameControl.camScript.Goto(mrk8);
			}
			else
			{
				GameControl.camScript.Goto(mrk4);
			}
		}
		else if (action == "ui_settings")
		{
			yield return new UnityEngine.WaitForSeconds(0.4f);
			GameControl.camScript.Goto(mrk3);
		}
		else if (action == "ui_share")
		{
			yield return new UnityEngine.WaitForSeconds(0.4f);
			if (!UnityEngine.PlayerPrefs.HasKey("rate") && Butler.platform != "desktop")
			{
				GameControl.camScript.Goto(mrk6);
			}
			else if (!UnityEngine.PlayerPrefs.HasKey("like"))
			{
				GameControl.camScript.Goto(mrk7);
			}
			else if (!UnityEngine.PlayerPrefs.HasKey("share"))
			{
				GameControl.camScript.Goto(mrk8);
			}
			else
			{
				sharebtn.SetActiveRecursively(false);
			}
		}
		else if (action == "ui_rate1")
		{
			yield return new UnityEngine.WaitForSeconds(0.4f);
			// Rewards are one coin for rate, two for like, three for share; each is recorded so
			// its prompt is skipped later.
			coins = coins + 1;
			tick = false;
			UnityEngine.PlayerPrefs.SetInt("coins", coins);
			UnityEngine.PlayerPrefs.SetInt("rate", 1);
			UnityEngine.PlayerPrefs.Save();
			if (Butler.platform == "Android")
			{
				UnityEngine.Application.OpenURL("https://play.google.com/store/apps/details?id=net.valrevik.doggieblues3d");
			}
			else if (Butler.platform == "iOS")
			{
				UnityEngine.Application.OpenURL("itms-apps://itunes.apple.com/WebObjects/MZStore.woa/wa/viewContentsUserReviews?id=YOUR_APP_STORE_ID&onlyLatestVersion=true&pageNumber=0&sortOrdering=1&type=Purple+Software");
			}
			yield return new UnityEngine.WaitForSeconds(1);
			if (!UnityEngine.PlayerPrefs.HasKey("like"))
			{
				GameControl.camScript.Goto(mrk7);
			}
			else if (!UnityEngine.PlayerPrefs.HasKey("share"))
			{
				GameControl.camScript.Goto(mrk8);
			}
			else
			{
				GameControl.camScript.Goto(mrk2);
			}
		}
		else if (action == "ui_rate0")
		{
			// Declining saves no key, so the rate prompt can appear again.
			yield return new UnityEngine.WaitForSeconds(0.4f);
			if (!UnityEngine.PlayerPrefs.HasKey("like"))
			{
				GameControl.camScript.Goto(mrk7);
			}
			else if (!UnityEngine.PlayerPrefs.HasKey("share"))
			{
				GameControl.camScript.Goto(mrk8);
			}
			else if (coins > 0)
			{
				GameControl.camScript.Goto(mrk2);
			}
			else
			{
				GameControl.camScript.Goto(mrk4);
			}
		}
		else if (action == "ui_like1")
		{
			yield return new UnityEngine.WaitForSeconds(0.4f);
			coins = coins + 2;
			tick = false;
			UnityEngine.PlayerPrefs.SetInt("coins", coins);
			UnityEngine.PlayerPrefs.SetInt("like", 1);
			UnityEngine.PlayerPrefs.Save();
			UnityEngine.Application.OpenURL("https://www.facebook.com/doggieblues3d");
			yield return new UnityEngine.WaitForSeconds(1);
			if (!UnityEngine.PlayerPrefs.HasKey("share"))
			{
				GameControl.camScript.Goto(mrk8);
			}
			else
			{
				GameControl.camScript.Goto(mrk2);
			}
		}
		else if (action == "ui_like0")
		{
			yield return new UnityEngine.WaitForSeconds(0.4f);
			if (!UnityEngine.PlayerPrefs.HasKey("share"))
			{
				GameControl.camScript.Goto(mrk8);
			}
			else if (coins > 0)
			{
				GameControl.camScript.Goto(mrk2);
			}
			else
			{
				GameControl.camScript.Goto(mrk4);
			}
		}
		else if (action == "ui_share1")
		{
			yield return new UnityEngine.WaitForSeconds(0.4f);
			coins = coins + 3;
			tick = false;
			UnityEngine.PlayerPrefs.SetInt("coins", coins);
			UnityEngine.PlayerPrefs.SetInt("share", 1);
			UnityEngine.PlayerPrefs.Save();
			UnityEngine.Application.OpenURL("https://www.facebook.com/sharer/sharer.php?u=http%3A%2F%2Fgame.example");
			yield return new UnityEngine.WaitForSeconds(1);
			GameControl.camScript.Goto(mrk2);
		}
		else if (action == "ui_share0")
		{
			yield return new UnityEngine.WaitForSeconds(0.4f);
			if (coins > 0)
			{
				GameControl.camScript.Goto(mrk2);
			}
			else
			{
				GameControl.camScript.Goto(mrk4);
			}
		}
		else if (action == "ui_coupon")
		{
			yield return new UnityEngine.WaitForSeconds(0.4f);
			txt_output.text = Butler.FormatString(LocaleSet.dir["main_code_enter"], 20);
			GameControl.camScript.Goto(mrk10);
			// The keyboard opens 1.5 seconds after the prompt text is shown.
			yield return new UnityEngine.WaitForSeconds(1.5f);
			StartCoroutine_Auto(CheatCode());
		}
		else if (action == "ui_credits")
		{
			yield return new UnityEngine.WaitForSeconds(0.4f);
			butler.StartCoroutine_Auto(butler.LoadScene("level40", false));
		}
		else if (action == "ui_back")
		{
			yield return new UnityEngine.WaitForSeconds(0.4f);
			GameControl.camScript.Goto(mrk1);
		}
		else if (action == "ui_add")
		{
			LevelUpdate(1);
		}
		else if (action == "ui_sub")
		{
			LevelUpdate(-1);
		}
		else if (action == "ui_select")
		{
			yield return new UnityEngine.WaitForSeconds(0.4f);
			butler.StartCoroutine_Auto(butler.LoadScene("level" + current, true));
		}
		else if (action == "ui_control")
		{
			yield return new UnityEngine.WaitForSeconds(0.4f);
			butler.StartCoroutine_Auto(butler.LoadScene("level" + current, true));
		}
		else if (action == "ui_locale")
		{
			yield return new UnityEngine.WaitForSeconds(0.4f);
			butler.StartCoroutine_Auto(butler.LoadScene("language", false));
		}
		else if (action == "ui_music")
		{
			disabled.active = !disabled.active;
			gameControl.SetMusic();
		}
		else if (action == "ui_iap1")
		{
			yield return new UnityEngine.WaitForSeconds(0.4f);
			// product is set before AppPurchase because AppPurchase and AppPurchaseConfirmed both
			// read it.
			product = "net.valrevik.doggieblues3d.hearts10";
			AppPurchase(10);
		}
		else if (action == "ui_iap2")
		{
			yield return new UnityEngine.WaitForSeconds(0.4f);
			product = "net.valrevik.doggieblues3d.hearts30";
			AppPurchase(30);
		}
		else if (action == "ui_iap3")
		{
			yield return new UnityEngine.WaitForSeconds(0.4f);
			product = "net.valrevik.doggieblues3d.hearts50";
			AppPurchase(50);
		}
	}
	public virtual System.Collections.IEnumerator CheatCode()
	{
		string input = null;
		UnityEngine.TouchScreenKeyboard keyboard = UnityEngine.TouchScreenKeyboard.Open(input, UnityEngine.TouchScreenKeyboardType.NamePhonePad, false);
		// Waits while the keyboard is open; a closed keyboard that is not done gets no response.
		while (keyboard.active)
			yield return typeof(UnityEngine.WaitForEndOfFrame);
		if (keyboard.done)
		{
			GameControl.camScript.Goto(mrk10);
			// Codes must be exactly six characters before anything is sent.
			if (keyboard.text.Length != 6)
			{
				txt_output.text = Butler.FormatString(LocaleSet.dir["main_code_short"], 20);
			}
			else
			{
				txt_output.text = Butler.FormatString(LocaleSet.dir["main_code_check"], 20);
				string value = keyboard.text;
				string url = "https://coupons.example/coupon/collect.php";
				UnityEngine.WWWForm form = new UnityEngine.WWWForm();
				form.AddField("Code", value);
				UnityEngine.WWW download = new UnityEngine.WWW(url, form);
				yield return download;
				GameControl.camScript.Goto(mrk10);
				if (!string.IsNullOrEmpty(download.error))
				{
					txt_output.text = Butler.FormatString(LocaleSet.dir["main_code_error"], 20);
				}
				else
				{
					string response = download.text;
					// Reply "response=1" grants the coupon, "response=2" shows the fail text,
					// "response=3" the error text; any other reply leaves the checking message.
					if (response == "response=1")
					{
						txt_output.text = Butler.FormatString(LocaleSet.dir["main_code_success"], 20);
						UnityEngine.PlayerPrefs.SetInt("free", 1);
						// Coupon coins only top up an empty balance to 3; a positive balance is
						// kept.
						if (coins <= 0)
						{
							coins = 3;
							UnityEngine.PlayerPrefs.SetInt("coins", coins);
						}
						UnityEngine.PlayerPrefs.Save();
						tick = false;
						couponbtn.SetActiveRecursively(false);
					}
					else if (response == "response=2")
					{
						txt_output.text = Butler.FormatString(LocaleSet.dir["main_code_fail"], 20);
					}
					else if (response == "response=3")
					{
						txt_output.text = Butler.FormatString(LocaleSet.dir["main_code_error"], 20);
					}
				}
			}
		}
	}
	/// <summary>
	/// p is the coin count credited if the purchase is confirmed.
	/// </summary>
	public virtual void AppPurchase(int p)
	{
		ammount = p;
		if (!iapsupport)
		{
			AppPurchaseDenied();
		}
		else
		{
			GoogleIAB.purchaseProduct(product);
		}
	}
	public virtual System.Collections.IEnumerator AppPurchaseConfirmed()
	{
		// Consuming the product lets the same pack be bought again.
		GoogleIAB.consumeProduct(product);
		tick = false;
		coins = coins + ammount;
		UnityEngine.PlayerPrefs.SetInt("coins", coins);
		UnityEngine.PlayerPrefs.Save();
		yield return new UnityEngine.WaitForSeconds(1);
		GameControl.camScript.Goto(mrk2);
	}
	public virtual void AppPurchaseSupport(bool p)
	{
		// Only with support does it query the three heart packs; skuarr stays unset otherwise, and
		// QueryInventorySuccess relies on it.
		iapsupport = p;
		if (iapsupport)
		{
			skustr = "net.valrevik.doggieblues3d.hearts10,net.valrevik.doggieblues3d.hearts30,net.valrevik.doggieblues3d.hearts50";
			skuarr = skustr.Split(new char[]
			{
				','
			});
			GoogleIAB.queryInventory(skuarr);
		}
	}
	public virtual void QueryInventorySuccess()
	{
		// Consumes every queried pack so earlier purchases do not block buying again.
		GoogleIAB.consumeProducts(skuarr);
	}
	public virtual void Output(object error)
	{
		// Shows the message text on the mrk10 panel, formatted with 30 instead of 20.
		txt_output.text = Butler.FormatString((string)error, 30);
		GameControl.camScript.Goto(mrk10);
	}
	public virtual void AppPurchaseDenied()
	{
		txt_output.text = Butler.FormatString(LocaleSet.dir["main_error"], 20);
		GameControl.camScript.Goto(mrk10);
	}
	public virtual void AppPurchaseCancelled()
	{
		GameControl.camScript.Goto(mrk4);
	}
	public virtual void AppPurchaseNotSupported()
	{
		// Without purchase support three coins are granted through the confirmed path instead.
		Butler.goTick = false;
		ammount = 3;
		StartCoroutine_Auto(AppPurchaseConfirmed());
	}
	public virtual void OnDestroy()
	{
		// Billing was started only if Start created android_iap.
		if (android_iap != null)
		{
			GoogleIAB.unbindService();
		}
	}
	public virtual void Main()
	{
	}
}
