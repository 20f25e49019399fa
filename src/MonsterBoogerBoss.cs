/*
 * Plays the usual hit effect at the block's position, then passes the hit unchanged to the base
 * monster behaviour.
 */
using UnityEngine;

public class MonsterBoogerBoss : Monster.RoomMonsterBehaviour
{
	public override void OnHit(Monster monster, MonsterBlock behaviour, Collision c, int defeatPoints)
	{
		//standard fire ball hit effect
		GameObject.Instantiate( Resources.Load("Effects/Hit_Normal"), behaviour.transform.position, Quaternion.Euler(270,180,0) );
		base.OnHit(monster, behaviour, c, defeatPoints);		
	}
}
