/*
 * Declares a pickup hook that takes the name of the item picked up.
 */
using UnityEngine;

public abstract class Powerup : MonoBehaviour
{
	public abstract void OnPickup(string classname);
}
