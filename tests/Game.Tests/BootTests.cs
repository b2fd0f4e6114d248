/*
 * Drives the opening scenes as a player would: Game.Start clears the prefs, sets the given ones
 * and loads a scene, and Game.Do feeds each command to Host.Command, then fails if the run logged
 * errors. The facts check scene names and prefs after waits, FormatString's wrapping on fixed
 * inputs, and that each text key found in the game's sources has a text in all five locales.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;
using static Game;

// the start of the game (sponsorclick, Butler, languageScreen, LocaleSet)
public class BootTests
{
	[Fact]
	public void TheSponsorScreenOpensItsPageOnATapThenTheLanguageScreenOnAFirstStartAndTheMainMenuAfter()
	{
		Start("sponsor");
		Do("click Black");
		Assert.Contains("OpenURL https://www.sponsor.example/doggieblues3d/beta/sponsor.html", output.ToString());
		Do("wait 4");
		Assert.Equal("language", Application.loadedLevelName);
		Assert.Equal(1, PlayerPrefs.GetInt("max_level"));
		Assert.Equal(3, PlayerPrefs.GetInt("coins"));
		Assert.Equal(1, PlayerPrefs.GetInt("music"));
		// With max_level and locale already saved, the sponsor scene leads to the main menu
		// instead of the language screen.
		Start("sponsor_da", "max_level", 1, "locale", "EN");
		Do("wait 4");
		Assert.Equal("main", Application.loadedLevelName);
	}

	[Fact]
	public void EachLanguageButtonSwitchesTheTextsAndSavesTheLocaleThenTheFirstRunGoesToLevelOne()
	{
		string[] texts = new[] { "DA", "DE", "EN", "ES", "FR" }.Select(locale =>
		{
			Start("language", "max_level", 1, "locale", "EN");
			Do("click " + locale + "btn", "wait 3");
			Assert.Equal(locale, PlayerPrefs.GetString("locale"));
			Assert.Equal("main", Application.loadedLevelName);
			return Text("txt_rate");
		}).ToArray();
		Assert.Equal(5, texts.Distinct().Count());
		// Without a saved max_level the same choice leads to level1.
		Start("language");
		Do("click ESbtn", "wait 3");
		Assert.Equal("level1", Application.loadedLevelName);
	}

	[Fact]
	public void FormatStringWrapsAtSpacesAndLeavesALongWordAlone()
	{
		Assert.Equal("", Butler.FormatString("", 5));
		Assert.Equal("abcd efgh", Butler.FormatString("abcd efgh", 9));
		Assert.Equal("abcd\nefgh", Butler.FormatString("abcd efgh", 8));
		// At width 5 the long word takes a line of its own, and "b c", three characters, fits on
		// one line.
		Assert.Equal("a\nverylongword\nb c", Butler.FormatString("a verylongword b c", 5));
	}

	[Fact]
	public void EveryLanguageHasEveryKeyTheScriptsUse()
	{
		// Climbs from the test binary's folder until a parent holds src; keys are those read as
		// dir["..."] and literals starting tut_, plus one title per level in episodeByLevel, and
		// the count above 20 fails the test if the search finds almost nothing.
		string src = AppContext.BaseDirectory;
		while (!Directory.Exists(Path.Combine(src, "src"))) src = Path.GetDirectoryName(src);
		string code = string.Concat(Directory.GetFiles(Path.Combine(src, "src"), "*.cs", SearchOption.AllDirectories).Select(File.ReadAllText));
		var keys = Regex.Matches(code, "dir\\[\"(\\w+)\"\\]|\"(tut_\\w+)\"").Select(m => m.Groups[1].Value + m.Groups[2].Value)
			.Concat(Butler.episodeByLevel.Split(':', StringSplitOptions.RemoveEmptyEntries).Select(n => "level" + n + "_title")).Distinct().ToList();
		Assert.True(keys.Count > 20);
		foreach (string locale in new[] { "DA", "DE", "EN", "ES", "FR" })
		{
			PlayerPrefs.SetString("locale", locale);
			Assert.All(keys, key => Assert.False(string.IsNullOrEmpty(LocaleSet.dir[key]), locale + " " + key));
		}
	}
}
