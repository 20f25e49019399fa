// The host's scenes 5 to 8: the item store before play, currency, settings and the premium store.
// Camera 20 units above, orthographicSize 20: the screen spans x -12..12 and z -20..20 (20 px a
// unit). Screen objects lie at y 0, their parts at y 1, popups at y 5 and up over a backdrop.
using UnityEngine;

public static partial class Scenes
{
	// The balance labels AppManager updates: CoinsHandle/TextCoins and CoinsHandle/TextPremiumCoins.
	static void StoreCoins(out TextMesh textCoins, out TextMesh textPremiumCoins)
	{
		GameObject coins = Obj("CoinsHandle", null, 0, 0, 17);
		textCoins = Text("TextCoins", coins, -5, 1, 17);
		textPremiumCoins = Text("TextPremiumCoins", coins, 3, 1, 17);
	}

	// Scene 5, the item store before play: owned items in a 4x3 grid (tap for details, "set" equips),
	// four equip slots ("remove" or the slot refunds), OK starts play.
	static void ItemStore()
	{
		MainCamera(0, 20, 0, 20);
		StoreViewController store = Add<StoreViewController>(Obj("StoreViewController", null, 0, 0, 0));
		StoreCoins(out store.textCoins, out store.textPremiumCoins);
		store.mapButton = Button("MapButton", null, -10, 0, 17);
		store.settingsButton = Button("SettingsButton", null, 10, 0, 17);
		store.currencyButton = Button("CurrencyButton", null, -6, 0, 13, 4);
		store.premiumStoreButton = Button("PremiumStoreButton", null, 6, 0, 13, 4);
		// Grid cells are named ButtonN until Start renames them after their items.
		store.itemButtonsHandle = Obj("ItemButtons", null, 0, 0, 4);
		for (int i = 0; i < 12; i++)
		{
			float x = -7.5f + 5 * (i % 4), z = 9 - 5 * (i / 4);
			GameObject button = Sprite("Button" + i, store.itemButtonsHandle, x, 0, z, 4, 4);
			Text("count", button, x - 1, 1, z - 1.5f);
			Button("set", button, x + 1.4f, 1, z - 1.4f, 0.35f, 0.35f);
		}
		// The chosen item's details; 17 units (the script's line length) hold 34 characters.
		store.currentItemIcon = Add<MeshRenderer>(Obj("ItemIcon", null, -9, 0, -6, 3, 3));
		store.currentItemQuantity = Text("ItemQuantity", null, -9, 1, -8.5f);
		store.currentItemDescription = Text("ItemDescription", null, 2, 1, -6);
		store.gameItemButtonsHandle = Obj("GameItemButtons", null, 0, 0, -12);
		for (int i = 0; i < 4; i++)
		{
			float x = -7.5f + 5 * i;
			GameObject slot = Sprite("Button" + i, store.gameItemButtonsHandle, x, 0, -12, 4, 4);
			Text("count", slot, x - 1, 1, -13.5f);
			Button("remove", slot, x + 1.4f, 1, -10.6f, 0.35f, 0.35f);
		}
		store.okButton = Button("OkButton", null, 0, 0, -17, 6, 3);
	}

	// Scene 6, currency: a product tile per InAppManager key with its "Button" (confirm popup, OK asks
	// billing), free candy (offers), other screens, back.
	static void Currency()
	{
		MainCamera(0, 20, 0, 20);
		CurrencyViewController currency = Add<CurrencyViewController>(Obj("CurrencyViewController", null, 0, 0, 0));
		StoreCoins(out currency.textCoins, out currency.textPremiumCoins);
		currency.backButton = Button("BackButton", null, -10, 0, 17);
		currency.settingsButton = Button("SettingsButton", null, 10, 0, 17);
		currency.freeCandyButton = Button("FreeCandyButton", null, -6, 0, 13, 4);
		currency.premiumStoreButton = Button("PremiumStoreButton", null, 6, 0, 13, 4);
		string[] keys = { "candynormal", "candybig", "candyhuge", "candysuper", "capsnormal", "capsbig", "capshuge", "capssuper" };
		currency.productButtons = new GameObject[keys.Length];
		for (int i = 0; i < keys.Length; i++)
		{
			float x = i < 4 ? -6 : 6, z = 8 - 5 * (i % 4);
			GameObject tile = Obj(keys[i], null, x - 2, 0, z);
			Add<MeshRenderer>(tile).material.mainTexture = Tex(keys[i]);
			currency.productButtons[i] = Button("Button", tile, x + 2, 1, z);
		}
		// The popup is built after the controller, so the controller's Update sees it open first
		// and leaves Escape to it.
		GameObject popup = Obj("ConfirmPurchase", null, 0, 5, 0);
		Sprite("Backdrop", popup, 0, 5, 0, 24, 40);
		ConfirmInAppPurchaseViewController confirm = Add<ConfirmInAppPurchaseViewController>(popup);
		confirm.icon = Add<MeshRenderer>(Obj("Icon", popup, -4, 6, 4, 4, 4));
		confirm.currencyIcon = Add<MeshRenderer>(Obj("CurrencyIcon", popup, 2, 6, 4, 2, 2));
		confirm.itemQty = Text("Quantity", popup, 5, 6, 4);
		confirm.candyIcon = Tex("candy_icon");
		confirm.bottlecapIcon = Tex("bottlecap_icon");
		confirm.okButton = Button("OkButton", popup, -4, 6, -3, 5, 3);
		confirm.cancelButton = Button("CancelButton", popup, 4, 6, -3, 5, 3);
		currency.popup = confirm;
		popup.SetActiveRecursively(false);
	}

