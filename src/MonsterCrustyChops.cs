/*
 * Makes the monster vulnerable from one side only, playing a hit effect for each contact point up
 * to the first that lands a hit.
 */
using UnityEngine;

public class MonsterCrustyChops : Monster.RoomMonsterBehaviour
{	
	public override void OnHit(Monster monster, MonsterBlock behaviour, Collision collision, int defeatPoints)
	{
		foreach( ContactPoint contact in collision.contacts )
		{
			GameObject.Instantiate( Resources.Load("Effects/Hit_Normal"), behaviour.transform.position, Quaternion.Euler(270,180,0) );
			// Only contacts whose normal points toward negative z and that lie beyond the block's
			// centre in z reach the base behaviour.
			if( contact.normal.z < 0 )
			{
				if( contact.point.z > behaviour.transform.position.z )
				{
					base.OnHit(monster, behaviour, collision, defeatPoints);
					break;
				}
			}
		}
	}
	
}
