/*
 * Store screen for items that are not currency. Start fills one "ButtonN" child of
 * itemButtonsHandle per store item and renames it to the item's name. Tapping that button's "buy"
 * child stores the name in currentItem and opens the confirmation popup. Purchase works on
 * currentItem: it adds a pack to the inventory, refreshes the count label and takes the price from
 * the chosen currency. Navigation buttons and Escape leave the scene, going back to the previous
 * scene when the player came from level selection or item purchase.
 */
using UnityEngine;
using InventoryItem = Inventory.InventoryItem;

public class PremiumStoreViewController : UIViewController {
	
	public GameObject itemButtonsHandle;
	
	public GameObject gameItemButtonsHandle;
	
	private GameItemButtonGroup itemButtons;
	
	private Database database;
	
	public TextMesh textCoins;
	
	public TextMesh textPremiumCoins;
	
	public GameObject mapButton;
	
	public ConfirmPurchaseViewController confirmPopup;
	
	public GameObject settingsButton;
	
	public GameObject currencyButton;
	
	public GameObject freeCandyButton;
	
	/// <summary>
	/// Item picked by the last buy tap; Purchase and SaveItem read it.
	/// </summary>
	private string currentItem = string.Empty;
	
	void Start(){
		database = AppManager.GetInstance().GetDatabase();
		
		itemButtons = new GameItemButtonGroup();

		textCoins.text = "x " + database.GetCurrentSaveState().inventory.Coin.ToString();
		textPremiumCoins.text = "x " + database.GetCurrentSaveState().inventory.PremiumCoin.ToString();
		
		int num = 0;
		foreach( InventoryItem item in database.store.GetNonCurrencyItems() ){
			// Needs one child named "Button0", "Button1" and so on for each item, in the order the
			// store returns them.
			Renderer button = itemButtonsHandle.transform.Find( "Button" + num ).renderer;
			button.material.mainTexture = Resources.Load( "items_icon_premium/" + item.image ) as Texture2D;
			// The rename lets OnTouchEnded and Purchase find this button by item name.
			button.name = item.name;
			
			button.transform.Find( "packCount" ).GetComponent<TextMesh>().text = item.packContent.ToString();
			
			InventoryItem inventoryItem = database.GetCurrentSaveState().inventory.GetItem( item.name );
			// Items never bought show a count of 0.
			if( inventoryItem == null ){
				button.transform.Find( "inventoryCount" ).GetComponent<TextMesh>().text = "0";
			}else{
				button.transform.Find( "inventoryCount" ).GetComponent<TextMesh>().text = inventoryItem.count.ToString();
			}
			num++;
		}
		
		// Hidden when no offers are available or the device has no network connection.
		if( !Muneris.HasOffers() || Application.internetReachability == NetworkReachability.NotReachable ){
			freeCandyButton.active = false;
		}
		
	}
	
	public override void OnTouchEnded (UITouch touch)
	{
		GameObject goButtonHit = raycastTouch( touch.position );
		if( goButtonHit == null ) return;
		
		if( goButtonHit == mapButton ){
			SaveItems();
			// Goes back to the previous scene only when the player came from level selection or
			// item purchase; otherwise loads the map.
			if( AppManager.GetInstance().GetLastLevel() == (int)Scene.LEVEL_SELECTION || AppManager.GetInstance().GetLastLevel() == (int)Scene.PURCHASE_ITEMS ){
				AppManager.GetInstance().GoBackToPreviousScene();
			}else{
				Application.LoadLevel( (int)Scene.MAP );
			}
			return;
		}
		
		if( goButtonHit == settingsButton ){
			SaveItems();
			Application.LoadLevel( (int)Scene.SETTINGS );
			return;
		}
		
		if( goButtonHit == currencyButton ){
			SaveItems();
			Application.LoadLevel( (int)Scene.CURRENCY );
			return;
		}
		
		if( goButtonHit == freeCandyButton ){
			SaveItems();
			Muneris.LoadTakeover( "offers", new TakeoverDelegate() );
		}
		
		// Checks every descendant that has a "buy" child; the parent's name, set in Start, is the
		// store key.
		foreach( Transform trans in itemButtonsHandle.GetComponentsInChildren<Transform>() ){
			Transform buyButtonTrans = trans.Find( "buy" );
			if( buyButtonTrans == null ) continue;
			if( goButtonHit == buyButtonTrans.gameObject ){
				currentItem = trans.name;
				confirmPopup.Enable();
				InventoryItem item = database.store.GetItems()[currentItem];
				confirmPopup.Set( item.name, item.title, item.image, item.priceCoin, item.pricePremiumCoin, item.description );
				break;
			}
		}
	}
	
	
	
	public void Purchase( InAppManager.Product.ProductType productType )
	{	
		Muneris.LogEventParams( FlurryEventKeys.BOUGHT_ITEM, "item", currentItem );
		InventoryItem item = SaveItem( currentItem );
		
		// Found by the path ForSaleButtons/<item>/inventoryCount; if no such object exists, the
		// label is not updated.
		GameObject go = GameObject.Find( "ForSaleButtons/" + currentItem + "/inventoryCount" );
		if( go ) go.GetComponent<TextMesh>().text = item.count.ToString();
		
		// Only the price in the chosen currency is taken; other product types leave both balances
		// unchanged.
		if( productType == InAppManager.Product.ProductType.CANDIES ){
			database.GetCurrentSaveState().inventory.PremiumCoin -= item.pricePremiumCoin;
			textPremiumCoins.text = database.GetCurrentSaveState().inventory.PremiumCoin.ToString();
		}else if( productType == InAppManager.Product.ProductType.BOTTLECAPS ){
			database.GetCurrentSaveState().inventory.Coin -= item.priceCoin;
			textCoins.text = database.GetCurrentSaveState().inventory.Coin.ToString();
		}
	}
	
	public InventoryItem SaveItem( string itemName )
	{
		InventoryItem item = database.store.GetItems()[currentItem];
		// The first purchase adds the store entry with its count set to the pack size; later
		// purchases add the pack size to the held count, so 2 held plus a pack of 3 gives 5.
		if( database.GetCurrentSaveState().inventory.GetItem( itemName ) == null ){
			item.count = item.packContent;
			database.GetCurrentSaveState().inventory.Add( item );
		}else{
			item = database.GetCurrentSaveState().inventory.GetItem( itemName );
			item.count += database.store.GetItems()[currentItem].packContent;
		}
		
		return item;
	}
	
	public void SaveItems(){
	}
	
	public override void Update()
	{
		base.Update();
		// While an object named "ConfirmPurchase" exists, Escape is ignored so the popup keeps
		// control.
		GameObject go = GameObject.Find(  "ConfirmPurchase" );
		if( go ) return;
		if( Input.GetKeyUp( KeyCode.Escape ) ){
			if( AppManager.GetInstance().GetLastLevel() == (int)Scene.LEVEL_SELECTION || AppManager.GetInstance().GetLastLevel() == (int)Scene.PURCHASE_ITEMS ){
				AppManager.GetInstance().GoBackToPreviousScene();
			}else{
				Application.LoadLevel( (int)Scene.MAP );
			}
		}
	}
}