	// Scene 7, settings: music and sound sliders (drag the Knob along its bar), more apps, back.
	static void Settings()
	{
		MainCamera(0, 20, 0, 20);
		SettingsViewController settings = Add<SettingsViewController>(Obj("SettingsViewController", null, 0, 0, 0));
		settings.backButton = Button("BackButton", null, -10, 0, 17);
		settings.moreAppsButton = Button("MoreAppsButton", null, 0, 0, -12, 6, 3);
		string[] names = { "MusicSlider", "SoundSlider" };
		for (int i = 0; i < 2; i++)
		{
			float z = 6 - 8 * i;
			Text(names[i].Replace("Slider", "Label"), null, -8, 1, z + 2.5f, i == 0 ? "Music" : "Sound");
			// The bar (16 x 2) takes moves off the knob; the knob runs between MinPos and MaxPos.
			GameObject bar = Sprite(names[i], null, 0, 0, z, 16, 2);
			Obj("MinPos", bar, -7, 0, z);
			Obj("MaxPos", bar, 7, 0, z);
			GameObject knob = Sprite("Knob", bar, 7, 1, z, 2f / 16, 1);
			Add<BGMSlider>(knob).audioType = i == 0 ? BGMSlider.AudioType.BGM : BGMSlider.AudioType.SFX;
		}
	}

	// Scene 8, premium store: items for sale in a 4x3 grid with pack size, owned count and "buy"
	// (confirm popup with a button per currency), other screens, back.
	static void PremiumStore()
	{
		MainCamera(0, 20, 0, 20);
		PremiumStoreViewController store = Add<PremiumStoreViewController>(Obj("PremiumStoreViewController", null, 0, 0, 0));
		StoreCoins(out store.textCoins, out store.textPremiumCoins);
		store.mapButton = Button("MapButton", null, -10, 0, 17);
		store.settingsButton = Button("SettingsButton", null, 10, 0, 17);
		store.freeCandyButton = Button("FreeCandyButton", null, -6, 0, 13, 4);
		store.currencyButton = Button("CurrencyButton", null, 6, 0, 13, 4);
		// Cells are named ButtonN until Start renames them after the items for sale.
		store.itemButtonsHandle = Obj("ForSaleButtons", null, 0, 0, 0);
		for (int i = 0; i < 12; i++)
		{
			float x = -7.5f + 5 * (i % 4), z = 7 - 6 * (i / 4);
			GameObject button = Sprite("Button" + i, store.itemButtonsHandle, x, 0, z, 4, 4);
			Text("packCount", button, x - 1, 1, z + 1.5f);
			Text("inventoryCount", button, x - 1, 1, z - 1.5f);
			Button("buy", button, x, 1, z - 2.6f, 0.75f, 0.3f);
		}
		// The popup, built after the controller (see Currency). Each currency's price and button
		// sit in its handle; Set moves the candy handle and resizes its button.
		GameObject popup = Obj("ConfirmPurchase", null, 0, 5, 0);
		Sprite("Backdrop", popup, 0, 5, 0, 24, 40);
		ConfirmPurchaseViewController confirm = Add<ConfirmPurchaseViewController>(popup);
		confirm.controller = store;
		confirm.icon = Add<MeshRenderer>(Obj("Icon", popup, -7, 6, 8, 4, 4));
		confirm.itemName = Text("ItemName", popup, 2, 6, 9);
		// 13 units (the script's line length) hold 26 characters.
		confirm.itemDescription = Text("ItemDescription", popup, 2, 6, 5);
		confirm.coinsHandle = Obj("CoinsPrice", popup, -6, 6, -2);
		Add<MeshRenderer>(Obj("BottleCapIcon", confirm.coinsHandle, -7, 6, -1, 1.5f, 1.5f)).material.mainTexture = Tex("bottlecap_icon");
		confirm.amountCoins = Text("AmountCoins", confirm.coinsHandle, -5, 6, -1);
		confirm.bottleCapOkButton = Button("BottleCapOkButton", confirm.coinsHandle, -6, 6, -4, 4, 2);
		confirm.or = Text("Or", popup, 0, 6, -2, "or").gameObject;
		confirm.premiumCoinsHandle = Obj("PremiumCoinsPrice", popup, 6, 6, -2);
		Add<MeshRenderer>(Obj("CandyIcon", confirm.premiumCoinsHandle, 5, 6, -1, 1.5f, 1.5f)).material.mainTexture = Tex("candy_icon");
		confirm.amountPremiumCoins = Text("AmountPremiumCoins", confirm.premiumCoinsHandle, 7, 6, -1);
		confirm.candyOkButton = Button("CandyOkButton", confirm.premiumCoinsHandle, 6, 6, -4, 4, 2);
		confirm.doubleCurrencyCandyX = 6;
		confirm.singleCurrencyCandyX = 0;
		confirm.shortPurchaseScaleX = 4;
		confirm.longPurchaseScaleX = 8;
		confirm.shortPurchaseTexture = Tex("purchase_short");
		confirm.longPurchaseTexture = Tex("purchase_long");
		confirm.cancelButton = Button("CancelButton", popup, 0, 6, -9, 5, 2);
		store.confirmPopup = confirm;
		popup.SetActiveRecursively(false);
	}
}
