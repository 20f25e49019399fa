// Test helper: a fresh game on its own data folder, driven through the host's scenes and commands,
// with everything it prints kept for the checks.
using System;
using System.IO;
using System.Text;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class Harness
{
	public readonly string Data = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
	public readonly StringBuilder Printed = new StringBuilder();

	// Starts at scene 0 with an empty data folder and waits until the title is shown.
	public Harness() : this(true) { }
	public Harness(bool toTitle) { Launch(toTitle); }

	void Launch(bool toTitle)
	{
		Scenes.Setup(Data);
		EngineHost.Output = line => Printed.AppendLine(line);
		EngineHost.Start(0);
		if (toTitle) Do("wait 4");
	}

	// Runs host commands, one a line.
	public Harness Do(params string[] commands)
	{
		foreach (string c in commands) Program.Run(c);
		return this;
	}

	// Restarts the game on the same data folder, as a new launch would.
	public Harness Relaunch()
	{
		Launch(true);
		return this;
	}

	// Title -> map -> a stage's level selection.
	public Harness ToLevels(string stage)
	{
		return Do("tap Handle/StartButton", "wait 0.1", "tap Map/" + stage, "wait 0.1");
	}

	// Marks the general tutorial and these monsters' introductions as seen.
	public static void SeeTutorials(params string[] monsters)
	{
		PlayerPrefs.SetInt("gen_tut", 1);
		foreach (string monster in monsters)
			PlayerPrefs.SetInt("tutorial_" + monster, 1);
	}
	public static readonly string[] AllMonsters = { "blurg", "gristlely", "jellyjug", "stickyicky", "crustychops", "bigblurg", "ghoulish", "boogerboss" };

	public string Output { get { return Printed.ToString(); } }
	public static GameObject Find(string path) { return GameObject.Find(path); }
	public static bool Shown(string path) { return GameObject.Find(path) != null; }
	public static string Text(string path)
	{
		GameObject go = GameObject.Find(path);
		return go.GetComponent<TextMesh>() != null ? go.GetComponent<TextMesh>().text : go.guiText.text;
	}
	public static AppManager App { get { return AppManager.GetInstance(); } }
	public static Database.SaveState State { get { return App.GetDatabase().GetCurrentSaveState(); } }
}
