/*
 * Currency screen: shows the saved coin and premium coin counts, sends its buttons to other scenes
 * or to the Muneris offers takeover, and opens the in-app purchase popup for a product button.
 */
using UnityEngine;

public class CurrencyViewController : UIViewController {
	
	public TextMesh textCoins;
	public TextMesh textPremiumCoins;
	public GameObject settingsButton;
	public GameObject premiumStoreButton;
	public GameObject freeCandyButton;
	public GameObject backButton;
	public GameObject[] productButtons;
	public ConfirmInAppPurchaseViewController popup;
	private InAppManager inAppManager;
	
	void Awake()
	{
		textCoins.text = "x "+AppManager.GetInstance().GetDatabase().GetCurrentSaveState().inventory.Coin;
		textPremiumCoins.text = "x "+AppManager.GetInstance().GetDatabase().GetCurrentSaveState().inventory.PremiumCoin;
		inAppManager = FindObjectOfType(typeof(InAppManager)) as InAppManager;
		// The free candy button is hidden when Muneris reports no offers or there is no network.
		if(!Muneris.HasOffers() || Application.internetReachability == NetworkReachability.NotReachable){
			freeCandyButton.active = false;
		}
	}
	
	public override void OnTouchEnded(UITouch touch)
	{
		GameObject obj = raycastTouch(touch.position);
		
		if(obj == null){
			return;
		}
		
		if(obj == backButton){
			// From scene 3 or 5, back returns to the previous scene; from any other scene it loads
			// scene 2. Escape follows the same rule.
			if( AppManager.GetInstance().GetLastLevel() == (int)Scene.LEVEL_SELECTION || AppManager.GetInstance().GetLastLevel() == (int)Scene.PURCHASE_ITEMS){
				AppManager.GetInstance().GoBackToPreviousScene();
			}else{
				Application.LoadLevel((int)Scene.MAP);
			}
		}
		else if(obj == settingsButton){
			Application.LoadLevel((int)Scene.SETTINGS);
		}else if(obj == premiumStoreButton){
			Application.LoadLevel((int)Scene.PREMIUM_STORE);
		}
		else if(obj == freeCandyButton){
			Muneris.LoadTakeover("offers", new TakeoverDelegate());
		}else{
			for(int i = 0; i < productButtons.Length; i++){
				
				if(obj == productButtons[i]){
					
					popup.Enable();
					
					Debug.Log(" key: "+obj.transform.parent.name);
					// The product is looked up by the button's parent name, and the parent's
					// texture becomes the popup icon.
					popup.Set(inAppManager.GetProduct(obj.transform.parent.name), (Texture2D) obj.transform.parent.renderer.material.mainTexture);
					return;
				}
			}
		}
	}
	
	public override void Update()
	{
		base.Update();
		
		// Escape is ignored while an object named ConfirmPurchase exists.
		GameObject popup = GameObject.Find("ConfirmPurchase");
		if(popup){
			return;
		}
		
		if(Input.GetKeyUp(KeyCode.Escape)){
			if( AppManager.GetInstance().GetLastLevel() == (int)Scene.LEVEL_SELECTION || AppManager.GetInstance().GetLastLevel() == (int)Scene.PURCHASE_ITEMS){
				AppManager.GetInstance().GoBackToPreviousScene();
			}else{
				Application.LoadLevel((int)Scene.MAP);
			}
		}
	}
}
