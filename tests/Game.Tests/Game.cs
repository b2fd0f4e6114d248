using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// plays the game from the start's scenes, as a player would, with typed commands
public static class Game
{
	public static StringWriter output;

	static Game()
	{
		// Each test process gets its own prefs store in the temp folder. It is set before
		// Scenes.Install, so no scene reads another run's prefs.
		Environment.SetEnvironmentVariable("UNITY_PLAYERPREFS", Path.Combine(Path.GetTempPath(), "doggieblues3d-tests-" + Environment.ProcessId));
		Scenes.Install();
	}

	// a fresh phone with these prefs (key, value pairs), on the named scene, play begun
	public static void Start(string scene, params object[] prefs)
	{
		PlayerPrefs.DeleteAll();
		// The prefs come as key, value pairs. An int value goes to SetInt and any other value is
		// cast to string, so an odd count or another type throws.
		for (int i = 0; i < prefs.Length; i += 2)
			if (prefs[i + 1] is int n) PlayerPrefs.SetInt((string)prefs[i], n);
			else PlayerPrefs.SetString((string)prefs[i], (string)prefs[i + 1]);
		// These statics outlive a scene, so each reset keeps one test's state out of the next.
		Runner.quit = false;
		Butler.goTick = false;
		Runner.errors.Clear();
		output = new StringWriter();
		// Console output is captured so tests can look for the OpenURL and Quit lines.
		Console.SetOut(output);
		Application.LoadLevel(scene);
		// The scene runs 1.5 s before any command, so its start-up has finished.
		Runner.Run(1.5f);
	}

	public static void Do(params string[] commands)
	{
		foreach (string command in commands) Host.Command(command);
		// Any error logged while the commands ran fails the test here.
		Assert.Empty(Runner.errors);
	}

	public static T Find<T>(string name) where T : Component { return (T)GameObject.Find(name).GetComponent(typeof(T)); }

	/// <summary>
	/// Single throws unless exactly one TextMesh has this name.
	/// </summary>
	public static string Text(string name) { return Object.FindObjectsOfType(typeof(TextMesh)).Cast<TextMesh>().Single(t => t.name == name).text; }

	public static Vector3 Player { get { return GameControl.playerTransform.position; } }
}
