/*
 * Behaviour that spawns the normal hit effect at the block's position, then runs the default hit
 * handling.
 */
using UnityEngine;

public class MonsterBigBlurg : Monster.RoomMonsterBehaviour
{
    public MonsterBigBlurg()
    {
    }

    public override void OnHit(Monster monster, MonsterBlock behaviour, Collision c, int defeatPoints)
    {
        GameObject.Instantiate(Resources.Load("Effects/Hit_Normal"), behaviour.transform.position, Quaternion.Euler(270, 180, 0));

        base.OnHit(monster, behaviour, c, defeatPoints);
    }
}
