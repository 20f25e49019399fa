/*
 * Base of the power-ups that blocks and walls drop. It drifts down the field toward the paddle
 * (-z) at speed, is picked up when it touches the object tagged Paddle, and is removed once it
 * leaves the screen. Subclasses override OnPickup and call the base, which removes the power-up.
 */
using UnityEngine;

public class PowerUpBase : MonoBehaviour {

	/// <summary>
	/// Drift speed toward the paddle, in world units per second.
	/// </summary>
	public float speed = 10.0f;

	void Update()
	{
		transform.position += Vector3.back * speed * Time.deltaTime;
	}

	void OnTriggerEnter(Collider c)
	{
		if (c.gameObject.tag == "Paddle")
			OnPickup();
	}

	void OnBecameInvisible()
	{
		Destroy(gameObject);
	}

	/// <summary>
	/// Removes the power-up at the end of the frame, so an override may still use it after
	/// calling the base.
	/// </summary>
	protected virtual void OnPickup()
	{
		Destroy(gameObject);
	}
}
