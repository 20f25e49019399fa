/*
 * Runs the pre-match item screen. Start reads the current save state from the database, paints
 * each owned inventory item onto the item grid's buttons, and wraps each equip slot child in a
 * GameItemButton. Those wrappers are kept in a GameItemButtonGroup and prefilled from the active
 * items list by index. Touches are raycast to a GameObject and matched, in order, against the
 * navigation buttons, the grid buttons and their "set" children, and then the slots and their
 * "remove" children. Equipping moves an item's whole count into a slot and removing refunds it,
 * and every navigation button calls SaveItems before loading a scene so the active items list is
 * rebuilt from the slots.
 */
using UnityEngine;
using System.Collections.Generic;
using Random = UnityEngine.Random;
using System.Xml.Serialization;

public class StoreViewController : UIViewController
{
	public GameObject okButton;
	// gets the set of item buttons
	// 4x3grid
	public GameObject itemButtonsHandle;
	
	// grabs the slots of display
	// 1x4grid
	public GameObject gameItemButtonsHandle;
	/// <summary>
	/// Created in Start with one GameItemButton per equip slot child, in child order; SaveItems
	/// reads only from this group.
	/// </summary>
	private GameItemButtonGroup itemButtons;
	
	private Database database;
	
	public TextMesh textCoins;
	
	public TextMesh textPremiumCoins;
	
	public GameObject settingsButton;
	
	public GameObject premiumStoreButton;
	
	public GameObject currencyButton;
	/// <summary>
	/// Set by SetCurrentItemDisplay to the item whose details are shown.
	/// </summary>
	public string currentItemName=string.Empty;
	public Renderer currentItemIcon;
	
	public TextMesh currentItemDescription;
	public TextMesh currentItemQuantity;
	
	public GameObject mapButton;
	
	// Use this for initialization
	private void Start ()
	{
		database = AppManager.GetInstance().GetDatabase();
		
		itemButtons = new GameItemButtonGroup();
		
		// fill up the shop with items
		textCoins.text = "x "+database.GetCurrentSaveState().inventory.Coin;
		textPremiumCoins.text = "x "+database.GetCurrentSaveState().inventory.PremiumCoin;
		
		// Buttons are found by the names "Button0", "Button1" and so on, so the nth inventory item
		// goes to ButtonN; the grid needs at least as many such children as there are items.
		int index = 0;
		foreach(Inventory.InventoryItem item in database.GetCurrentSaveState().inventory.GetItems())
		{
			Transform button = itemButtonsHandle.transform.Find("Button"+index);
			Renderer rend = button.renderer;
			rend.material.mainTexture = 
				Resources.Load("items_icon/"+item.image) as Texture2D;
			// Renaming the button's GameObject to the item name is what lets the touch handler
			// look the item up by hit.name and RefundItem find the button with Find(itemName).
			rend.name = item.name;
			rend.transform.Find("count").GetComponent<TextMesh>().text = ""+item.count;
			index++;
		}
		
		database.GetCurrentSaveState().activeItems.outputItems ();
		// fill up the shop with item packs
		for(int i=0;i<gameItemButtonsHandle.transform.childCount; i++) 
		{
			// If the lookup or fill from active item i throws, the catch still adds that slot as
			// an empty GameItemButton, so each slot child gets an entry.
			try{
				Transform gameButton = gameItemButtonsHandle.transform.Find("Button"+i);
				// This overload calls SetItem(item, item.count), so the slot shows the active
				// item's own count.
				itemButtons.Add(new GameItemButton(gameButton.gameObject),
					database.GetCurrentSaveState().activeItems.GetItemAtIndex(i));
			
			}catch(System.Exception){
				itemButtons.Add(new GameItemButton(
					gameItemButtonsHandle.transform.Find("Button"+i).gameObject));
			}
		}
	}
	
