// The rules the features rest on, through the game's own classes as the host joins them: unlocking,
// best and endless scores, the save file, rooms, drop chances, equip and refund, prices and
// balances, rate-us timing, paid purchases, volume sliders.
using System.IO;
using System.Linq;
using System.Xml;
using UnityEngine;
using Xunit;
using static Harness;

public class RulesTests
{
	// The billing answer a paid store gives: success sent to the InAppManager object.
	class PaidBilling : Muneris.Billing
	{
		public override void RequestPurchase(string product)
		{
			GameObject.Find("InAppManager").SendMessage("onPurchaseSucceeded", product);
		}
	}

	static Inventory.InventoryItem Owned(string name) { return Harness.State.inventory.GetItem(name); }
	static string SaveFile(Harness h) { return File.ReadAllText(Path.Combine(h.Data, "Save.xml")); }

	// Level n opens once level n-1 of the same stage has any score (0 counts, -1 is none); a
	// stage's level 1 opens once the previous stage's threshold level (10, 15, 20) is scored.
	[Fact]
	public void LevelAndStageUnlocking()
	{
		new Harness();
		AppManager app = Harness.App;
		Assert.Equal(-1, app.GetScore(Stage.BEDROOM, 1));
		Assert.True(app.IsLevelUnlock(Stage.BEDROOM, 1));
		Assert.False(app.IsLevelUnlock(Stage.BEDROOM, 2));
		Assert.True(app.IsLevelUnlock(Stage.BACKYARD, 1));

		app.SaveScore(Stage.BEDROOM, 1, 0);
		Assert.True(app.IsLevelUnlock(Stage.BEDROOM, 2));
		Assert.False(app.IsLevelUnlock(Stage.BEDROOM, 3));
		Assert.False(app.IsLevelUnlock(Stage.LINEN, 2)); // scores are per stage

		var next = new[] { (Stage.BEDROOM, Stage.LINEN, 10), (Stage.LINEN, Stage.ATTIC, 15), (Stage.ATTIC, Stage.BASEMENT, 20) };
		foreach (var (prev, stage, threshold) in next)
		{
			Assert.False(app.IsLevelUnlock(stage, 1));
			app.SaveScore(prev, threshold - 1, 50);
			Assert.False(app.IsLevelUnlock(stage, 1)); // the level before the threshold is not enough
			app.SaveScore(prev, threshold, 50);
			Assert.True(app.IsLevelUnlock(stage, 1));
		}
	}

	// Only a higher score replaces the stored one; any score, even 0, beats the -1 default; each
	// level of each stage keeps its own.
	[Fact]
	public void BestScoreKept()
	{
		new Harness();
		AppManager app = Harness.App;
		app.SaveScore(Stage.LINEN, 3, 0);
		Assert.Equal(0, app.GetScore(Stage.LINEN, 3));
		app.SaveScore(Stage.LINEN, 3, 120);
		Assert.Equal(120, app.GetScore(Stage.LINEN, 3));
		app.SaveScore(Stage.LINEN, 3, 119);
		Assert.Equal(120, app.GetScore(Stage.LINEN, 3));
		app.SaveScore(Stage.LINEN, 3, 120);
		Assert.Equal(120, app.GetScore(Stage.LINEN, 3));
		Assert.Equal(-1, app.GetScore(Stage.LINEN, 4));
		Assert.Equal(-1, app.GetScore(Stage.ATTIC, 3));
	}

	// Three endless slots, highest first: a new score goes in its place and shifts the lower ones
	// down (the last drops), a score already in the table is not added twice, a lower one than a
	// full table is dropped; a fresh install reads {-1, -1, -1}.
	[Fact]
	public void EndlessTopThree()
	{
		new Harness();
		AppManager app = Harness.App;
		Assert.Equal(new[] { -1, -1, -1 }, app.GetEndlessModeScores());
		app.SaveEndlessModeScore(300);
		Assert.Equal(new[] { 300, -1, -1 }, app.GetEndlessModeScores());
		app.SaveEndlessModeScore(500);
		Assert.Equal(new[] { 500, 300, -1 }, app.GetEndlessModeScores());
		app.SaveEndlessModeScore(300);
		Assert.Equal(new[] { 500, 300, -1 }, app.GetEndlessModeScores());
		app.SaveEndlessModeScore(400);
		Assert.Equal(new[] { 500, 400, 300 }, app.GetEndlessModeScores());
		app.SaveEndlessModeScore(100);
		Assert.Equal(new[] { 500, 400, 300 }, app.GetEndlessModeScores());
		app.SaveEndlessModeScore(600);
		Assert.Equal(new[] { 600, 500, 400 }, app.GetEndlessModeScores());
	}

