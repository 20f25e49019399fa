// The rules the jobs rest on, through the game's own classes as the host joins them: unlocking,
// best and endless scores, the save file, data and rooms, drop chances, equip and refund, prices
// and balances, rate-us timing, purchases and credits, volume sliders.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml;
using UnityEngine;
using Xunit;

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
	static bool Shown(string path) { return GameObject.Find(path) != null; }
	static string SaveFile(Harness h) { return File.ReadAllText(Path.Combine(h.Data, "Save.xml")); }
	// Title -> map -> a stage's level selection.
	static Harness ToLevels(Harness h, string stage)
	{
		return h.Do("tap Handle/StartButton", "wait 0.1", "tap Map/" + stage, "wait 0.1");
	}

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
	// level keeps its own, in PlayerPrefs across a relaunch.
	[Fact]
	public void BestScoreKept()
	{
		Harness h = new Harness();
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
		h.Relaunch();
		Assert.Equal(120, Harness.App.GetScore(Stage.LINEN, 3));
	}

	// Three endless slots, highest first: a new score goes in its place and shifts the lower ones
	// down (the last drops), a score already in the table is not added twice, a lower one than a
	// full table is dropped; a fresh install reads {-1, -1, -1}.
	[Fact]
	public void EndlessTopThree()
	{
		Harness h = new Harness();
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
		app.SaveEndlessModeScore(500);
		Assert.Equal(new[] { 500, 400, 300 }, app.GetEndlessModeScores());
		app.SaveEndlessModeScore(600);
		Assert.Equal(new[] { 600, 500, 400 }, app.GetEndlessModeScores());
		h.Relaunch();
		Assert.Equal(new[] { 600, 500, 400 }, Harness.App.GetEndlessModeScores());
	}

	// A new game owns 3 of each non-currency item; the state is written to Save.xml on each scene
	// load and on every second pause callback, and read back, with equipped items, at launch.
	[Fact]
	public void SaveFileRoundTrip()
	{
		Harness h = new Harness();
		Database.SaveState s = Harness.State;
		Assert.Equal(9, s.inventory.GetItems().Count);
		Assert.All(s.inventory.GetItems(), i => Assert.Equal(3, i.count));
		Assert.Equal(0, s.inventory.Coin);
		Assert.Empty(s.activeItems.GetItems());

		s.inventory.Coin = 123;
		s.inventory.PremiumCoin = 45;
		Owned("LongPaddle").count = 7;
		s.inventory.Remove("FastPaddle");
		Inventory.InventoryItem fire = Owned("BallModFireball");
		s.activeItems.Add(new Inventory.InventoryItem(fire.name, 2, fire.itemType, fire.image, fire.title,
			fire.priceCoin, fire.pricePremiumCoin, fire.packContent, fire.probability, fire.description));
		EngineHost.Pause(true);
		Assert.DoesNotContain("\"123\"", File.Exists(Path.Combine(h.Data, "Save.xml")) ? SaveFile(h) : "");
		EngineHost.Pause(false);
		Assert.Contains("<coins value=\"123\"", SaveFile(h));
		s.inventory.Coin = 124;
		h.Do("tap Handle/StartButton", "wait 0.1");
		Assert.Contains("<coins value=\"124\"", SaveFile(h));

		h.Relaunch();
		s = Harness.State;
		Assert.Equal(124, s.inventory.Coin);
		Assert.Equal(45, s.inventory.PremiumCoin);
		Assert.Equal(7, Owned("LongPaddle").count);
		Assert.Equal(3, Owned("ExtraLife").count);
		Assert.Null(Owned("FastPaddle"));
		Assert.Equal(8, s.inventory.GetItems().Count);
		Inventory.InventoryItem active = Assert.Single(s.activeItems.GetItems());
		Assert.Equal("BallModFireball", active.name);
		Assert.Equal(2, active.count);
		Assert.Equal(fire.image, active.image);
	}

	// Data.xml gives every monster its fields and behaviour class, and the store its items; a room
	// skips an enemy of unknown name with a warning; all 80 rooms load every enemy on the grid
	// (larger monsters included, no overlaps), each monster first met at its tutorial's level.
	[Fact]
	public void DataAndRooms()
	{
		Harness h = new Harness();
		BreakoutDatabase db = Harness.App.GetDatabase();
		var classes = new Dictionary<string, Type> {
			{ "blurg", typeof(MonsterBlurg) }, { "gristlely", typeof(MonsterGristlely) },
			{ "jellyjug", typeof(MonsterJellyjug) }, { "stickyicky", typeof(MonsterStickyIcky) },
			{ "crustychops", typeof(MonsterCrustyChops) }, { "bigblurg", typeof(MonsterBigBlurg) },
			{ "ghoulish", typeof(MonsterGhoulish) }, { "boogerboss", typeof(MonsterBoogerBoss) } };
		foreach (var c in classes)
		{
			Monster m = db.GetMonster(c.Key);
			Assert.Equal(c.Key, m.name);
			Assert.IsType(c.Value, m.beh);
			Assert.False(string.IsNullOrEmpty(m.description));
			Assert.True(m.standardHP >= 1 && m.fireballHP >= 1 && m.bombballHP >= 1);
		}
		Assert.Equal(1, db.GetMonster("ghoulish").standardHP);
		Assert.Equal(1, db.GetMonster("stickyicky").standardHP);
		Assert.Equal(2, db.GetMonster("gristlely").standardHP);
		Assert.Equal((2, 1), (db.GetMonster("bigblurg").sizeX, db.GetMonster("bigblurg").sizeY));
		Assert.Equal((2, 2), (db.GetMonster("boogerboss").sizeX, db.GetMonster("boogerboss").sizeY));
		Assert.Equal(11, db.store.GetItems().Count);
		Assert.Equal(Inventory.ItemType.CURRENCY, db.store.GetItem("premiumCoins").itemType);
		Assert.Equal(10, db.store.GetItem("ExtraLife").pricePremiumCoin);

		string xml = "<room name=\"Test\"><enemy name=\"blurg\" x=\"1\" y=\"2\"/>"
			+ "<enemy name=\"nosuch\" x=\"3\" y=\"0\"/><enemy name=\"gristlely\" x=\"9\" y=\"5\"/></room>";
		RoomDef room = db.ReadRoom(XmlReader.Create(new StringReader(xml)));
		Assert.Equal("Test", room.name);
		Assert.Equal(new[] { "blurg", "gristlely" }, room.monsters.Select(e => e.monster.name));
		Assert.Equal((9, 5), (room.monsters[1].x, room.monsters[1].y));
		Assert.Contains("warning: enemy name: nosuch", h.Output);

		var tutorials = new Dictionary<string, string> {
			{ "blurg", "BEDROOM_1" }, { "gristlely", "BEDROOM_5" }, { "jellyjug", "BEDROOM_12" },
			{ "stickyicky", "LINEN_5" }, { "crustychops", "LINEN_15" }, { "bigblurg", "ATTIC_8" },
			{ "ghoulish", "ATTIC_18" }, { "boogerboss", "BASEMENT_15" } };
		var firstSeen = new Dictionary<string, string>();
		foreach (string stage in new[] { "BEDROOM", "LINEN", "ATTIC", "BASEMENT" })
			for (int level = 1; level <= 20; level++)
			{
				string name = stage + "_" + level;
				string text = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", stage, name + ".xml"));
				room = db.ReadRoomFromFile(stage + "/" + name);
				Assert.Equal(name, room.name);
				Assert.Equal(Regex.Matches(text, "<enemy ").Count, room.monsters.Count);
				Assert.InRange(room.monsters.Count, 3, 12);
				var cells = new HashSet<(int, int)>();
				foreach (RoomMonsterEntry e in room.monsters)
				{
					for (int dx = 0; dx < e.monster.sizeX; dx++)
						for (int dy = 0; dy < e.monster.sizeY; dy++)
							Assert.True(cells.Add((e.x + dx, e.y + dy)), name + " overlaps at " + (e.x + dx) + "," + (e.y + dy));
					Assert.InRange(e.x, 0, 10 - e.monster.sizeX);
					Assert.InRange(e.y, 0, 6 - e.monster.sizeY);
					if (!firstSeen.ContainsKey(e.monster.name)) firstSeen[e.monster.name] = name;
				}
			}
		Assert.Equal(tutorials.OrderBy(p => p.Key), firstSeen.OrderBy(p => p.Key));
		Assert.Single(Regex.Matches(h.Output, "warning: enemy name"));
	}

	// Drop chances add up to exactly 1; randomItemName walks the running sum with a strict <, so
	// a boundary value belongs to the next item and 1.0 or more gives null.
	[Fact]
	public void StoreProbabilities()
	{
		new Harness();
		Store store = Harness.App.GetDatabase().store;
		Assert.Equal(1.0, store.GetItems().Values.Sum(i => (double)i.probability), 6);
		List<Inventory.InventoryItem> items = store.GetItems().Values.ToList();
		float sum = 0;
		for (int i = 0; i < items.Count; i++)
		{
			Assert.Equal(items[i].name, store.randomItemName(sum));
			sum += items[i].probability;
			Assert.Equal(items[i].name, store.randomItemName(sum - 0.001f));
		}
		Assert.Null(store.randomItemName(1.0f));
		Assert.Null(store.randomItemName(1.5f));
	}

	// Item store: "set" moves an item's whole count into the first free slot, a second lot of the
	// same item stacks onto its slot, another item takes the next slot, nothing moves at count 0;
	// a slot or its "remove" refunds its count; leaving saves the slots as the active items, and
	// they come back in their slots.
	[Fact]
	public void EquipStackAndRefund()
	{
		Harness h = new Harness();
		Owned("BallModMultiball").count = 0; // all used up
		ToLevels(h, "BEDROOM").Do("tap Level1/LevelButton", "wait 0.1");
		Assert.Equal(5, Application.loadedLevel);
		h.Do("tap ItemButtons/LongPaddle/set");
		Assert.Equal("3", Harness.Text("GameItemButtons/Button0/count"));
		Assert.Equal(0, Owned("LongPaddle").count);
		Assert.Equal("0", Harness.Text("ItemButtons/LongPaddle/count"));
		h.Do("tap ItemButtons/BallModMultiball/set"); // none owned: no slot taken
		Assert.Equal("", Harness.Text("GameItemButtons/Button1/count"));
		Owned("LongPaddle").count = 2; // two more bought
		h.Do("tap ItemButtons/LongPaddle/set");
		Assert.Equal("5", Harness.Text("GameItemButtons/Button0/count"));
		Assert.Equal("", Harness.Text("GameItemButtons/Button1/count"));
		h.Do("tap ItemButtons/ExtraLife/set");
		Assert.Equal("3", Harness.Text("GameItemButtons/Button1/count"));
		Assert.Equal("5", Harness.Text("GameItemButtons/Button0/count"));

		Owned("LongPaddle").count = 1; // one more bought while five are equipped
		h.Do("tap GameItemButtons/Button0/remove");
		Assert.Equal(6, Owned("LongPaddle").count);
		Assert.Equal("6", Harness.Text("ItemButtons/LongPaddle/count"));
		Assert.Equal("", Harness.Text("GameItemButtons/Button0/count"));
		h.Do("tap GameItemButtons/Button0"); // an empty slot refunds nothing
		Assert.Equal(6, Owned("LongPaddle").count);
		h.Do("tap ItemButtons/BallModBombball/set"); // the freed first slot is taken first
		Assert.Equal("3", Harness.Text("GameItemButtons/Button0/count"));

		h.Do("tap MapButton", "wait 0.1");
		Assert.Equal(new[] { "BallModBombball", "ExtraLife" }, Harness.State.activeItems.GetItems().Select(i => i.name));
		h.Do("tap Level1/LevelButton", "wait 0.1");
		Assert.Equal("3", Harness.Text("GameItemButtons/Button1/count"));
		h.Do("tap GameItemButtons/Button1");
		Assert.Equal(3, Owned("ExtraLife").count);
		Assert.Equal("3", Harness.Text("ItemButtons/ExtraLife/count"));
	}

	// Premium store confirm popup: a currency's button is disabled when its balance is below the
	// price (equal is enough); an item with no coin price (ExtraLife) gets the candies-only layout:
	// no coin price or "or", the candy price centred and a long purchase button; buying takes the
	// price from the chosen currency and adds the pack; each opening judges the balance anew.
	[Fact]
	public void AffordabilityAndCandiesOnlyLayout()
	{
		Harness h = new Harness();
		Harness.State.inventory.Coin = 29; // LongPaddle: 30 caps or 3 candies
		Harness.State.inventory.PremiumCoin = 3;
		h.Do("tap Handle/StartButton", "wait 0.1", "tap Map/PremiumStoreButton", "wait 0.1", "tap ForSaleButtons/LongPaddle/buy");
		Assert.False(GameObject.Find("BottleCapOkButton").collider.enabled);
		Assert.True(GameObject.Find("CandyOkButton").collider.enabled);
		Assert.True(Shown("ConfirmPurchase/Or"));
		Assert.Equal(4f, GameObject.Find("CandyOkButton").transform.localScale.x);
		Assert.Equal("x 30", Harness.Text("AmountCoins"));
		h.Do("tap CancelButton", "tap ForSaleButtons/ExtraLife/buy");
		Assert.False(Shown("BottleCapOkButton"));
		Assert.False(Shown("ConfirmPurchase/Or"));
		GameObject candy = GameObject.Find("CandyOkButton");
		Assert.Equal(8f, candy.transform.localScale.x);
		Assert.Equal("purchase_long", candy.renderer.material.mainTexture.name);
		Assert.Equal(0f, GameObject.Find("PremiumCoinsPrice").transform.localPosition.x);
		Assert.False(candy.collider.enabled); // 10 candies needed, 3 held

		// A fresh store: caps equal to the price are enough, and buying with them takes the caps.
		h.Do("tap CancelButton", "tap MapButton", "wait 0.1");
		Harness.State.inventory.Coin = 30;
		Harness.State.inventory.PremiumCoin = 2;
		h.Do("tap Map/PremiumStoreButton", "wait 0.1", "tap ForSaleButtons/LongPaddle/buy");
		Assert.Equal(6f, GameObject.Find("PremiumCoinsPrice").transform.localPosition.x);
		Assert.False(GameObject.Find("CandyOkButton").collider.enabled);
		Assert.True(GameObject.Find("BottleCapOkButton").collider.enabled);
		h.Do("tap BottleCapOkButton", "wait 0.3");
		Assert.Equal(0, Harness.State.inventory.Coin);
		Assert.Equal(2, Harness.State.inventory.PremiumCoin);
		Assert.Equal(6, Owned("LongPaddle").count);
		Assert.Equal("6", Harness.Text("ForSaleButtons/LongPaddle/inventoryCount"));
		Assert.False(Shown("ConfirmPurchase"));
	}

	// Rate-us: first due once BEDROOM level 11 is open, then after 10 play loads counted while
	// BEDROOM level 10 is open; a shown prompt resets the count; "never" stops it for good.
	[Fact]
	public void RateUsTiming()
	{
		Harness h = new Harness();
		for (int level = 1; level <= 9; level++) Harness.App.SaveScore(Stage.BEDROOM, level, 10);
		ToLevels(h, "BEDROOM");
		Assert.False(Shown("RateUs"));
		Harness.App.SaveScore(Stage.BEDROOM, 10, 10);
		h.Do("key Escape", "wait 0.1", "tap Map/BEDROOM", "wait 0.1");
		Assert.True(Shown("RateUs"));
		h.Do("tap RateUs/NotNowButton", "wait 0.1");
		Assert.False(Shown("RateUs"));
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
		Assert.Equal(1, PlayerPrefs.GetInt("rateus"));
		h.Relaunch(); // the count starts over, and level 11 is open: only the flag keeps it away
		ToLevels(h, "BEDROOM");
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
		Assert.Equal("x 0", Harness.Text("CoinsHandle/TextCoins"));
		h.Do("tap capsnormal/Button", "tap ConfirmPurchase/OkButton", "wait 0.3", "alert OK");
		Assert.Equal(1000, Harness.State.inventory.Coin);
		Assert.Equal(0, Harness.State.inventory.PremiumCoin);
		Assert.Equal("x 1000", Harness.Text("CoinsHandle/TextCoins"));
		Assert.Equal("x 0", Harness.Text("CoinsHandle/TextPremiumCoins"));
		Assert.Contains("<coins value=\"1000\"", SaveFile(h));
		h.Do("tap candynormal/Button", "tap ConfirmPurchase/OkButton", "wait 0.3", "alert OK");
		Assert.Equal(1000, Harness.State.inventory.Coin);
		Assert.Equal(10, Harness.State.inventory.PremiumCoin);
		Assert.Equal("x 10", Harness.Text("CoinsHandle/TextPremiumCoins"));
		Assert.Contains("<pcoins value=\"10\"", SaveFile(h));
		Assert.Contains("sdk: DisplayAlert Purchase Successful | 10 Candies", h.Output);
	}

	// Credits messages waiting in the SDK's inbox are added to the candies, all of them, when a
	// scene loads or the app comes back from a pause, and the candies label follows.
	[Fact]
	public void CreditsMessages()
	{
		Harness h = new Harness();
		h.Do("tap Handle/StartButton", "wait 0.1", "credits 15", "tap Map/CurrencyButton", "wait 0.1");
		Assert.Equal(15, Harness.State.inventory.PremiumCoin);
		Assert.Equal("x 15", Harness.Text("CoinsHandle/TextPremiumCoins"));
		h.Do("credits 5", "credits 10", "pause");
		Assert.Equal(30, Harness.State.inventory.PremiumCoin);
		Assert.Equal("x 30", Harness.Text("CoinsHandle/TextPremiumCoins"));
		Assert.Equal("x 0", Harness.Text("CoinsHandle/TextCoins"));
	}

	// Volume sliders: value 0..1 maps onto the knob's x between MinPos and MaxPos (clamped), the
	// music volume follows live, and leaving settings saves each slider under its own key.
	[Fact]
	public void SliderValueMapping()
	{
		Harness h = new Harness();
		h.Do("tap Handle/SettingsButton", "wait 0.1");
		GameObject knob = GameObject.Find("MusicSlider/Knob");
		BGMSlider music = knob.GetComponent<BGMSlider>();
		Assert.Equal(7f, knob.transform.position.x, 3); // saved volume 1 at MaxPos
		music.SetValue(0.25f);
		Assert.Equal(-3.5f, knob.transform.position.x, 3);
		h.Do("drag MusicSlider/Knob 3.5 6");
		Assert.Equal(0.75f, music.Value(), 3);
		Assert.Equal(0.75f, SoundManager.GetInstance().GetBGMVolume(), 3);
		h.Do("drag MusicSlider/Knob -7.8 6");
		Assert.Equal(-7f, knob.transform.position.x, 3);
		Assert.Equal(0f, music.Value(), 3);
		h.Do("drag MusicSlider/Knob 0 6", "tap BackButton", "wait 0.1");
		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal(0.5f, PlayerPrefs.GetFloat("bgmVol"), 3);
		Assert.Equal(1f, PlayerPrefs.GetFloat("sfxVol"), 3);
		h.Do("tap Handle/SettingsButton", "wait 0.1");
		Assert.Equal(0f, GameObject.Find("MusicSlider/Knob").transform.position.x, 3);
		Assert.Equal(7f, GameObject.Find("SoundSlider/Knob").transform.position.x, 3);
	}
}