	public override void OnTouchEnded(UITouch touch)
	{
		GameObject hit = raycastTouch(touch.position);
		
		if(hit==null) return;		
		
		// The ok button saves, logs the active items, loads scene 4 and returns at once.
		if(hit==okButton)
		{
			
			// save the active items
			SaveItems();
			
			database.GetCurrentSaveState().activeItems.outputItems ();
			
			Application.LoadLevel((int)Scene.MAIN);
			return;
		}
		if( hit == this.mapButton)
		{
			// save the active items
			SaveItems();
		
			if(AppManager.GetInstance().IsEndlessMode())
			{
				Application.LoadLevel((int)Scene.MAP);
			}
			else
			{
				Application.LoadLevel((int)Scene.LEVEL_SELECTION);
			}
			
		} else if(hit == this.settingsButton) {
			SaveItems();
			Application.LoadLevel((int)Scene.SETTINGS);
		} else if(hit == this.currencyButton) {
			SaveItems();
			Application.LoadLevel((int)Scene.CURRENCY);
		} else if(hit == this.premiumStoreButton) {
			SaveItems();
			Application.LoadLevel((int)Scene.PREMIUM_STORE);
		}
		
		// GetComponentsInChildren walks the whole hierarchy under the grid, so trans can be any
		// descendant; only a direct hit on one of them, or on its "set" child, acts.
		Transform[] children = itemButtonsHandle.GetComponentsInChildren<Transform>();
		
		foreach(Transform trans in children)
		{
			Transform t = trans.Find("set");
			// show the item details
			if(hit == trans.gameObject)
			{				
			// Any exception in the lookup or copy is swallowed and the display is left as it was;
			// this path takes its icon from the premium icon folder.
			try{
				Inventory.InventoryItem i = 
							database.GetCurrentSaveState().inventory.GetItem(hit.name);
				Inventory.InventoryItem item = 
					new Inventory.InventoryItem(
					i.name, 
					i.count, 
					i.itemType,
					i.image,
					i.title,
					i.priceCoin,
					i.pricePremiumCoin,
					i.packContent,
					i.probability,
					i.description);
				SetCurrentItemDisplay(item.name,item.count, item.description, Resources.Load(
						"items_icon_premium/"+item.image) as Texture2D);
				}catch(System.Exception){}
				return;
			}
			// move the item into a game slot
			else if(hit.transform == t)
			{
				// Hitting a button's "set" child equips that item, found by the button's name.
				Inventory.InventoryItem i = 
							database.GetCurrentSaveState().inventory.GetItem(trans.name);
				
				// no items
				if(i.count == 0) return;
				
				// The slot gets a new InventoryItem built from i's fields, so its count stays
				// separate from the inventory entry i that is zeroed below.
				Inventory.InventoryItem item = 
					new Inventory.InventoryItem(
					i.name, 
					i.count, 
					i.itemType,
					i.image,
					i.title,
					i.priceCoin,
					i.pricePremiumCoin,
					i.packContent,
					i.probability,
					i.description);
				
				SetCurrentItemDisplay(item.name,item.count, item.description, 
					Resources.Load(
						"items_icon/"+item.image) as Texture2D);
				
				// AddGameItem fills the first empty slot or stacks onto a slot with the same name,
				// and only on true is the whole count taken from the inventory. Example: 3 bombs
				// with slots [empty, empty] go into slot 0 with count 3, and i.count becomes 0.
				if(itemButtons.AddGameItem(item, item.count)) {
					i.count = 0;
				}
				
				trans.Find("count").GetComponent<TextMesh>().text =""+i.count;
				return;
			}
		}
	
		// Hitting a slot or its "remove" child both refund the slot's count to the inventory and
		// then clear the slot.
		foreach(GameItemButton g in itemButtons.GetItems())
		{
			if(hit == g.gameObject)
			{
				if(g.GetItem() != null) {
					RefundItem(g.GetItem().name, g.GetItem().count);
					g.RemoveItem();
				}
				return;
			}
			else if (hit == g.gameObject.transform.Find("remove").gameObject)
			{
				if(g.GetItem() != null) {
					RefundItem(g.GetItem().name, g.GetItem().count);
					g.RemoveItem();
				}
				return;
			
			}		
		}
	}
	
	/// <summary>
	/// The description is wrapped to a width of 17 world units by SetText.
	/// </summary>
	public void SetCurrentItemDisplay(string itemName, int qty, string description, Texture2D icon)
	{
		currentItemName = itemName;
		currentItemQuantity.text = "x "+qty;
		SetText (currentItemDescription,description, 17);
		currentItemIcon.material.mainTexture = icon;
	}
	
	/// <summary>
	/// Clears the active items list, then re-adds each filled slot's item in slot order and logs an
	/// "equipped item" event through Muneris for each; with nothing equipped the list ends empty.
	/// </summary>
	public void SaveItems()
	{
		// perform populate
		database.GetCurrentSaveState().activeItems.GetItems().Clear();
		foreach(GameItemButton g in itemButtons.GetItems())
		{
			if(g.GetItem() != null) {
				Muneris.LogEventParams(FlurryEventKeys.EQUIPPED_ITEM, "item", g.GetItem ().name);
				database.GetCurrentSaveState().activeItems.Add(g.GetItem());
			}
		}
	}
	
