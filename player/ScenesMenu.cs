// The host's scenes: TODO
using UnityEngine;

public static partial class Scenes
{
	static void Loading() { }
	static void Title() { }
	static void Map() { }
	static void LevelSelection() { }
}
