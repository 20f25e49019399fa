/*
 * Powerup that grants one extra life through GameManager when picked up.
 */
using UnityEngine;

public class ExtraLife : Powerup{
		
	public ExtraLife(){
	}
	
	public void Execute(){
		GameManager.GetInstance().AddLife(1);
	}
	
	public override void OnPickup (string name)
	{
		Execute();
	}
}