	/// <summary>
	/// Marks the whole count as active, removes the item from the inventory by name and appends it
	/// to the active items.
	/// </summary>
	public void ActivateItem(Inventory.InventoryItem item)
	{
		item.numActive = item.count;
		database.GetCurrentSaveState().inventory.Remove(item.name);
		database.GetCurrentSaveState().activeItems.Add(item);
	}
	
	
	/// <summary>
	/// Adds count back to the inventory entry of that name and refreshes its grid label; if no grid
	/// child has that name, only the data changes.
	/// </summary>
	public void RefundItem(string itemName, int count)
	{
		// refund everything
		Inventory.InventoryItem i = 
							database.GetCurrentSaveState().inventory.GetItem(itemName);
		i.count += count;
		Transform trans = itemButtonsHandle.transform.Find(itemName);
		if(trans)
			trans.Find("count").GetComponent<TextMesh>().text = 
			""+i.count;
	}
	
	/// <summary>
	/// This function testMesh is GUARANTEED not to overflow!
	/// </summary>
	public void SetText(TextMesh textMesh, string text, float lineLength)
	{
		if (string.IsNullOrEmpty(text))
		{
			textMesh.text = string.Empty;
		}
		else
		{
			// " "[0] is the space character, so consecutive spaces produce empty words.
			string[] words = text.Split(" "[0]);
			string line = string.Empty;
			for (int i=0; i<words.Length; i++)
			{
				string word = words[i].Trim();
				
				// Each word is appended and written to the mesh so that the renderer's bounds
				// measure the new width.
				if (i==0)
				{
					line = words[0];
					textMesh.text = line;
				}
				
				if (i>0)
				{
					line = line + " " + word;
					textMesh.text = line;
				}
				
				float textWidth =
					textMesh.renderer.bounds.size.x;
				if (textWidth > lineLength)
				{
					// On overflow the last word is cut off and put back after a line break.
					// Example: "a b" plus "c" too wide gives "a b \nc".
					line = line.Substring(0, line.Length - word.Length); 
					line = line + "\n" + word;
					textMesh.text = line;
				}
			}
		}
	}
	
	public override void Update()
	{
		base.Update();
        // Escape, which is also the Android back key in Unity, saves the equipped items and loads
        // scene 3.
        if (Input.GetKeyUp (KeyCode.Escape))
        {
        	SaveItems();
        	Application.LoadLevel((int)Scene.LEVEL_SELECTION);
        }
	}
	
}

/// <summary>
/// Ordered list of equip slots; the order decides which empty slot an item fills first.
/// </summary>
public class GameItemButtonGroup
{
	private List<GameItemButton> itemButtons = new List<GameItemButton>();
	
	// just add it randomly
	public bool AddGameItem(Inventory.InventoryItem item)
	{
		// Uses the item's pack size as the count.
		return AddGameItem(item, item.packContent);
	}
	
	// respect the count
	public bool AddGameItem(Inventory.InventoryItem item, int count)
	{
		// The scan stops at the first slot that is either empty or has the same name. An empty
		// slot before a same-named one therefore wins, and false means every slot holds a
		// different item.
		foreach(GameItemButton b in itemButtons)
		{
			if(b.item == null) {
				b.SetItem(item, count);
				return true;
			}
			else if(b.item.name == item.name)
			{
				b.AddToItemPack(item, count);
				return true;
			}
		}
		return false;
	}
	/// <summary>
	/// Returns true when at least one slot has no item.
	/// </summary>
	public bool AllFilled() {
		return (itemButtons.Find(delegate(GameItemButton obj) 
                  {
                      return (obj.item == null);
                  }))  == null ? false : true;
	}
	
	public void Add(GameItemButton itemButton)
	{
		itemButtons.Add(itemButton);
	}
	
	public void Add(GameItemButton itemButton, bool isActivatingItem)
	{
	}
	
	public void Add(GameItemButton itemButton, Inventory.InventoryItem item)
	{	
		itemButton.SetItem(item,item.count);
		Add(itemButton);
	}
	
	/// <summary>
	/// Puts the item in as active: numActive takes its count and its count becomes zero.
	/// </summary>
	public void Add(GameItemButton itemButton, Inventory.InventoryItem item, bool shouldBeTrue)
	{
		itemButton.ActivateItem(item,item.count);
		Add(itemButton);
	}
	
	public List<GameItemButton> GetItems()
	{
		return this.itemButtons;
	}
}

