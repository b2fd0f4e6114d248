// The start: does Unity's part through the engine stand-in. It builds the first scene (default "sponsor"), then
// reads typed commands, one a line, and runs the game's frames for each; the end of the input or Quit ends it.
using System;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Program
{
	/// <summary>
	/// Runner.quit is checked before each read, so a command that sets it ends the loop without
	/// waiting for another line.
	/// </summary>
	public static void Main(string[] args)
	{
		Scenes.Install();
		Application.LoadLevel(args.Length > 0 ? args[0] : "sponsor");
		Runner.Frame();
		Console.WriteLine("scene " + Application.loadedLevelName + " (click NAME, stick DX DY SECONDS [jump], key escape, type TEXT, wait SECONDS, show)");
		string line;
		while (!Runner.quit && (line = Console.ReadLine()) != null) Host.Command(line);
	}
}

public static class Host
{
	/// <summary>
	/// Splits the trimmed line on spaces and drops empty pieces, so runs of spaces count as one and
	/// a blank line gives verb "" and prints nothing; a wrong word count or an unparsable number
	/// falls to the usage line.
	/// </summary>
	public static void Command(string line)
	{
		// Kept so the last line prints a scene name only when this command changed it.
		string scene = Application.loadedLevelName;
		string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		string verb = w.Length > 0 ? w[0] : "";
		if (verb == "click" && w.Length == 2)
		{
			// A tap is two frames at one point, Began then Ended.
			Vector3? p = Point(w[1]);
			if (p == null) Console.WriteLine("no " + w[1] + " on screen");
			else Touches(new[] { new Touch(0, p.Value, TouchPhase.Began) }, new[] { new Touch(0, p.Value, TouchPhase.Ended) });
		}
		else if (verb == "stick" && (w.Length == 4 || w.Length == 5 && w[4] == "jump")
			&& float.TryParse(w[1], out float dx) && float.TryParse(w[2], out float dy) && float.TryParse(w[3], out float duration))
		{
			// The stick's rest point and the jump button sit at 30% of the screen height, at one
			// and at three quarters of the width; the held finger stays DX, DY pixels from the
			// rest point.
			Vector2 stick = new Vector2(Screen.width * 0.25f, Screen.height * 0.3f), jump = new Vector2(Screen.width * 0.75f, Screen.height * 0.3f);
			Vector2 held = stick + new Vector2(dx, dy);
			// One Moved frame per deltaTime of the duration, plus a Began and an Ended frame: 1
			// second at a deltaTime of 0.02 gives 50 Moved frames, 52 steps in all, and 0 seconds
			// gives only Began then Ended.
			int frames = (int)Math.Round(duration / Time.deltaTime);
			Touch[][] steps = new Touch[frames + 2][];
			for (int i = 0; i < steps.Length; i++)
			{
				TouchPhase phase = i == 0 ? TouchPhase.Began : i == steps.Length - 1 ? TouchPhase.Ended : TouchPhase.Moved;
				// Take(w.Length - 3) keeps only finger 0 for four words and adds finger 1 on the
				// jump button for five; that finger goes Began, Stationary through the middle
				// frames, then Ended with the stick.
				steps[i] = new[] { new Touch(0, i == 0 ? stick : held, phase), new Touch(1, jump, phase == TouchPhase.Moved ? TouchPhase.Stationary : phase) }.Take(w.Length - 3).ToArray();
			}
			Touches(steps);
		}
		else if (verb == "key" && w.Length == 2 && w[1] == "escape")
		{
			// Escape is down for exactly one frame, then released.
			Input.SetKey(KeyCode.Escape, true);
			Runner.Frame();
			Input.SetKey(KeyCode.Escape, false);
		}
		else if (verb == "type" && w.Length >= 2)
		{
			// Substring(5) drops "type " from the trimmed line and keeps the rest, inner spaces
			// included; the frame runs whether or not a keyboard was open.
			if (!TouchScreenKeyboard.Type(line.Trim().Substring(5))) Console.WriteLine("no keyboard is open");
			Runner.Frame();
		}
		else if (verb == "wait" && w.Length == 2 && float.TryParse(w[1], out float seconds)) Runner.Run(seconds);
		else if (verb == "show") Show();
		else if (verb != "") Console.WriteLine("? click NAME, stick DX DY SECONDS [jump], key escape, type TEXT, wait SECONDS, show");
		if (Application.loadedLevelName != scene) Console.WriteLine("scene " + Application.loadedLevelName);
	}

	// one frame for each set of touches, then none
	private static void Touches(params Touch[][] frames)
	{
		foreach (Touch[] f in frames)
		{
			Input.SetTouches(f);
			Runner.Frame();
		}
		Input.SetTouches();
	}

	// where a tap lands on the named object: its GUITexture's rectangle, or where the camera shows its collider
	private static Vector3? Point(string name)
	{
		// The first named object with an enabled GUITexture answers with its rectangle's centre at
		// z 0; otherwise its enabled collider's centre, projected by the main camera, counts only
		// if in front of the camera (z > 0) and inside the screen, and failing objects are
		// skipped.
		foreach (Transform t in Object.FindObjectsOfType(typeof(Transform)).Cast<Transform>().Where(t => t.name == name))
		{
			if (t.guiTexture && t.guiTexture.enabled)
			{
				Rect r = t.guiTexture.screenRect;
				return new Vector3(r.x + r.width / 2, r.y + r.height / 2, 0);
			}
			Camera cam = Camera.main;
			if (!t.collider || !t.collider.enabled || !cam) continue;
			Vector3 p = cam.WorldToScreenPoint(t.collider.bounds.center);
			if (p.z > 0 && p.x >= 0 && p.x < Screen.width && p.y >= 0 && p.y < Screen.height) return p;
		}
		return null;
	}

	private static void Show()
	{
		Console.WriteLine("scene " + Application.loadedLevelName + (GameControl.isPaused ? " (paused)" : ""));
		Camera cam = Camera.main;
		// With no main camera follow stays null and the camera line is left out.
		SmoothFollow follow = cam ? (SmoothFollow)cam.GetComponent(typeof(SmoothFollow)) : null;
		if (follow) Console.WriteLine("camera on " + follow.target.name);
		GameObject player = GameObject.FindGameObjectWithTag("Player");
		if (player) Console.WriteLine("player at " + player.transform.position);
		// TextMesh texts are listed without an enabled check; GUIText only when enabled.
		foreach (TextMesh t in Object.FindObjectsOfType(typeof(TextMesh)))
			Console.WriteLine(t.name + ": " + t.text.Replace("\n", " / "));
		foreach (GUIText t in Object.FindObjectsOfType(typeof(GUIText)).Cast<GUIText>().Where(t => t.enabled))
			Console.WriteLine(t.name + ": " + t.text.Replace("\n", " / "));
		Console.WriteLine("prefs " + string.Join(" ", PlayerPrefs.All.OrderBy(p => p.Key).Select(p => p.Key + "=" + p.Value)));
	}
}
