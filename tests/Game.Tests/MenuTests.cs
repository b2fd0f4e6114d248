/*
 * Plays the menu scenes from Game.Start and tells the menu's states apart by the name of the main
 * camera's follow target (the mrk markers), by TextMesh texts and by which named objects are
 * found. The prefs given to Start set the open levels, coins, locale, saved scores and offers
 * already taken, and the facts check how these change where each button leads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static Game;

// the main menu (MainUI), the score screen (winScreen), the credits (CreditsUI) and the help (HelpUI)
public class MenuTests
{
	private static string Target { get { return GameControl.camScript.target.name; } }

	[Fact]
	public void TheMainMenuPlaysGoesToSettingsAndBackToTheLanguagesAndToTheCreditsInTheSavedLanguage()
	{
		Start("main", "max_level", 1, "coins", 3, "locale", "DE");
		Assert.Equal(Butler.FormatString(LocaleSet.dir["main_rate"], 20), Text("txt_rate"));
		Assert.Equal("DE", Text("iso"));
		Do("wait 2", "click ui_play", "wait 2");
		Assert.Equal("level1", Application.loadedLevelName);
		// With max_level 3 instead of 1 the play button stops at the level select (mrk2) instead
		// of loading level1.
		Start("main", "max_level", 3, "coins", 3, "locale", "DE");
		Do("wait 2", "click ui_play", "wait 2");
		Assert.Equal("mrk2", Target);
		Do("click ui_back", "wait 2", "click ui_settings", "wait 2");
		Assert.Equal("mrk3", Target);
		Do("click ui_back", "wait 2", "click ui_credits", "wait 2");
		Assert.Equal("level40", Application.loadedLevelName);
		Start("main", "max_level", 3, "coins", 3, "locale", "DE");
		Do("wait 2", "click ui_settings", "wait 2", "click ui_locale", "wait 2");
		Assert.Equal("language", Application.loadedLevelName);
	}

	[Fact]
	public void TheLevelSelectCyclesTheOpenLevelsWithTheirEpisodeTitleAndSavedScore()
	{
		Start("main", "max_level", 3, "coins", 3, "locale", "EN", "level1", "AB", "level2", "A");
		Do("wait 2", "click ui_play", "wait 2");
		// The select opens on level 3, the max_level; ui_add wraps from 3 to 1 and ui_sub from 1
		// back to 3.
		Assert.Equal("3", Text("lvl"));
		Assert.Equal(Butler.FormatString(LocaleSet.dir["level2_title"], 20), Text("txt"));
		Do("click ui_add", "wait 0.5");
		Assert.Equal("1", Text("lvl"));
		Assert.Equal("...", Text("txt"));
		// Saved scores pick the icons: "AB" for level1 shows sheep and hearts but no stars, "A"
		// for level2 shows sheep without hearts, and level3 with no score shows no sheep.
		Assert.True(GameObject.Find("ui_sheep") && GameObject.Find("ui_hearts") && !GameObject.Find("ui_stars"));
		Do("click ui_add", "wait 0.5");
		Assert.Equal("2", Text("lvl"));
		Assert.True(GameObject.Find("ui_sheep") && !GameObject.Find("ui_hearts") && GameObject.Find("ui_youtube"));
		Do("click ui_sub", "wait 0.5", "click ui_sub", "wait 0.5");
		Assert.Equal("3", Text("lvl"));
		Assert.False(GameObject.Find("ui_sheep"));
		Do("click ui_select", "wait 2");
		Assert.Equal("level3", Application.loadedLevelName);
	}

	[Fact]
	public void OutOfHeartsTheOffersComeInTurnEachGivingItsHeartsOnceAndTheCountdownGivesTwo()
	{
		Start("main", "max_level", 2, "coins", 0, "locale", "EN");
		// With 0 coins the menu opens on the offers (mrk6); after rate, like and share are taken
		// in turn the coins stand at 6.
		Assert.Equal("mrk6", Target);
		Do("wait 2", "click ui_rate1", "wait 3", "click ui_like1", "wait 3", "click ui_share1", "wait 3");
		Assert.Equal("mrk2", Target);
		Assert.Equal(6, PlayerPrefs.GetInt("coins"));
		Assert.True(PlayerPrefs.HasKey("rate") && PlayerPrefs.HasKey("like") && PlayerPrefs.HasKey("share"));
		string opened = output.ToString();
		Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=net.valrevik.doggieblues3d", opened);
		Assert.Contains("OpenURL https://www.facebook.com/doggieblues3d", opened);
		Assert.Contains("OpenURL https://www.facebook.com/sharer/", opened);
		// The platform is LinuxPlayer only while Start loads the menu, then Android again for the
		// clicks; with like already taken the offer shown is mrk8.
		Application.platform = RuntimePlatform.LinuxPlayer;
		Start("main", "max_level", 2, "coins", 0, "locale", "EN", "like", 1);
		Application.platform = RuntimePlatform.Android;
		Assert.Equal("mrk8", Target);
		Do("wait 2", "click ui_share0", "wait 3");
		Assert.Equal("mrk4", Target);
		// Seconds since 1970 by the local clock; a datum 5 seconds ahead starts the countdown
		// under a minute ("0m ").
		int now = (int)DateTime.Now.Subtract(new DateTime(1970, 1, 1)).TotalSeconds;
		Start("main", "max_level", 2, "coins", 0, "locale", "EN", "rate", 1, "like", 1, "share", 1, "datum", now + 5);
		Assert.Equal("mrk4", Target);
		Assert.Contains("0m ", Text("txt_ticker"));
		Do("wait 4");
		Assert.Equal(2, PlayerPrefs.GetInt("coins"));
		Assert.False(PlayerPrefs.HasKey("datum"));
		Assert.Equal("mrk2", Target);
	}

	private static void WinLevel10(bool star)
	{
		// The star route first goes up, left and back down; both routes then take the same path
		// and wait 3 seconds.
		Do(star ? new[] { "stick 0 40 1", "stick -40 0 1", "stick 0 -40 1" } : new[] { "stick -40 0 1" });
		Do("stick 40 0 1", "stick 40 0 1", "stick -40 0 1", "wait 3");
	}

	[Fact]
	public void FromLevelTenTheScoreScreenRatesTheWinGivesABonusHeartForTheFirstABCAndGoesOn()
	{
		Start("level10", "max_level", 10, "coins", 3, "locale", "EN");
		WinLevel10(true);
		Assert.True(GameObject.Find("coinico"));
		Assert.Equal("ABC", PlayerPrefs.GetString("level10"));
		// First ABC win: coins go from 3 to 4 and max_level to 11; a later win with ABC already
		// saved leaves coins at 3, and a win without the star keeps the saved ABC.
		Assert.Equal(4, PlayerPrefs.GetInt("coins"));
		Assert.Equal(11, PlayerPrefs.GetInt("max_level"));
		Do("click playbtn", "wait 2");
		Assert.Equal("level11", Application.loadedLevelName);
		Start("level10", "max_level", 11, "coins", 3, "locale", "EN", "level10", "ABC");
		WinLevel10(true);
		Assert.False(GameObject.Find("coinico"));
		Assert.Equal(3, PlayerPrefs.GetInt("coins"));
		Do("click replaybtn", "wait 3");
		Assert.Equal("level10", Application.loadedLevelName);
		WinLevel10(false);
		Assert.True(GameObject.Find("starsneg"));
		Assert.Equal("ABC", PlayerPrefs.GetString("level10"));
		Do("click homebtn", "wait 2");
		Assert.Equal("main", Application.loadedLevelName);
	}

	[Fact]
	public void TheCreditsVisitTheirMarkersAndReturnToTheMainMenuOrGoBackAtOnce()
	{
		Start("level40", "max_level", 3, "coins", 3, "locale", "EN");
		// Markers in turn: mrk1 at the start, mrk2 after 5 seconds, mrk17 after 90 more, then main
		// after another 7.
		Assert.Equal("mrk1", Target);
		Do("wait 5");
		Assert.Equal("mrk2", Target);
		Do("wait 90");
		Assert.Equal("mrk17", Target);
		Do("wait 7");
		Assert.Equal("main", Application.loadedLevelName);
		Start("level40", "max_level", 3, "coins", 3, "locale", "EN");
		Do("click ui_home", "wait 2");
		Assert.Equal("main", Application.loadedLevelName);
	}

	[Fact]
	public void TheHelpShowsItsFiveLessonsInTurnWithThePicturesFramesThenStartsAgain()
	{
		Start("help", "max_level", 1, "coins", 3, "locale", "EN");
		List<string> texts = new List<string>();
		HashSet<Vector2> frames = new HashSet<Vector2>();
		// 160 samples 0.1 seconds apart cover 16 seconds; a text is recorded only when it differs
		// from the last one, and each distinct texture offset of img counts as a frame.
		for (int i = 0; i < 160; i++)
		{
			if (texts.LastOrDefault() != Text("txt")) texts.Add(Text("txt"));
			frames.Add(Find<Renderer>("img").material.mainTextureOffset);
			Do("wait 0.1");
		}
		string[] lessons = { "help_orientate", "help_show", "help_control", "help_jump", "help_hide" };
		// The first six texts must be the five lessons and then the first again, each wrapped at
		// 30.
		Assert.Equal(lessons.Concat(lessons).Select(k => Butler.FormatString(LocaleSet.dir[k], 30)).Take(6), texts.Take(6));
		Assert.True(frames.Count >= 9);
	}
}