/// <summary>
/// Wraps one slot GameObject that has a "count" TextMesh child; a null item means the slot is
/// empty.
/// </summary>
[System.Serializable]
public class GameItemButton
{
	public GameObject gameObject;
	// null if no texture
	public Inventory.InventoryItem item;
	private TextMesh countText;
	
	/// <summary>
	/// The GameObject needs a "count" child with a TextMesh, or the lookup fails.
	/// </summary>
	public GameItemButton(GameObject go)
	{
		this.gameObject = go;
		this.countText = gameObject.transform.Find("count").GetComponent(typeof(TextMesh)) as TextMesh;
	}
	
	public GameItemButton(GameObject go, Inventory.InventoryItem item)
	{
		this.gameObject = go;
		this.countText = gameObject.transform.Find("count").GetComponent(typeof(TextMesh)) as TextMesh;
		SetItem(item);
	}
	
	/// <summary>
	/// The stored item is the caller's object, so setting count to packContent also changes it for
	/// any other holder of that object.
	/// </summary>
	public void SetItem( Inventory.InventoryItem item)
	{
		this.item = item;
		this.item.count = item.packContent;
		countText.text = ""+this.item.count;
		
		SetTexture(item.image);
	}
	
	// this is the count value and we need to strip it.
	public void SetItem( Inventory.InventoryItem item, int count)
	{
		this.item = item;
		this.item.count = count;
		countText.text = ""+this.item.count;
				SetTexture(item.image);
	}
	
	/// <summary>
	/// The label shows numActive, not the count, which is set to zero.
	/// </summary>
	public void ActivateItem( Inventory.InventoryItem item, int numActive)
	{
		this.item = item;
		this.item.numActive = numActive;
		item.count = 0;
		countText.text = ""+this.item.numActive;
				SetTexture(item.image);
	}
	
	public void AddToItemPack( Inventory.InventoryItem item) 
	{
		if(this.item == null) {
			SetItem(item);
			return;
		}
		this.item.count += item.packContent;
		countText.text = ""+this.item.count;
	}
	
	/// <summary>
	/// On an empty slot this acts like SetItem; otherwise it adds count to the stored item.
	/// Example: 2 held plus 3 gives 5.
	/// </summary>
	public void AddToItemPack( Inventory.InventoryItem item, int count) 
	{
		if(this.item == null) {
			SetItem(item,count);
			return;
		}
		this.item.count += count;
		countText.text = ""+this.item.count;
	}
	
	public Inventory.InventoryItem GetItem()
	{
		return item;
	}
	
	/// <summary>
	/// Clears the item and label and shows the "new_button" texture.
	/// </summary>
	public void RemoveItem()
	{
		item = null;
		countText.text = string.Empty;
		SetTexture("new_button");
	}
	
	public void SetTexture(string texture)
	{
		Texture2D icon;
		// Scene 8 loads icons from the premium folder; every other scene uses the normal folder.
		if(Application.loadedLevel == (int)Scene.PREMIUM_STORE) {
			icon=Resources.Load("items_icon_premium/"+texture) as Texture2D;
		} else {
			icon=Resources.Load("items_icon/"+texture) as Texture2D;
		}
		
		// A "rend" child is drawn when present and hidden when no icon loaded; otherwise the
		// button's own renderer shows the icon or the "new_button" fallback.
		Renderer rend = (gameObject.transform.Find("rend") == null ? null : 
			(gameObject.transform.Find("rend")).renderer);
		if(rend != null) {
			if(icon == null) {
				rend.enabled=false;
			} else {
				rend.enabled=true;
			}
		}
		if(rend == null) rend = gameObject.renderer;

		rend.material.mainTexture =  icon == null ? 
						Resources.Load("items_icon/new_button") as Texture2D
						: icon;
	}
	
	public void SetCountText()
	{
		this.countText = gameObject.transform.Find("count").GetComponent(typeof(TextMesh)) as TextMesh;
	}
	
	/// <summary>
	/// The count never goes below zero, and the label is refreshed either way.
	/// </summary>
	public void UseItem()
	{
		if( item.count > 0) item.count--;
		countText.text = ""+item.count;
	}
}

/// <summary>
/// Gives press feedback to the GameObject it sits on: with a texture set it swaps textures, and
/// without one it changes the material colour.
/// </summary>
public class ThreeDUIButton : UIViewController
{
	public Texture2D normalButton;
	public Texture2D highlightedButton; // <- a highlighted version of the normal button image
	
