// The host's scenes: TODO
using UnityEngine;

public static partial class Scenes
{
	static void Play() { }
	static void Prefabs() { }
}
