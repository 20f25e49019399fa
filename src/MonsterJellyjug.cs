/*
 * Scores the hit at once, then adds a component that blinks the block and removes it after two
 * seconds, in place of the base handling.
 */
using UnityEngine;

public class MonsterJellyjug : Monster.RoomMonsterBehaviour
{
	
	public override void OnHit(Monster monster, MonsterBlock behaviour, Collision c, int defeatPoints)
	{
      
		GameObject.Instantiate( Resources.Load("Effects/Hit_JellyJug"), behaviour.transform.position, Quaternion.Euler(270,180,0) );
        this.ApplyDamagePoints( defeatPoints );

        behaviour.gameObject.AddComponent<BlinkAndDestroy>().DestroyAfterSomeSeconds(2f, behaviour, c);
    }
}