	/// <summary>
	/// Grey levels for up, down and disabled; lower values are darker.
	/// </summary>
	private Color keyUpColor = new Color(0.5f,0.5f,0.5f,1.0f);
	private Color keyDownColor = new Color(0.3f,0.3f,0.3f,1.0f);
	private Color disableColor = new Color(0.25f,0.25f,0.25f,1.0f);
	private bool pressed = false;
	
	public override void OnTouchBegan(UITouch touch)
	{
		GameObject result = raycastTouch(touch.position);
		if(result == gameObject)
		{
			keyDown();
		}
	}

	public override void OnTouchMoved(UITouch touch)
	{
		GameObject result = raycastTouch(touch.position);
		if(result == gameObject)
		{
			keyDown();
		}
	}


	/// <summary>
	/// Restores the up look and plays the "generic_button" clip only when a SoundManager instance
	/// exists.
	/// </summary>
	public override void OnTouchEnded(UITouch touch)
	{
		GameObject result = raycastTouch(touch.position);
		if(result == gameObject)
		{
			keyUp();
			if(SoundManager.GetInstance() != null) {
				SoundManager.GetInstance().PlayClip("generic_button");
			}
		}
		else if(pressed) // dragged off the button: it comes up, without the click
		{
			keyUp();
		}
	}
	
	private void keyDown()
	{
		pressed = true;
		if(highlightedButton == null) // no highlight? Lets just darken the color
		{
			renderer.material.color = keyDownColor;
		}else if(renderer.material.mainTexture != highlightedButton) // has a highlight texture? Change it up!
		{
			renderer.material.mainTexture = highlightedButton;
		}
	}
	private void keyUp()
	{
		pressed = false;
		// repeat of keydown
		if(normalButton == null)
		{
			renderer.material.color = keyUpColor;
		}else if(renderer.material.mainTexture != normalButton)
		{
			renderer.material.mainTexture = normalButton;
		}
	}
	
	/// <summary>
	/// Turns off the button's collider, which physics raycasts need to hit it, and darkens its
	/// material.
	/// </summary>
	public static void disableButton(GameObject btn)
	{
		btn.collider.enabled = false;
		btn.renderer.material.color = new Color(0.2f,0.2f,0.2f,1.0f);
	}
	
	/// <summary>
	/// Undoes disableButton, giving the button back its collider and the up colour.
	/// </summary>
	public static void enableButton(GameObject btn)
	{
		btn.collider.enabled = true;
		btn.renderer.material.color = new Color(0.5f,0.5f,0.5f,1.0f);
	}
	
}

/// <summary>
/// Routes taps on the title screen to scene loads, Muneris customer support, or the privacy policy
/// page opened in the browser.
/// </summary>
public class TitleViewController : UIViewController
{
	private const string PRIVACY_POLICY = "http://www.studio.example/privacy-policy-android/";
	
	public GameObject startButton;
	public GameObject settingsButton;
	public GameObject privacyPolicyButton;
    public GameObject contactUsButton;

	public override void OnTouchEnded(UITouch touch)
	{
		GameObject hit	= raycastTouch(touch.position);
		
		if(hit==null)
			return;
		
		if(hit==startButton)
		{
			Application.LoadLevel((int)Scene.MAP);
		}else if(hit==settingsButton)
		{
			Application.LoadLevel((int)Scene.SETTINGS);
		}else if(hit == contactUsButton) 
        {
            Muneris.ShowCustomerSupport();
        }
		else if(hit == privacyPolicyButton) {
			Application.OpenURL(PRIVACY_POLICY);
		}
		
	}
	
	public override void Update()
	{
		base.Update();
        if (Input.GetKeyUp (KeyCode.Escape))
        {
			// Escape shows a Muneris quit confirmation, and its answer is handled by
			// QuitAlertListener.
			Muneris.DisplayAlert("Quit Monster Smash", "Are you sure?",
				new QuitAlertListener(), "OK", "Cancel");
        }
	}
	
}

/// <summary>
/// Mutable copy of a Unity Touch that is passed to the controllers' touch handlers.
/// </summary>
public class UITouch
{
	public int fingerId;
	public int tapCount;
	public float deltaTime;
	public Vector2 position;
	public Vector2 deltaPosition;
	public TouchPhase phase;
	
	/// <summary>
	/// Copies every field from the given Touch, so one UITouch can be reused for each new touch.
	/// </summary>
	public void ConvertTouch(Touch touch)
	{
		this.fingerId=touch.fingerId;
		this.position = touch.position;
		this.deltaPosition = touch.deltaPosition;
		this.deltaTime = touch.deltaTime;
		this.tapCount = touch.tapCount;
		this.phase = touch.phase;
	}
}