	// A new game owns 3 of each non-currency item and has nothing equipped; going to the background
	// writes Save.xml; a removed item stays removed and the equipped items come back at launch.
	[Fact]
	public void SaveFileRoundTrip()
	{
		Harness h = new Harness();
		Database.SaveState s = Harness.State;
		Assert.Equal(9, s.inventory.GetItems().Count);
		Assert.All(s.inventory.GetItems(), i => Assert.Equal(3, i.count));
		Assert.Empty(s.activeItems.GetItems());

		s.inventory.Coin = 123;
		s.inventory.Remove("FastPaddle");
		Inventory.InventoryItem fire = Owned("BallModFireball");
		s.activeItems.Add(new Inventory.InventoryItem(fire.name, 2, fire.itemType, fire.image, fire.title,
			fire.priceCoin, fire.pricePremiumCoin, fire.packContent, fire.probability, fire.description));
		EngineHost.Pause(true);
		Assert.True(File.Exists(Path.Combine(h.Data, "Save.xml"))); // saved on going to the background
		EngineHost.Pause(false);
		h.Relaunch();
		Assert.Null(Owned("FastPaddle"));
		Assert.Equal(8, Harness.State.inventory.GetItems().Count);
		Inventory.InventoryItem active = Assert.Single(Harness.State.activeItems.GetItems());
		Assert.Equal((fire.name, 2, fire.image), (active.name, active.count, active.image));
	}

	// A room skips an enemy of unknown name, with a warning, and keeps the others in their cells.
	[Fact]
	public void RoomSkipsUnknownEnemy()
	{
		Harness h = new Harness();
		string xml = "<room name=\"Test\"><enemy name=\"blurg\" x=\"1\" y=\"2\"/>"
			+ "<enemy name=\"nosuch\" x=\"3\" y=\"0\"/><enemy name=\"gristlely\" x=\"9\" y=\"5\"/></room>";
		RoomDef room = Harness.App.GetDatabase().ReadRoom(XmlReader.Create(new StringReader(xml)));
		Assert.Equal(new[] { "blurg", "gristlely" }, room.monsters.Select(e => e.monster.name));
		Assert.Equal((9, 5), (room.monsters[1].x, room.monsters[1].y));
		Assert.Contains("warning: enemy name: nosuch", h.Output);
	}

	// randomItemName walks the running sum of the drop chances with a strict <, so a draw equal to
	// the first item's chance belongs to the second item.
	[Fact]
	public void DropChanceBoundary()
	{
		new Harness();
		Store store = Harness.App.GetDatabase().store;
		Inventory.InventoryItem[] items = store.GetItems().Values.ToArray();
		Assert.Equal(items[1].name, store.randomItemName(items[0].probability));
	}

	// Item store: nothing moves at count 0, a second lot of an equipped item stacks onto its slot,
	// another item takes the next slot; a slot's "remove" or the slot itself refunds its count, an
	// empty slot refunds nothing, a freed first slot is taken first; the slots come back after
	// leaving the store.
	[Fact]
	public void EquipStackAndRefund()
	{
		Harness h = new Harness();
		Owned("BallModMultiball").count = 0; // all used up
		h.ToLevels("BEDROOM").Do("tap Level1/LevelButton", "wait 0.1", "tap ItemButtons/LongPaddle/set", "tap ItemButtons/BallModMultiball/set");
		Assert.Equal("", Harness.Text("GameItemButtons/Button1/count"));
		Owned("LongPaddle").count = 2; // two more bought
		h.Do("tap ItemButtons/LongPaddle/set", "tap ItemButtons/ExtraLife/set");
		Assert.Equal("5", Harness.Text("GameItemButtons/Button0/count"));
		Assert.Equal("3", Harness.Text("GameItemButtons/Button1/count"));

		Owned("LongPaddle").count = 1; // one more bought while five are equipped
		h.Do("tap GameItemButtons/Button0/remove");
		Assert.Equal(6, Owned("LongPaddle").count);
		Assert.Equal("6", Harness.Text("ItemButtons/LongPaddle/count"));
		Assert.Equal("", Harness.Text("GameItemButtons/Button0/count"));
		h.Do("tap GameItemButtons/Button0");
		Assert.Equal(6, Owned("LongPaddle").count);
		h.Do("tap ItemButtons/BallModBombball/set");
		Assert.Equal("3", Harness.Text("GameItemButtons/Button0/count"));

		h.Do("tap MapButton", "wait 0.1", "tap Level1/LevelButton", "wait 0.1");
		Assert.Equal("3", Harness.Text("GameItemButtons/Button1/count"));
		h.Do("tap GameItemButtons/Button1");
		Assert.Equal(3, Owned("ExtraLife").count);
	}

