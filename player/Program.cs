// The host: does the Unity player's part. It starts the game at scene 0 and reads commands from
// standard input, one a line, until quit, the end of input or Application.Quit.
using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Program
{
	public static int Main(string[] args)
	{
		string data = "save";
		for (int i = 0; i + 1 < args.Length; i++) if (args[i] == "--data") data = args[i + 1];
		Scenes.Setup(data);
		EngineHost.Start(0);
		string line;
		while (!EngineHost.QuitRequested && (line = Console.ReadLine()) != null)
		{
			line = line.Trim();
			if (line.Length == 0 || line.StartsWith("#")) continue;
			if (line == "quit") break;
			try { Run(line); }
			catch (Exception e) { Console.WriteLine("error: " + line + ": " + e.Message); }
		}
		return 0;
	}

	static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	public static void Run(string line)
	{
		string[] w = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		switch (w[0] + "/" + (w.Length - 1))
		{
			case "wait/1": EngineHost.Run(F(w[1])); break;
			case "tap/1": Tap(ScreenPoint(Find(w[1]))); break;
			case "tapat/2": Tap(new Vector2(F(w[1]), F(w[2]))); break;
			case "drag/3":
				Vector2 to = Camera.main.WorldToScreenPoint(new Vector3(F(w[2]), 0, F(w[3])));
				Touch(ScreenPoint(Find(w[1])), TouchPhase.Began);
				Touch(to, TouchPhase.Moved);
				Touch(to, TouchPhase.Moved);
				Touch(to, TouchPhase.Ended);
				break;
			case "key/1": EngineHost.KeyUp((KeyCode)Enum.Parse(typeof(KeyCode), w[1], true)); EngineHost.Step(); break;
			case "hit/2": EngineHost.Collide(Find(w[1]), Find(w[2])); break;
			case "move/3":
				Transform t = Find(w[1]).transform;
				t.position = new Vector3(F(w[2]), t.position.y, F(w[3]));
				break;
			case "add/2": Find(w[1]).AddComponent(w[2]); break;
			case "pause/0": EngineHost.Pause(true); EngineHost.Pause(false); break;
			case "alert/1": if (!Muneris.CloseAlert(w[1])) Console.WriteLine("no alert open"); break;
			case "credits/1": Muneris.Inbox.Add(new Muneris.Message(Muneris.MessageType.CREDITS, long.Parse(w[1]))); break;
			case "show/0": foreach (GameObject go in Object.FindObjectsOfType(typeof(GameObject))) if (go.transform.parent == null) Show(go, 0); break;
			case "show/1": Show(Find(w[1]), 0); break;
			case "prefs/0":
				string prefs = Path.Combine(EngineHost.DataFolder, "PlayerPrefs.txt");
				Console.WriteLine(File.Exists(prefs) ? File.ReadAllText(prefs).TrimEnd() : "");
				break;
			default: Console.WriteLine("unknown command: " + line); break;
		}
	}

	static GameObject Find(string path)
	{
		GameObject go = GameObject.Find(path);
		if (go == null) throw new ArgumentException("no active object " + path);
		return go;
	}
	// Where an object is on the screen: a GUI element's rect centre, else its projection.
	static Vector2 ScreenPoint(GameObject go)
	{
		if (go.guiTexture != null) return go.guiTexture.GetScreenRect().center;
		return Camera.main.WorldToScreenPoint(go.transform.position);
	}
	static void Touch(Vector2 at, TouchPhase phase) { EngineHost.Touch(at, phase); EngineHost.Step(); }
	static void Tap(Vector2 at) { Touch(at, TouchPhase.Began); Touch(at, TouchPhase.Ended); }

	static void Show(GameObject go, int depth)
	{
		if (!go.active) return;
		Vector3 p = go.transform.position;
		string s = new string(' ', depth * 2) + go.name + " " + p;
		if (go.GetComponent<TextMesh>() != null) s += " text=\"" + go.GetComponent<TextMesh>().text.Replace("\n", "\\n") + "\"";
		if (go.guiText != null) s += " text=\"" + go.guiText.text + "\"";
		if (go.transform.localScale != Vector3.one) s += " scale=" + go.transform.localScale;
		if (go.renderer != null) s += (go.renderer.enabled ? "" : " hidden") + " colour=" + go.renderer.material.color + (go.renderer.material.mainTexture ? " texture=" + go.renderer.material.mainTexture.name : "");
		if (go.guiTexture != null) s += (go.guiTexture.enabled ? "" : " hidden") + " colour=" + go.guiTexture.color + (go.guiTexture.texture ? " texture=" + go.guiTexture.texture.name : "");
		Console.WriteLine(s);
		foreach (Transform child in go.transform) Show(child.gameObject, depth + 1);
	}
}
