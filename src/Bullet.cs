/*
 * Declares Bullet as a kind of Ball that adds no members of its own.
 */
using UnityEngine;

public class Bullet : Ball {
	
}
