/*
 * On pickup, spawns BallPrefab where the power-up sits and launches it; the prefab needs a Ball.
 */
using UnityEngine;

public class ExtraBall : PowerUpBase
{
	public GameObject BallPrefab;
	
	protected override void OnPickup ()
	{
		base.OnPickup();
		
		GameObject ball = Instantiate( BallPrefab, transform.position, Quaternion.identity ) as GameObject;
		ball.GetComponent<Ball>().Launch();
	}
}