	// Premium store confirm popup: an item with no coin price (ExtraLife) gets the candies-only
	// layout (no coin price or "or", the candy price centred, a long purchase button), and the next
	// item in the same visit gets the two-currency layout back; a currency's button is disabled
	// when its balance is below the price, equal is enough, and buying takes the price from it.
	[Fact]
	public void AffordabilityAndCandiesOnlyLayout()
	{
		Harness h = new Harness();
		Harness.State.inventory.Coin = 29; // LongPaddle: 30 caps or 3 candies
		Harness.State.inventory.PremiumCoin = 3;
		h.Do("tap Handle/StartButton", "wait 0.1", "tap Map/PremiumStoreButton", "wait 0.1", "tap ForSaleButtons/ExtraLife/buy");
		Assert.False(Shown("BottleCapOkButton"));
		Assert.False(Shown("ConfirmPurchase/Or"));
		GameObject candy = GameObject.Find("CandyOkButton");
		Transform candyPrice = GameObject.Find("PremiumCoinsPrice").transform;
		Assert.Equal((8f, 0f), (candy.transform.localScale.x, candyPrice.localPosition.x));
		Assert.Equal("purchase_long", candy.renderer.material.mainTexture.name);
		Assert.False(candy.collider.enabled); // 10 candies needed, 3 held

		h.Do("tap CancelButton", "tap ForSaleButtons/LongPaddle/buy");
		Assert.True(Shown("ConfirmPurchase/Or"));
		Assert.Equal((4f, 6f), (candy.transform.localScale.x, candyPrice.localPosition.x));
		Assert.Equal("purchase_short", candy.renderer.material.mainTexture.name);
		Assert.True(candy.collider.enabled); // 3 candies held, enabled again
		Assert.False(GameObject.Find("BottleCapOkButton").collider.enabled);

		h.Do("tap CancelButton", "tap MapButton", "wait 0.1");
		Harness.State.inventory.Coin = 30;
		h.Do("tap Map/PremiumStoreButton", "wait 0.1", "tap ForSaleButtons/LongPaddle/buy", "tap BottleCapOkButton", "wait 0.3");
		Assert.Equal((0, 3), (Harness.State.inventory.Coin, Harness.State.inventory.PremiumCoin));
	}

	// Rate-us: not due while BEDROOM level 11 is closed; after "not now" it comes back once 10 play
	// loads are counted while BEDROOM level 10 is open; "never" stops it for good.
	[Fact]
	public void RateUsTiming()
	{
		Harness h = new Harness();
		for (int level = 1; level <= 9; level++) Harness.App.SaveScore(Stage.BEDROOM, level, 10);
		h.ToLevels("BEDROOM");
		Assert.False(Shown("RateUs"));
		Harness.App.SaveScore(Stage.BEDROOM, 10, 10);
		h.Do("key Escape", "wait 0.1", "tap Map/BEDROOM", "wait 0.1", "tap RateUs/NotNowButton", "wait 0.1");
		h.Do("key Escape", "wait 0.1", "tap Map/BEDROOM", "wait 0.1");
		Assert.False(Shown("RateUs"));
		for (int play = 1; play <= 10; play++)
		{
			h.Do("wait 0.1");
			Application.LoadLevel(4);
			h.Do("wait 0.1");
			Application.LoadLevel(3);
			h.Do("wait 0.1");
			Assert.Equal(play == 10, Shown("RateUs"));
		}
		h.Do("tap RateUs/NeverButton", "wait 0.1");
		h.Relaunch(); // the count starts over, and level 11 is open: only the flag keeps it away
		h.ToLevels("BEDROOM");
		Assert.False(Shown("RateUs"));
	}

	// A paid purchase credits the product's quantity to its currency (caps 1000, candies 10),
	// writes Save.xml and updates that currency's label.
	[Fact]
	public void PurchaseSuccessCredits()
	{
		Harness h = new Harness();
		Muneris.billing = new PaidBilling();
		h.Do("tap Handle/StartButton", "wait 0.1", "tap Map/CurrencyButton", "wait 0.1");
		h.Do("tap capsnormal/Button", "tap ConfirmPurchase/OkButton", "wait 0.3", "alert OK");
		Assert.Equal((1000, 0), (Harness.State.inventory.Coin, Harness.State.inventory.PremiumCoin));
		Assert.Equal("x 1000", Harness.Text("CoinsHandle/TextCoins"));
		Assert.Contains("<coins value=\"1000\"", SaveFile(h));
		h.Do("tap candynormal/Button", "tap ConfirmPurchase/OkButton", "wait 0.3", "alert OK");
		Assert.Equal((1000, 10), (Harness.State.inventory.Coin, Harness.State.inventory.PremiumCoin));
		Assert.Equal("x 10", Harness.Text("CoinsHandle/TextPremiumCoins"));
		Assert.Contains("<pcoins value=\"10\"", SaveFile(h));
		Assert.Contains("sdk: DisplayAlert Purchase Successful | 10 Candies", h.Output);
	}

	// Volume sliders: the settings screen puts each knob at its saved volume (full when none is
	// saved) between MinPos and MaxPos, and a drag beyond an end stops there.
	[Fact]
	public void SliderValueMapping()
	{
		Harness h = new Harness();
		PlayerPrefs.SetFloat("bgmVol", 0.25f);
		h.Do("tap Handle/SettingsButton", "wait 0.1");
		Transform knob = GameObject.Find("MusicSlider/Knob").transform;
		Assert.Equal(-3.5f, knob.position.x, 3);
		Assert.Equal(7f, GameObject.Find("SoundSlider/Knob").transform.position.x, 3);
		h.Do("drag MusicSlider/Knob -7.8 6");
		Assert.Equal(-7f, knob.position.x, 3);
		Assert.Equal(0f, SoundManager.GetInstance().GetBGMVolume(), 3);
	}
}
