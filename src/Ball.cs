/*
 * A ball in play. It starts at rest: kinematic, still and not launched. Launch sends it up the
 * field (+z) with a small random sideways slant, or along a given direction, at speed; Stick holds
 * it still and kinematic until it is launched again, and Stick(true) marks it as held by a monster.
 * NumBlocksHit counts the blocks hit since the ball last touched the paddle. A ball that leaves the
 * screen destroys itself, and GameManager takes a life once no Ball is left.
 */
using UnityEngine;

public class Ball : MonoBehaviour {

	/// <summary>
	/// Length of the velocity a launch gives, in world units per second.
	/// </summary>
	public float speed = 25.0f;

	private int numBlocksHit = 0;
	private bool hasBeenLaunched = false;
	private bool isStuckToMonster = false;

	public int NumBlocksHit
	{
		get
		{
			return numBlocksHit;
		}
		set
		{
			numBlocksHit = value;
		}
	}

	public bool HasBeenLaunched
	{
		get
		{
			return hasBeenLaunched;
		}
	}

	public bool IsStuckToMonster
	{
		get
		{
			return isStuckToMonster;
		}
		set
		{
			isStuckToMonster = value;
		}
	}

	void Awake()
	{
		// Runs inside Instantiate, so a caller that launches the new ball right away still does.
		// A body already set moving, as by a Pellet's own Awake on the same object, is left so.
		if (rigidbody != null && rigidbody.velocity == Vector3.zero)
			Stick();
	}

	/// <summary>
	/// Launches the ball off the paddle, up the field, slanted by up to half a unit sideways.
	/// </summary>
	public void Launch()
	{
		Launch(new Vector3(Random.Range(-0.5f, 0.5f), 0f, 1f));
	}

	/// <summary>
	/// Sets the velocity to the direction normalized times speed; a zero direction sends the ball
	/// up the field.
	/// </summary>
	public void Launch(Vector3 direction)
	{
		if (direction == Vector3.zero)
			direction = Vector3.forward;
		rigidbody.isKinematic = false;
		rigidbody.velocity = direction.normalized * speed;
		hasBeenLaunched = true;
	}

	public void Stick()
	{
		Stick(false);
	}

	/// <summary>
	/// Stops the ball and makes it kinematic until the next launch. IsStuckToMonster takes the
	/// value of toMonster.
	/// </summary>
	public void Stick(bool toMonster)
	{
		rigidbody.velocity = Vector3.zero;
		rigidbody.isKinematic = true;
		hasBeenLaunched = false;
		isStuckToMonster = toMonster;
	}

	void OnBecameInvisible()
	{
		Destroy(gameObject);
	}
}
