/*
 * Plays the normal hit effect at the block, then hands the hit to the shared base behaviour.
 */
using UnityEngine;

public class MonsterBlurg : Monster.RoomMonsterBehaviour
{
	public override void OnHit(Monster monster, MonsterBlock behaviour, Collision c, int defeatPoints)
	{
		GameObject.Instantiate( Resources.Load("Effects/Hit_Normal"), behaviour.transform.position, Quaternion.Euler(270,180,0) );
		base.OnHit(monster, behaviour, c, defeatPoints);		
	}
}
