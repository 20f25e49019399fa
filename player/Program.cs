// The host: does the Unity player's part. It starts the game at scene 0 and reads commands from
// standard input, one a line, until quit, the end of input or Application.Quit.
using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Runs the game without the Unity player. Main reads the data folder, builds the scenes, starts
/// scene 0 and passes each input line to Run. Run picks a command by its first word and argument
/// count, then drives EngineHost through simulated touches, key releases, collisions and frame
/// steps. A failing command prints an error and the loop goes on. Show prints the tree of active
/// objects.
/// </summary>
public static class Program
{
	public static int Main(string[] args)
	{
		string data = "save";
		// A trailing "--data" with no value is ignored, and the last pair given wins.
		for (int i = 0; i + 1 < args.Length; i++)
			if (args[i] == "--data")
				data = args[i + 1];
		Scenes.Setup(data);
		EngineHost.Start(0);
		string line;
		// QuitRequested is checked before reading, so a quit from the game stops without consuming
		// another line.
		while (!EngineHost.QuitRequested && (line = Console.ReadLine()) != null)
		{
			line = line.Trim();
			if (line.Length == 0 || line.StartsWith("#"))
				continue;
			if (line == "quit")
				break;
			try
			{
				Run(line);
			}
			catch (Exception exception)
			{
				Console.WriteLine("error: " + line + ": " + exception.Message);
			}
		}
		return 0;
	}

	/// <summary>
	/// Invariant culture, so "0.5" parses the same under any locale.
	/// </summary>
	static float Number(string text) { return float.Parse(text, CultureInfo.InvariantCulture); }

	public static void Run(string line)
	{
		string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		// "tap Ball" gives "tap/1". A known word with the wrong argument count falls to default as
		// an unknown command. The line is trimmed and non-empty, so words[0] always exists.
		switch (words[0] + "/" + (words.Length - 1))
		{
			case "wait/1":
				EngineHost.Run(Number(words[1]));
				break;
			case "tap/1":
				Tap(ScreenPoint(Find(words[1])));
				break;
			case "tapat/2":
				Tap(new Vector2(Number(words[1]), Number(words[2])));
				break;
			case "drag/3":
				// The drag target is a world x, z at height 0, projected to screen pixels.
				Vector2 to = Camera.main.WorldToScreenPoint(new Vector3(Number(words[2]), 0, Number(words[3])));
				Touch(ScreenPoint(Find(words[1])), TouchPhase.Began);
				Touch(to, TouchPhase.Moved);
				Touch(to, TouchPhase.Moved);
				Touch(to, TouchPhase.Ended);
				break;
			case "key/1":
				// The key name is matched case-insensitively. Only the release is sent, then one
				// frame runs.
				EngineHost.KeyUp((KeyCode)Enum.Parse(typeof(KeyCode), words[1], true));
				EngineHost.Step();
				break;
			case "hit/2":
				EngineHost.Collide(Find(words[1]), Find(words[2]));
				EngineHost.Step();
				break;
			case "move/3":
				Transform transform = Find(words[1]).transform;
				// Only x and z change; the object keeps its height.
				transform.position = new Vector3(Number(words[2]), transform.position.y, Number(words[3]));
				break;
			case "add/2":
				Find(words[1]).AddComponent(words[2]);
				break;
			case "pause/0":
				// Pauses and resumes within one command.
				EngineHost.Pause(true);
				EngineHost.Pause(false);
				break;
			case "alert/1":
				if (!Muneris.CloseAlert(words[1]))
					Console.WriteLine("no alert open");
				break;
			case "credits/1":
				Muneris.Inbox.Add(new Muneris.Message(Muneris.MessageType.CREDITS, long.Parse(words[1])));
				break;
			case "show/0":
				foreach (GameObject gameObject in Object.FindObjectsOfType(typeof(GameObject)))
					if (gameObject.transform.parent == null)
						Show(gameObject, 0);
				break;
			case "show/1":
				Show(Find(words[1]), 0);
				break;
			case "prefs/0":
				// Prints an empty line when no prefs file exists yet.
				string prefs = Path.Combine(EngineHost.DataFolder, "PlayerPrefs.txt");
				Console.WriteLine(File.Exists(prefs) ? File.ReadAllText(prefs).TrimEnd() : "");
				break;
			default:
				Console.WriteLine("unknown command: " + line);
				break;
		}
	}

	static GameObject Find(string path)
	{
		// GameObject.Find only returns active objects, hence the error wording.
		GameObject gameObject = GameObject.Find(path);
		if (gameObject == null)
			throw new ArgumentException("no active object " + path);
		return gameObject;
	}
	// Where an object is on the screen: a GUI element's rect centre, else its projection.
	static Vector2 ScreenPoint(GameObject gameObject)
	{
		if (gameObject.guiTexture != null)
			return gameObject.guiTexture.GetScreenRect().center;
		return Camera.main.WorldToScreenPoint(gameObject.transform.position);
	}
	static void Touch(Vector2 at, TouchPhase phase)
	{
		// Each touch runs one frame, so a tap spans two frames and a drag four.
		EngineHost.Touch(at, phase);
		EngineHost.Step();
	}
	static void Tap(Vector2 at)
	{
		Touch(at, TouchPhase.Began);
		Touch(at, TouchPhase.Ended);
	}

	static void Show(GameObject gameObject, int depth)
	{
		// An inactive object is skipped together with all its children.
		if (!gameObject.active)
			return;
		Vector3 position = gameObject.transform.position;
		string line = new string(' ', depth * 2) + gameObject.name + " " + position;
		if (gameObject.GetComponent<TextMesh>() != null)
			line += " text=\"" + gameObject.GetComponent<TextMesh>().text.Replace("\n", "\\n") + "\"";
		if (gameObject.guiText != null)
			line += " text=\"" + gameObject.guiText.text + "\"";
		if (gameObject.transform.localScale != Vector3.one)
			line += " scale=" + gameObject.transform.localScale;
		if (gameObject.renderer != null)
			line += (gameObject.renderer.enabled ? "" : " hidden") + " colour=" + gameObject.renderer.material.color + (gameObject.renderer.material.mainTexture ? " texture=" + gameObject.renderer.material.mainTexture.name : "");
		if (gameObject.guiTexture != null)
			line += (gameObject.guiTexture.enabled ? "" : " hidden") + " colour=" + gameObject.guiTexture.color + (gameObject.guiTexture.texture ? " texture=" + gameObject.guiTexture.texture.name : "");
		Console.WriteLine(line);
		foreach (Transform child in gameObject.transform)
			Show(child.gameObject, depth + 1);
	}
}
