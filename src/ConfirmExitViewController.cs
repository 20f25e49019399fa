/*
 * Pause and quit popup: Enable freezes time and shows the popup, while the resume button or Escape
 * hides it again. Quit loads scene 2 in endless mode and scene 3 otherwise. Either way out sets
 * the time scale back to 1.
 */
using UnityEngine;

public class ConfirmExitViewController : UIViewController
{
	
	public GameObject quitButton;
	public GameObject resumeButton;
	
	public Vector3 startPos = Vector3.zero;
	
	public override void OnTouchEnded(UITouch touch)
	{
		if(UIKit.CheckPointInsideButton(touch.position, resumeButton))
		{
			Resume();
		}
		else if( UIKit.CheckPointInsideButton( touch.position, quitButton))
		{
			Quit();
		}
	}
	
	
	public override void Update()
	{
		base.Update();
		
		if(Input.GetKeyUp(KeyCode.Escape)){
			Resume();
		}
	}
	
	private void Resume()
	{
		// If the game has already failed, resuming starts the GameManager's Retry coroutine with
		// 0.2 and leaves the popup shown.
		if(GameManager.GetInstance().GetCurrentState() == GameState.Failed){
			GameManager.GetInstance().StartCoroutine("Retry", 0.2f);
		}else{
			transform.position = startPos;
			gameObject.SetActiveRecursively(false);
		}
		Time.timeScale = 1;
	}
	
	private void Quit()
	{
		Time.timeScale = 1;
		if(AppManager.GetInstance().IsEndlessMode()){
			Application.LoadLevel((int)Scene.MAP);	
		}else{
			Application.LoadLevel((int)Scene.LEVEL_SELECTION);	
		}
	}
	
	private void OnEnable(){
		startPos = transform.position;
	}
	
	public void Enable()
	{
		Time.timeScale = 0;
		startPos = transform.position;
		gameObject.SetActiveRecursively(true);
		GameManager.GetInstance().FeedbackText.text = string.Empty;
	}
}
