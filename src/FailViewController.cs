/*
 * Fail screen: restart or Escape zeroes the saved score, restores the time scale and starts Retry,
 * while quit swaps this view for the confirm popup. Enable shows the view once and, in endless
 * mode, fills in the top-score rows.
 */
using UnityEngine;

public class FailViewController : UIViewController {
	
	public GameObject quitButton;
	public GameObject restartButton;
	public GameObject topScores;
	public GameObject confirmPopup;
	
	public override void Update()
	{
		base.Update();
		
		if(Input.GetKeyUp(KeyCode.Escape)){
			Restart();
		}
	}
	
	public override void OnTouchEnded(UITouch touch)
	{
		if(UIKit.CheckPointInsideButton(touch.position, restartButton))
		{
			Restart();
		}
		else if( UIKit.CheckPointInsideButton( touch.position, quitButton))
		{
			Quit();
		}
	}
	
	private void Restart()
	{
		AppManager.GetInstance().GetDatabase().GetCurrentSaveState().score = 0;
		Time.timeScale = 1;
		GameManager.GetInstance().StartCoroutine("Retry", 0.2f);
	}
	
	private void Quit()
	{
		confirmPopup.SetActiveRecursively(true);
		gameObject.SetActiveRecursively(false);
	}
	
	public void Enable()
	{
		
		// Nothing happens while this view or the confirm popup is already showing, so repeated
		// calls don't rebuild it.
		if(gameObject.active || confirmPopup.active){
			return;
		}
		gameObject.SetActiveRecursively(true);
		if(AppManager.GetInstance().IsEndlessMode()){
			topScores.SetActiveRecursively(true);
			int[] scores = AppManager.GetInstance().GetEndlessModeScores();
			for(int i = 0 ; i < scores.Length; i++){
				
				Transform row = topScores.transform.Find("TopScores"+i);
				Debug.Log("scores: i: "+i+" score: "+scores[i]);
				// A row with a negative score is hidden; other rows read like "1. 250" for index 0
				// with score 250. Each index needs a child named TopScores plus that index.
				if(scores[i] >= 0){
					row.guiText.text = string.Concat(i+1,". ",scores[i]);
				}else{
					row.gameObject.active = false;
				}
			}
			
		}
	}
}
