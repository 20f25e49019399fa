/*
 * Lets the player pick a stage or endless mode, and opens the currency, premium store and settings
 * scenes. Stage buttons whose first level is locked are disabled and get a locked texture. Escape
 * returns to the title scene.
 */
using UnityEngine;

public class MapViewController : UIViewController {

	public GameObject currencyButton;
	
	public GameObject premiumStoreButton;
	
	public GameObject stageButton;
	
	public GameObject settingButton;
	
	public GameObject[] modeButton;
	
	public GameObject endlessModeButton;
	
	void Start(){
		for( int i=0;i< modeButton.Length;i++ ){
			// Index i of modeButton is cast to Stage, so the array must follow the enum's order.
			if( !AppManager.GetInstance().IsLevelUnlock( (Stage)i, 1 ) ){
				ThreeDUIButton.disableButton( modeButton[i] );
				// The locked texture is loaded from Resources under "LockedArea/" using the
				// button's own name.
				modeButton[i].transform.Find( "area" ).renderer.material.mainTexture = (Texture2D)Resources.Load( "LockedArea/" + modeButton[i].name);
			} 
		}	
	}
	
	public override void OnTouchEnded (UITouch touch)
	{
		GameObject goButtonHit = raycastTouch( touch.position );
		if( goButtonHit == null ) return;
		
		if( goButtonHit == currencyButton ){
			Application.LoadLevel( (int)Scene.CURRENCY );
		}else if( goButtonHit == premiumStoreButton ){
			Application.LoadLevel( (int)Scene.PREMIUM_STORE );
		}else if( goButtonHit == settingButton ){
			Application.LoadLevel( (int)Scene.SETTINGS );
		}else if( goButtonHit == endlessModeButton ){
			// Endless mode always starts on BACKYARD with a score of zero, the default lives and
			// the current time stored as its start.
			AppManager.GetInstance().SwitchToStage( Stage.BACKYARD );
			AppManager.GetInstance().GetDatabase().GetCurrentSaveState().score = 0;
			AppManager.GetInstance().GetDatabase().GetCurrentSaveState().life = GameManager.DEFAULT_LIVES;
			AppManager.GetInstance().SetEndlessModeStartTime( Time.time );
			Application.LoadLevel( (int)Scene.PURCHASE_ITEMS );
		}
		else {
			for( int i=0;i< modeButton.Length;i++ ){
				if( goButtonHit == modeButton[i] ){
					AppManager.GetInstance().SwitchToStage( (Stage)i );
					Application.LoadLevel( (int)Scene.LEVEL_SELECTION );
				}
			}
		}
	}
	
	public override void Update()
	{
		base.Update();
		if( Input.GetKeyUp( KeyCode.Escape ) ){
			Application.LoadLevel( (int)Scene.TITLE );
		}
	}
}
