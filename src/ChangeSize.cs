/*
 * On pickup, grows the first Paddle found by SizeIncrease; repeated pickups stack.
 */
using UnityEngine;

public class ChangeSize : PowerUpBase {
	
	public Vector3 SizeIncrease = Vector3.zero;
	
	protected override void OnPickup ()
	{
		base.OnPickup();
		
		Paddle paddle = FindObjectOfType( typeof( Paddle ) ) as Paddle;
		paddle.transform.localScale += SizeIncrease;
	}
}
