/*
 * Plays level10, and level1 for the sheep, with stick and wait commands, and checks the player's
 * position, the HUD texts, GameScreen's heart and star counts, camera targets and objects in the
 * scene. Each fact, and each part within one, starts again with Start, so no state from an earlier
 * route carries over; a stick command's DX and DY are pixels from the stick's rest point and its
 * last number is seconds held.
 */
using UnityEngine;
using Xunit;
using static Game;

// the sample level: the doggie walked with the touch stick into each object (README: the sample level's layout)
public class LevelTests
{
	[Fact]
	public void StickMovesAndJumpsTheDoggieAndTheCameraZoomsInWhileItIsHeld()
	{
		Start("level10");
		Do("stick 0 40 1");
		Assert.InRange(Player.x, -6.5f, -5.0f);
		Assert.True(Find<GUIText>("HeartCount").enabled);
		Assert.True(Camera.main.fieldOfView > 50);
		// After 1.5 seconds with no input the heart count is hidden again.
		Do("wait 1.5");
		Assert.False(Find<GUIText>("HeartCount").enabled);
		// A 0.3-second press of the jump button with the stick at rest; the player is above 2
		// right after and back at 1, to one decimal place, a second later.
		Do("stick 0 0 0.3 jump");
		Assert.True(Player.y > 2f);
		Do("wait 1");
		Assert.Equal(1f, Player.y, 1);
	}

	[Fact]
	public void HeartsAndStarsArePickedUpAndCounted()
	{
		Start("level10");
		Do("stick 0 40 1", "stick 40 0 1");
		Assert.Equal("4", Find<GUIText>("HeartCount").text);
		Start("level10");
		Do("stick 0 40 1", "stick -40 0 1");
		Assert.Equal("1:1", Find<GUIText>("StarCount").text);
	}

	[Fact]
	public void SheepCarriedToTheGoalWinTheLevel()
	{
		Start("level1");
		Do("stick 40 0 1", "stick -40 0 1");
		Assert.Equal("1:2", Find<GUIText>("SheepCount").text);
		Do("stick -40 0 1");
		Assert.True(CharacterMotor.gotSheep);
		Do("stick 40 0 1", "wait 4");
		Assert.Equal("level2", Application.loadedLevelName);
		Assert.Equal(2, PlayerPrefs.GetInt("max_level"));
		Assert.Equal("AB", PlayerPrefs.GetString("level1"));
	}

	/// <summary>
	/// Five routes into different hazards; each must end with heart_down at 2.
	/// </summary>
	[Theory]
	[InlineData("stick 0 40 2", "stick 40 0 1", "wait 1")]
	[InlineData("stick 0 40 2", "stick -40 0 1", "wait 1")]
	[InlineData("stick 0 40 3", "stick 40 0 1", "wait 1")]
	[InlineData("stick 0 40 3", "stick -40 0 1", "wait 2")]
	[InlineData("stick 0 -40 2", "stick -40 0 1", "wait 2")]
	public void HazardsCostAHeart(string up, string side, string wait)
	{
		Start("level10");
		Do(up, side, wait);
		Assert.Equal(2, GameScreen.heart_down);
	}

	[Fact]
	public void AChickenLeftAndEnteredAgainTakesItsFullAimBeforeItFires()
	{
		Start("level10");
		// Leaving the chicken's reach and coming back restarts its aim: a second later heart_down
		// is still 3, after another second it is 2.
		Do("stick 0 40 3", "stick -40 0 1", "stick 40 0 0.4", "stick -40 0 0.4", "wait 1");
		Assert.Equal(3, GameScreen.heart_down);
		Do("wait 1");
		Assert.Equal(2, GameScreen.heart_down);
	}

