/*
 * Shows currency totals and the 20 levels of the current stage. Unlocked levels are enabled with
 * their number and score; locked levels are disabled. Touches are resolved by point-in-button
 * checks. An enabled level sets AppManager.Level and opens the item purchase scene, the other
 * buttons open their screens, and Escape returns to the map.
 */
using UnityEngine;

public class LevelSelectionViewController : UIViewController {
	
	private const int NUM_LEVELS = 20;
	public GameObject[] levelButton;
	public GameObject backButton;
	public GameObject currencyButton;
	public GameObject premiumStoreButton;
	public GameObject settingsButton;
	
	public Texture2D textureLocked;
	
	public GUIText score;
	public GUIText stageName;
	public GUIText candiesAmount;
	public GUIText bottleCapsAmount;
	
	void Start()
	{	
		candiesAmount.text = "x " + AppManager.GetInstance().GetDatabase().GetCurrentSaveState().inventory.PremiumCoin.ToString();
		bottleCapsAmount.text = "x " + AppManager.GetInstance().GetDatabase().GetCurrentSaveState().inventory.Coin.ToString();
		// The stage is cast to int for its index, so the first stage reads "Map 1: " followed by
		// its enum name.
		stageName.text = "Map " + ( (int) AppManager.GetInstance().StageName + 1 ) + ": " + AppManager.GetInstance().StageName;
		
		int scores = 0;
		
		// levelButton must hold at least NUM_LEVELS entries; level i+1 uses index i.
		for( int i=0;i<NUM_LEVELS;i++ ){
			if( AppManager.GetInstance().IsLevelUnlock( AppManager.GetInstance().StageName, i+1 ) ){
				UIButton.enableButton( levelButton[i] );
				levelButton[i].transform.parent.Find( "FeedbackText" ).guiText.text = ( i + 1 ).ToString( );
				int s = AppManager.GetInstance().GetScore( AppManager.GetInstance().StageName, i + 1 );
				// A negative score is neither shown nor added to the total.
				if( s >= 0 ){
					levelButton[i].transform.parent.Find( "score" ).guiText.text = s.ToString();
					scores += s;
				}
				
			}else{
				UIButton.disableButton( levelButton[i] );
				levelButton[i].guiTexture.texture = textureLocked;
			}
			
			// Rewritten on each pass, so after the loop it holds the sum of all scores shown.
			score.text = scores.ToString();
		}
	}
	
	public override void OnTouchEnded(UITouch touch)
	{
		GameObject goButtonHit = raycastTouch( touch.position );
		if( UIKit.CheckPointInsideButton( touch.position, backButton ) ){
			Application.LoadLevel( (int)Scene.MAP );
		} else if( UIKit.CheckPointInsideButton( touch.position, premiumStoreButton ) ){	
			Application.LoadLevel( (int)Scene.PREMIUM_STORE );
		}else if( UIKit.CheckPointInsideButton( touch.position, currencyButton ) ){
			Application.LoadLevel( (int)Scene.CURRENCY );
		}else if( UIKit.CheckPointInsideButton( touch.position, settingsButton ) ){
			Application.LoadLevel( (int)Scene.SETTINGS );
		}else{
			// Disabled (locked) buttons are skipped; the first enabled button that contains the
			// touch wins and stores its 1-based level number.
			for( int i=0;i<NUM_LEVELS;i++ ){
				if( !UIButton.isEnableButton( levelButton[i] ) ){
					Debug.Log( "not enabled: " + ( i+1 ) );
					continue;
				}
				if( UIKit.CheckPointInsideButton( touch.position, levelButton[i] ) ){
					AppManager.GetInstance().Level = i + 1;
					Application.LoadLevel( (int)Scene.PURCHASE_ITEMS );
					break;
				}
			}
		}
	}
    // Update is called once per frame
	public override void Update()
	{	
		base.Update();
		if( Input.GetKeyUp( KeyCode.Escape ) ){
			Application.LoadLevel( (int)Scene.MAP );
		}
	}
}
