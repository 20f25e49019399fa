/*
 * Settings screen whose back button and Escape key both return to the previous scene; the
 * more-apps button calls Muneris.ShowMoreApps.
 */
using UnityEngine;

public class SettingsViewController : UIViewController {
	
	
	public GameObject backButton;
	
	public GameObject moreAppsButton;
	
	public override void OnTouchEnded(UITouch touch)
	{
		GameObject goButtonHit = raycastTouch( touch.position );
		if( goButtonHit == null ) return;
		
		if( goButtonHit == backButton ){
			AppManager.GetInstance().GoBackToPreviousScene();
		}else if( goButtonHit == moreAppsButton ){
			Muneris.ShowMoreApps();
		}
	}
	
	public override void Update()
	{
		base.Update();
		if( Input.GetKeyUp( KeyCode.Escape ) ){
			AppManager.GetInstance().GoBackToPreviousScene();
		}
	}
	
}
