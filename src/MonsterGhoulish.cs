/*
 * Turns the monster see-through when a behaviour hit arrives while the block's hit count is 1. Two
 * seconds later a delayed OnInvoke restores its colour and clears the count. Any other count
 * defeats it through the base behaviour.
 */
using UnityEngine;

public class MonsterGhoulish : Monster.RoomMonsterBehaviour
{
	private Color NORMAL_COLOR = new Color(0.5f, 0.5f, 0.5f, 1f);
	private Color GHOST_COLOR = new Color(1f,1f,1f,0.25f);
	private int numHit = 0;

	public override void OnHit(Monster monster, MonsterBlock behaviour, Collision c, int defeatPoints)
	{
		GameObject.Instantiate( Resources.Load("Effects/Hit_Ghoulish"), behaviour.transform.position, Quaternion.Euler(270,180,0) );
		if(behaviour.GetHits() == 1)
		{
			behaviour.renderer.material.color = this.GHOST_COLOR;
			behaviour.Invoke("OnInvoke", 2f);
		}
		else
		{
			GameObject.Instantiate( Resources.Load("Effects/Hit_Ghoulish_Two"), behaviour.transform.position, Quaternion.Euler(270,180,0) );
			base.OnHit(monster, behaviour, c, defeatPoints);		
		}
	}

	public override void OnInvoke(Monster monster, MonsterBlock behaviour, Collision c, int defeatPoints)
	{
		behaviour.renderer.material.color = this.NORMAL_COLOR;
		// Back at zero, the block counts hits from the start again.
		behaviour.SetHits( 0 );
	}

}
