/*
 * Rate-us popup that destroys itself when AppManager says not to show it. Otherwise it hides all
 * LevelButton-tagged objects until the player answers. Rating or choosing "never" records the
 * answer with SaveRateUs; "not now" only closes the popup.
 */
using UnityEngine;

public class RateUsViewController : UIViewController 
{
	private const string RATE_US_PAGE = "https://play.google.com/store/apps/details?id=com.example.monstersmash";
	public GameObject rateUsButton;
	public GameObject notNowButton;
	public GameObject neverButton;
	
	private GameObject[] levelButtons;
	
	void OnEnable()
	{
		if( !AppManager.GetInstance().ShouldShowRateUs() ){
			Destroy( gameObject );
		}else{
			// Collected while the buttons are still active, because FindGameObjectsWithTag finds
			// only active objects and Close needs this list to turn them back on.
			levelButtons = GameObject.FindGameObjectsWithTag("LevelButton");
			SetLevelButtonsActive( false );
		}
	}
	
	public override void OnTouchEnded(UITouch touch)
	{
		GameObject goButtonHit = raycastTouch( touch.position );
		if( goButtonHit == null ) return;
		
		if( goButtonHit == rateUsButton ){
			RateUs();
			AppManager.GetInstance().SaveRateUs();
			// Closing waits 0.2 seconds after the rating page is opened.
			Invoke( "Close", 0.2f );
		}else if( goButtonHit == notNowButton ){
			Close();
		}else if( goButtonHit == neverButton ){
			AppManager.GetInstance().SaveRateUs();
			Close();
		}
	}
	
	private void RateUs()
	{	
		AppManager.OpenUrl(RATE_US_PAGE);
	}
	
	private void Close()
	{
		SetLevelButtonsActive( true );
		gameObject.SetActiveRecursively( false );
	}
	
	private void SetLevelButtonsActive( bool active )
	{
		foreach( GameObject btn in levelButtons ){
			// Buttons without children toggle only themselves; the others toggle their whole
			// hierarchy.
			if( btn.transform.childCount == 0 ){
				btn.active = active;
			}else{
				btn.SetActiveRecursively( active );
			}
		}
	}
	
}
