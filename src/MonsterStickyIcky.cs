/*
 * Holds balls on the monster: each hit sticks the ball and records it. Two seconds later OnInvoke
 * launches every recorded ball still held, then applies the base hit.
 */
using System.Collections.Generic;
using UnityEngine;

public class MonsterStickyIcky : Monster.RoomMonsterBehaviour
{
	List<Ball> stuckBalls = new List<Ball>();
	public override void OnHit(Monster monster, MonsterBlock behaviour, Collision collision, int defeatPoints)
	{
		// A collider without a Ball fails here and is ignored; the effect and timer still run.
		try{
			Ball ball = collision.transform.GetComponent<Ball>();
			ball.Stick(true);
			stuckBalls.Add( ball );
		}
		catch{
			
		}
		GameObject.Instantiate( Resources.Load("Effects/Hit_StickyIcky"), behaviour.transform.position, Quaternion.Euler(270,180,0) );
		behaviour.Invoke("OnInvoke", 2f);
	}
	
	public override void OnInvoke(Monster monster, MonsterBlock behaviour, Collision collision, int defeatPoints)
	{
		foreach( Ball stuckBall in stuckBalls )
		{
			if(stuckBall==null){
				continue;
			}
			if(stuckBall.rigidbody.isKinematic && !stuckBall.HasBeenLaunched)
			{
				stuckBall.Launch();
				stuckBall.IsStuckToMonster = false;
			}
		}
		base.OnHit(monster, behaviour, collision, defeatPoints);
		
		// Cancels every other pending Invoke on the block, so hits during the hold trigger this
		// only once.
		behaviour.CancelInvoke();
	}
}
