/*
 * A laser trigger that runs a struck Pickup monster's hit behaviour with its defeat points. Each
 * such monster counts as animating for the length of its Woggle clip.
 */
using UnityEngine;
using System.Collections;

public class Laser : MonoBehaviour
 {
 	private int animationsOnCue;
    private IEnumerator OnTriggerEnter(Collider c)
    {
		if (c.tag == "Pickup")
        {
            MonsterBlock monsterBlock = c.GetComponent(typeof(MonsterBlock)) as MonsterBlock;
            monsterBlock.GetMonster().beh.OnHit(monsterBlock.GetMonster(), monsterBlock, new Collision(), monsterBlock.GetMonster().defeatPoints);
            // LaserPaddle reads this counter so it waits until every struck monster stops wobbling
            // before removing the laser.
            animationsOnCue++;
			yield return new WaitForSeconds(c.animation["Woggle"].length);
			animationsOnCue--;
        }
		else 
			yield break;
    }
	
	public bool isAnimating()
	{
		return animationsOnCue > 0;
	}
	
	private void ApplyDamagePoints(Collider c)
	{
		MonsterBlock m = c.GetComponent(typeof(MonsterBlock)) as MonsterBlock;
		m.GetMonster().beh.ApplyDamagePoints(m.CalculatePoints(null, m.GetMonster().defeatPoints));
	}
}