	[Fact]
	public void TheLastHeartLostEndsInTheLoseScreen()
	{
		// Same route as the first hazard case, with coins at 1; here it ends with the player
		// inactive, a looseScreen clone in the scene and the game paused.
		Start("level10", "max_level", 10, "coins", 1);
		Do("stick 0 40 2", "stick 40 0 1", "wait 3");
		Assert.False(GameControl.player.active);
		Assert.NotNull(GameObject.Find("looseScreen(Clone)"));
		Assert.True(GameControl.isPaused);
	}

	[Fact]
	public void FallingOrDrowningCostsAHeartAndRespawnsNearTheLastSafeGroundWithTheLevelReset()
	{
		Start("level10");
		Do("stick 40 0 2", "wait 3");
		Assert.Equal(2, GameScreen.heart_down);
		Assert.Null(doggie.sheep);
		// The sheep is back at z 6 to one decimal place and the player between z 6 and 8.
		Assert.Equal(6f, GameObject.FindGameObjectsWithTag("Sheep")[0].transform.position.z, 1);
		Assert.InRange(Player.z, 6f, 8f);
		Assert.True(GameControl.playerMotor.canControl);
		Start("level10");
		Do("stick 0 40 1", "stick -40 0 2", "wait 3");
		Assert.Equal(2, GameScreen.heart_down);
		Assert.Equal(0, GameScreen.star_down);
		// The star taken on the way is active again and the star count back to 0.
		Assert.True(GameObject.Find("d_Star").active);
		Assert.InRange(Player.z, -8f, -6f);
	}

	[Fact]
	public void ABrickThatFallsInWaterFloats()
	{
		Start("level10");
		Do("wait 3");
		// Precision 0, so the brick's height only has to round to the water plane plus 0.5.
		Assert.Equal(GameControl.waterPlane + 0.5f, GameObject.Find("d_Brick").transform.position.y, 0);
		Assert.True(GameObject.Find("d_Brick").GetComponent<SphereCollider>().enabled);
	}

	[Fact]
	public void SpringsMagnetsBushesAndTreesActOnTheDoggie()
	{
		Start("level10");
		Do("stick 0 -40 1", "stick 40 0 1", "wait 0.5");
		Assert.True(Player.y > 3f);
		Start("level10");
		Do("stick 0 40 4", "stick -40 0 1", "wait 2");
		Assert.True((Player - GameObject.Find("d_Magnet").transform.position).magnitude < 0.6f);
		Start("level10");
		Do("stick 0 -40 1", "stick -40 0 1");
		Assert.False(GameControl.playerMotor.jumping.enabled);
		Do("wait 0.5");
		Assert.True(GameControl.playerMotor.jumping.enabled);
		Start("level10");
		Do("stick 0 -40 2", "stick 40 0 1 jump", "wait 0.2");
		Assert.True(Find<Animation>("d_Tree").isPlaying);
		Assert.True(GameControl.deejay["Rustle"].isPlaying);
	}

	[Fact]
	public void SwitchesAndTriggersPanToTheirTargetAndEnableIt()
	{
		Start("level10");
		Do("stick 0 -40 2", "stick -40 0 1", "wait 0.8");
		Assert.Equal("cannon", GameControl.camScript.target.name);
		Assert.False(GameControl.playerMotor.canControl);
		Do("wait 1.5");
		Assert.Equal("Player", GameControl.camScript.target.name);
		Assert.Equal(2, GameScreen.heart_down);
		Start("level10");
		Transform platform = GameObject.Find("platform").transform;
		Quaternion turn = platform.rotation;
		Do("stick 0 -40 3", "stick 40 0 1", "wait 3");
		Assert.True(platform.position.z > 13f);
		Assert.True(platform.rotation != turn);
		// After the pan the trigger is no longer found by name.
		Assert.False(GameObject.Find("d_Trigger"));
		Start("level10");
		Do("stick 0 -40 3", "stick -40 0 1", "wait 2");
		Assert.Equal(GameObject.Find("spawnPoint").transform.position.x, Player.x, 0);
		Assert.Equal(GameObject.Find("spawnPoint").transform.position.z, Player.z, 0);
	}
}
