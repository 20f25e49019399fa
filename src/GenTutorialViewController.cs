/*
 * General tutorial pages: Awake switches the game to GeneralTutorial, and taps are ignored until
 * MoveTowardBehaviour reports arrival through DoneMoving. After that, each tap shows the next
 * texture, and a tap past the last one stores gen_tut as 1 in PlayerPrefs and moves the view back.
 * The next DoneMoving then switches the game to NotStarted after 0.1 seconds, unless a monster
 * tutorial is running.
 */
using UnityEngine;

public class GenTutorialViewController : UIViewController {
	
	public Texture2D[] tutorialTextures;
	
	private bool canInteract = false;
	private bool isClosing = false;
	private int numPressed = 0;
	
	void Awake()
	{
		GameManager.GetInstance().SwitchTo(GameState.GeneralTutorial);
	}
	
	public override void OnTouchEnded(UITouch touch)
	{
		if(canInteract)
		{
			numPressed ++;
			if(numPressed < tutorialTextures.Length){
				renderer.material.mainTexture = tutorialTextures[numPressed];
				
			}else{
				PlayerPrefs.SetInt("gen_tut", 1);
				MoveTowardBehaviour move = GetComponent(typeof(MoveTowardBehaviour)) as MoveTowardBehaviour;
				move.MoveBack();
				move.ResetTrigger();
				isClosing = true;
				canInteract = false;
			}
		}
	}
	
	
	//Called From Moving TowardBehavior if Reaches Target
	private void DoneMoving()
	{
		Debug.Log("Done Moving");
		if(isClosing){
			Invoke("SwitchState", 0.1f);
		}else{
			canInteract = true;
		}
	}
	
	
	private void SwitchState()
	{
		if(!GameManager.GetInstance().isMonsterTutorial()){
			GameManager.GetInstance().SwitchTo(GameState.NotStarted);
		}
	}
}
