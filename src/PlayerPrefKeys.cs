/*
 * Collects the string keys shared for saved player preferences.
 */
using UnityEngine;

public class PlayerPrefKeys {
	public const string CAPS = "caps";
	public const string CANDIES = "candies";
}
