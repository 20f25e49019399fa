/*
 * Spring-based shake: Shake adds an impulse to the x and z velocity, and each frame a spring term
 * and a drag term pull the object back and settle it; y is never changed.
 */
using UnityEngine;

public class ScreenShaker : MonoBehaviour 
{
	public float Drag = 6.0f;
	public float Elasticity = 200.0f;
	
	private Vector3 position = Vector3.zero;
	private Vector3 velocity = Vector3.zero;
	
	private void Start()
	{
		// The spring rests at zero on x and z, not at this start value. With Elasticity 200, x at
		// 0.1 and no velocity, one frame of 1/30 s subtracts 20/30 from velocity.x.
		position = transform.position;
	}
	
	private void Update()
	{
		// The velocity imparted is proportional to how far away we are
		// from our original position ("stretching" a spring or rubber band).
		// The equation is V = V - (K1*X + K2*V) * dt (K1 = elasticity, K2 = drag)
		// Where X is the stretch spring amount
		velocity.x -= (position.x * Elasticity + velocity.x * Drag) * Time.deltaTime;
		velocity.z -= (position.z * Elasticity + velocity.z * Drag) * Time.deltaTime;
		
		// The velocity directly dictates how far away we get
		position.x += velocity.x * Time.deltaTime;
		position.z += velocity.z * Time.deltaTime;

		transform.position = position;
	}
	
	public void Shake( Vector3 power )
	{
		// Add the power from the force to our velocity,
		// therefore moving us away from our original position
		velocity.x += power.x;
		velocity.z += power.z;
	}
}
