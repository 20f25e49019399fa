/*
 * Confirm popup for buying a store item with either currency. Set fills in the name, icon, both
 * prices and a wrapped description, then lays out the buy buttons from the item's prices and the
 * saved balance. A candy or bottle cap button passes that currency to the controller's Purchase
 * and hides the popup 0.2 seconds later; cancel or Escape hides it at once.
 */
using UnityEngine;

public class ConfirmPurchaseViewController : UIViewController {
	
	public GameObject candyOkButton;
	public GameObject bottleCapOkButton;
	public GameObject cancelButton;
	public PremiumStoreViewController controller;
	public Renderer icon;
	public TextMesh itemName;
	public TextMesh amountCoins;
	public TextMesh amountPremiumCoins;
	public TextMesh itemDescription;
	public GameObject coinsHandle;
	public GameObject premiumCoinsHandle;
	public GameObject or;
	
	public float doubleCurrencyCandyX;
	public float singleCurrencyCandyX;
	public float longPurchaseScaleX;
	public float shortPurchaseScaleX;
	
	public Texture2D longPurchaseTexture;
	public Texture2D shortPurchaseTexture;
	
	public Vector3 startPos = Vector3.zero;
	
	public override void Update(){
		base.Update();
		if(Input.GetKeyUp(KeyCode.Escape)){
			Cancel();
		}
	}
	
	public override void OnTouchEnded(UITouch touch)
	{
		GameObject obj = raycastTouch(touch.position);
		
		if(obj == null){
			return;
		}
		
		if(obj == candyOkButton){
			
			Purchase(InAppManager.Product.ProductType.CANDIES);
			Invoke("Cancel", 0.20f);
			
		}else if(obj == bottleCapOkButton){
			Purchase(InAppManager.Product.ProductType.BOTTLECAPS);
			Invoke("Cancel", 0.20f);		
		}else if(obj == cancelButton){
			Cancel();
		}
	}
	
	private void Purchase(InAppManager.Product.ProductType productType){
		controller.Purchase( productType );
	}
	
	
	private void Cancel()
	{
		transform.position = startPos;
		gameObject.SetActiveRecursively(false);
	}
	
	private void OnEnable(){
		startPos = transform.position;
	}
	
	
	public void Enable()
	{
		startPos = transform.position;
		gameObject.SetActiveRecursively(true);
	}
	
	public void Set(string itemName, string title, string imageName, int amountCoins, int amountPremiumCoins, string description)
	{
		this.itemName.text = title;
		icon.material.mainTexture = Resources.Load( "items_icon_premium/" + imageName ) as Texture2D;
		this.amountCoins.text = "x "+amountCoins.ToString();
		this.amountPremiumCoins.text = "x "+amountPremiumCoins.ToString();
		Debug.Log("item name: "+itemName);
		SetPurchaseButtons(itemName);
		SetText(itemDescription, description, 13.0f);
	}

	void SetPurchaseButtons(string itemName)
	{
		Inventory.InventoryItem item = AppManager.GetInstance().GetDatabase().store.GetItem(itemName);
		// Buttons disabled for an earlier item start enabled again.
		ThreeDUIButton.enableButton(candyOkButton);
		ThreeDUIButton.enableButton(bottleCapOkButton);
		
		// An item with no coin price sells only for candies: the coin price is hidden, the candy
		// price moves to singleCurrencyCandyX, the candy button takes the long texture and width,
		// and the or label is hidden.
		if(item.priceCoin == 0){
			coinsHandle.SetActiveRecursively(false);
			premiumCoinsHandle.transform.localPosition = new Vector3(singleCurrencyCandyX, premiumCoinsHandle.transform.localPosition.y, premiumCoinsHandle.transform.localPosition.z);
			candyOkButton.transform.localScale = new Vector3(longPurchaseScaleX, candyOkButton.transform.localScale.y, candyOkButton.transform.localScale.z);
			candyOkButton.renderer.material.mainTexture = longPurchaseTexture;
			or.active = false;
		}else{
			premiumCoinsHandle.transform.localPosition = new Vector3(doubleCurrencyCandyX, premiumCoinsHandle.transform.localPosition.y, premiumCoinsHandle.transform.localPosition.z);
			candyOkButton.transform.localScale = new Vector3(shortPurchaseScaleX, candyOkButton.transform.localScale.y, candyOkButton.transform.localScale.z);
			candyOkButton.renderer.material.mainTexture = shortPurchaseTexture;
			
			// Bottle caps are checked only in the two-currency layout, and their button is
			// disabled when the saved Coin balance is below the price.
			if(!CanBuyItemWithCurrency(item, InAppManager.Product.ProductType.BOTTLECAPS)){
				ThreeDUIButton.disableButton(bottleCapOkButton);
			}
		}
		
		if(!CanBuyItemWithCurrency(item, InAppManager.Product.ProductType.CANDIES)){
			
			ThreeDUIButton.disableButton(candyOkButton);
		}
	}
	
	/// <summary>
	/// Candies are paid from PremiumCoin and bottle caps from Coin, and a balance equal to the
	/// price is enough. Any other currency returns true.
	/// </summary>
	bool CanBuyItemWithCurrency( Inventory.InventoryItem itm, InAppManager.Product.ProductType currency ){
		if(currency == InAppManager.Product.ProductType.BOTTLECAPS  && AppManager.GetInstance().GetDatabase().GetCurrentSaveState().inventory.Coin < itm.priceCoin)
			return false;
		if(currency == InAppManager.Product.ProductType.CANDIES  && AppManager.GetInstance().GetDatabase().GetCurrentSaveState().inventory.PremiumCoin < itm.pricePremiumCoin)
			return false;
		
		return true;
	}
	
	/// <summary>
	/// Word-wraps text into a TextMesh by rebuilding it one word at a time and measuring the
	/// rendered width against lineLength in world units after each word.
	/// </summary>
	public void SetText(TextMesh textMesh,  string text, float lineLength)
    {   
		if(string.IsNullOrEmpty(text)){
			textMesh.text = string.Empty;
			return;
		}
		
		// Splits on single spaces only. Every word except the first is trimmed before it is
		// appended.
		string[] words = text.Split(" "[0]);
        string line = string.Empty;
		
        for (int currentWord = 0; currentWord < words.Length; currentWord++)
        {           
            string w = words[currentWord].Trim();
			 if(currentWord == 0){
			 	line = words[0];
				textMesh.text = line;
			 }
			
			 if (currentWord > 0){
				line +=" "+w; 
				textMesh.text = line;
		    }
			
            if(textMesh.renderer.bounds.size.x > lineLength)
            { 
                // On overflow the last word is cut and put back after a newline, and the space
                // before it stays: "alpha beta" becomes "alpha \nbeta". Each word is checked once,
                // so a word wider than lineLength stays too wide, and a first word that overflows
                // on its own gets a leading newline.
                line = line.Substring(0, (line.Length - w.Length));
                line +="\n"+w;
                textMesh.text = line;              
            }
        }        
    }
}
