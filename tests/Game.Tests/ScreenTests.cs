/*
 * Drives the sample level and the main menu through scripted input and checks the overlay screens
 * GameControl shows during play: the pause screen, the lose screen, the escape quit dialog, the
 * sound and music toggles, and the tutorial tip. Each test begins with Start, which loads a scene
 * and can be given key and value pairs, then feeds commands to Do and inspects GameControl's
 * static state, found objects and PlayerPrefs.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Game;

// the screens GameControl shows over play (Screens, tutScreen), through the sample level
public class ScreenTests
{
	/// <summary>
	/// Animation enumerates its states only as a non-generic IEnumerable, so Cast is needed before
	/// First; the speed of that first state is read, 0 while paused and 1 when running.
	/// </summary>
	private static float Speed(string name) { return Find<Animation>(name).Cast<AnimationState>().First().speed; }

	[Fact]
	public void PauseHoldsSoundsAnimationsBodiesAndParticlesAndPlayResumesThem()
	{
		Start("level10");
		// Pause comes only after the stick input, and the checks that follow are made while
		// paused.
		Do("stick 0 40 1", "stick 40 0 1", "click Pause");
		Assert.True(GameControl.isPaused);
		Assert.False(GameControl.deejay["Pop"].isPlaying);
		Assert.False(GameControl.effect["Trigger"].GetComponent<ParticleSystem>().isPlaying);
		Assert.Equal(0f, Speed("Heart"));
		Assert.True(GameObject.Find("d_Brick").rigidbody.isKinematic);
		// The half-second wait gives resuming time to finish before the sound, particles,
		// animation speed and brick body are checked as running again.
		Do("click playbtn", "wait 0.5");
		Assert.False(GameControl.isPaused);
		Assert.Null(GameObject.Find("pauseScreen(Clone)"));
		Assert.True(GameControl.deejay["Pop"].isPlaying);
		Assert.True(GameControl.effect["Trigger"].GetComponent<ParticleSystem>().isPlaying);
		Assert.Equal(1f, Speed("Heart"));
		Assert.False(GameObject.Find("d_Brick").rigidbody.isKinematic);
	}

	[Fact]
	public void TheLoseScreenReplaysTheLevelOrGoesHomeWithTheCountdownStarted()
	{
		Start("level10", "max_level", 10, "coins", 1);
		// The same input ends the run twice, once for each lose-screen button, so replay and home
		// are each checked from a fresh loss.
		Do("stick 0 40 2", "stick 40 0 1", "wait 3", "click replaybtn", "wait 3");
		Assert.Equal("level10", Application.loadedLevelName);
		Assert.True(GameControl.player.active);
		Do("stick 0 40 2", "stick 40 0 1", "wait 3", "click homebtn", "wait 4");
		Assert.Equal("main", Application.loadedLevelName);
		Assert.Equal("mrk6", GameControl.camScript.target.name);
		// Only the start of the ticker must match the formatted main_ticker line plus its newline;
		// text after it is not checked.
		Assert.StartsWith(Butler.FormatString(LocaleSet.dir["main_ticker"] + "\n", 20), Text("txt_ticker"));
	}

	[Fact]
	public void EscapeOpensTheQuitDialogOnceWherePlayGoesBackAndQuitQuits()
	{
		Start("level10");
		// Escape is pressed twice, yet exactly one Screens object must exist, so a second press
		// does not stack another dialog.
		Do("key escape", "wait 0.2", "key escape", "wait 0.2");
		Assert.Single(Object.FindObjectsOfType(typeof(Screens)));
		Assert.True(GameControl.isPaused);
		Do("click playbtn", "wait 0.5");
		Assert.Empty(Object.FindObjectsOfType(typeof(Screens)));
		Assert.False(GameControl.isPaused);
		Do("key escape", "wait 0.2", "click quitbtn", "wait 0.5");
		Assert.True(Runner.quit);
		// Quitting must set Runner.quit and also write "Quit" to the captured output.
		Assert.Contains("Quit", output.ToString());
	}

	[Fact]
	public void SoundAndMusicTogglesAreSaved()
	{
		// Music and sound both start at 1, so one click on each must save 0.
		Start("level10", "max_level", 10, "coins", 3, "music", 1, "sound", 1);
		Do("click Pause", "click soundbtn", "wait 0.5", "click musicbtn", "wait 0.5");
		Assert.Equal(0, PlayerPrefs.GetInt("sound"));
		Assert.Equal(0f, GameControl.deejay["Pop"].volume);
		Assert.Equal(0, PlayerPrefs.GetInt("music"));
		Assert.False(GameControl.track1.isPlaying);
		Do("click soundbtn", "wait 0.5");
		Assert.Equal(1, PlayerPrefs.GetInt("sound"));
		// Restarting on the main menu checks the same music setting through the settings panel
		// instead of the pause screen.
		Start("main", "max_level", 10, "coins", 3, "music", 1, "sound", 1);
		Do("click ui_settings", "wait 2", "click ui_music", "wait 0.5");
		Assert.Equal(0, PlayerPrefs.GetInt("music"));
		// A found GameObject converts to true, a missing one to false, so ui_stop is shown only
		// while music is off.
		Assert.True(GameObject.Find("ui_stop"));
		Do("click ui_music", "wait 0.5");
		Assert.Equal(1, PlayerPrefs.GetInt("music"));
		Assert.True(GameControl.track1.isPlaying);
		Assert.False(GameObject.Find("ui_stop"));
	}

	[Fact]
	public void WalkingIntoATutorialShowsItsLocalizedTipUntilAccepted()
	{
		// With locale DE, the tip is compared against the entry LocaleSet.dir holds for that
		// locale.
		Start("level10", "max_level", 10, "coins", 3, "locale", "DE");
		Do("stick 0 40 4", "stick 40 0 1", "wait 0.2");
		Assert.True(GameControl.isPaused);
		Assert.Equal(Butler.FormatString(LocaleSet.dir["tut_stickmove"], 20), Find<GUIText>("txt").text);
		Do("click acceptbtn", "wait 0.5");
		Assert.False(GameControl.isPaused);
		Assert.Null(GameObject.Find("tutorialScreen(Clone)"));
		// d_Tutorial is gone once the tip is accepted.
		Assert.Null(GameObject.Find("d_Tutorial"));
	}
}
