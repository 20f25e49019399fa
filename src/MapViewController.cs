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
			if( !AppManager.GetInstance().IsLevelUnlock( (Stage)i, 1 ) ){
				ThreeDUIButton.disableButton( modeButton[i] );
				modeButton[i].transform.Find( "area" ).renderer.material.mainTexture = (Texture2D)Resources.Load( "LockedArea/" + modeButton[i].name);
			} 
		}	
	}
	
	public override void OnTouchEnded (UITouch touch)
	{
		GameObject goButtonHit = raycastTouch( touch.position );
		if( goButtonHit == null ) return;
		
		if( goButtonHit == currencyButton ){
			Application.LoadLevel( 6 );
		}else if( goButtonHit == premiumStoreButton ){
			Application.LoadLevel( 8 );
		}else if( goButtonHit == settingButton ){
			Application.LoadLevel( 7 );
		}else if( goButtonHit == endlessModeButton ){
			AppManager.GetInstance().SwitchToStage( Stage.BACKYARD );
			AppManager.GetInstance().GetDatabase().GetCurrentSaveState().score = 0;
			AppManager.GetInstance().GetDatabase().GetCurrentSaveState().life = 3;
			AppManager.GetInstance().SetEndlessModeStartTime( Time.time );
			Application.LoadLevel( 5 );
		}
		else {
			for( int i=0;i< modeButton.Length;i++ ){
				if( goButtonHit == modeButton[i] ){
					AppManager.GetInstance().SwitchToStage( (Stage)i );
					Application.LoadLevel( 3 );
				}
			}
		}
	}
	
	public override void Update()
	{
		base.Update();
		if( Input.GetKeyUp( KeyCode.Escape ) ){
			Application.LoadLevel( 1 );
		}
	}
}
