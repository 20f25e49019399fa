// The host's scenes: TODO
using UnityEngine;

public static partial class Scenes
{
	static void ItemStore() { }
	static void Currency() { }
	static void Settings() { }
	static void PremiumStore() { }
}
