// The host's menu scenes: loading (0), title (1), map (2) and level selection (3).
using UnityEngine;

public static partial class Scenes
{
	// Scene 0: the persistent managers, and the splash with its camera and progress bar; the splash
	// loads the title on top and reveals it after 3 s.
	static void Loading()
	{
		Add<AppManager>(Obj("AppManager", null, 0, 0, 0));
		SoundManager sound = Add<SoundManager>(Obj("SoundManager", null, 0, 0, 0));
		sound.normalBGM = Clip("Music/menu", 60);
		sound.gameplayBGM = new AudioClip[] { Clip("Music/play1", 60), Clip("Music/play2", 60), Clip("Music/play3", 60) };
		Add<InAppManager>(Obj("InAppManager", null, 0, 0, 0));

		GameObject splash = Obj("SplashScreen", null, 0, 0, 0);
		Picture("Splash", splash, 0, 0, 0, 12, 20);
		MainCamera(0, 10, 0, 10).transform.parent = splash.transform;
		ProgressBar bar = Add<ProgressBar>(Picture("ProgressBar", splash, -4, 1, -6, 8, 0.5f));
		bar.origX = -4;
		bar.destX = 4;
		bar.loadingProgress = Text("LoadingText", splash, 0, 1, -7.5f, "Loading... 0%");
		bar.enabled = false;
		Add<SplashScreen>(splash).progressBar = bar;
	}

	// Scene 1: the title, all under Handle; its children stay inactive until the splash (or, on a
	// later load, AppManager) activates them.
	static void Title()
	{
		GameObject handle = Obj("Handle", null, 0, 0, 0);
		MainCamera(0, 10, 0, 10).transform.parent = handle.transform;
		TitleViewController title = Add<TitleViewController>(Obj("TitleView", handle, 0, 0, 0));
		title.startButton = Button("StartButton", handle, 0, 2, -2, 6, 2);
		title.settingsButton = Button("SettingsButton", handle, -4, 2, -8, 2, 2);
		title.contactUsButton = Button("ContactUsButton", handle, 0, 2, -8, 2, 2);
		title.privacyPolicyButton = Button("PrivacyPolicyButton", handle, 4, 2, -8, 2, 2);

		Add<RotateBehaviour>(Picture("Sunburst", handle, 0, 0, 5, 12, 12)).speed = 20;
		PingpongBehaviour logo = Add<PingpongBehaviour>(Picture("Logo", handle, 0, 1, 5, 10, 5));
		logo.speed = 0.5f;
		logo.scale = 0.5f;
		Add<MoveTowardBehaviour>(Picture("Monster", handle, -9, 1, 1, 3, 3)).target = new Vector3(-3, 1, 1);
		Add<FadeInBehaviour>(Picture("Monsters", handle, 3, 1, 1, 4, 3));
		Add<RandomColor>(Picture("Balloon", handle, 4, 1, 8, 1.5f, 2));
		Add<PlayMusic>(Obj("Music", handle, 0, 0, 0)).BackgroundMusic = Clip("Music/title", 60);

		foreach (Transform child in handle.GetComponentsInChildren<Transform>())
			if (child != handle.transform)
				child.gameObject.active = false;
	}

	// Scene 2: the map: a button per stage (locked ones shown locked), endless mode, currency,
	// premium store and settings.
	static void Map()
	{
		MainCamera(0, 10, 0, 10);
		GameObject map = Obj("Map", null, 0, 0, 0);
		MapViewController view = Add<MapViewController>(map);
		string[] stages = { "BEDROOM", "LINEN", "ATTIC", "BASEMENT" };
		view.modeButton = new GameObject[stages.Length];
		for (int i = 0; i < stages.Length; i++)
		{
			GameObject stage = Button(stages[i], map, i % 2 == 0 ? -3 : 3, 1, i < 2 ? 4 : -1, 5, 4);
			Picture("area", stage, stage.transform.position.x, 2, stage.transform.position.z);
			view.modeButton[i] = stage;
		}
		view.endlessModeButton = Button("EndlessModeButton", map, 0, 1, -5, 8, 2);
		view.currencyButton = Button("CurrencyButton", map, -4, 1, 8.5f, 3, 2);
		view.premiumStoreButton = Button("PremiumStoreButton", map, 0, 1, 8.5f, 3, 2);
		view.settingButton = Button("SettingsButton", map, 4, 1, -8.5f, 2, 2);
	}

	// Scene 3: the stage's 20 levels (GUI buttons tagged LevelButton, each with its number and best
	// score), total score, stage name, balances, buttons, and the rate-us popup when due.
	static void LevelSelection()
	{
		MainCamera(0, 10, 0, 10);
		GameObject root = Obj("LevelSelection", null, 0, 0, 0);
		LevelSelectionViewController view = Add<LevelSelectionViewController>(root);
		view.textureLocked = Tex("lock");
		view.stageName = GuiLabel("TextStageName", root, 0.5f, 0.95f);
		view.score = GuiLabel("TextScore", root, 0.5f, 0.9f);
		GameObject coins = Obj("CoinsHandle", root, 0, 0, 0);
		view.bottleCapsAmount = GuiLabel("TextCoins", coins, 0.15f, 0.9f);
		view.candiesAmount = GuiLabel("TextPremiumCoins", coins, 0.85f, 0.9f);
		view.backButton = GuiButton("BackButton", root, 0.12f, 0.05f).gameObject;
		view.settingsButton = GuiButton("SettingsButton", root, 0.37f, 0.05f).gameObject;
		view.currencyButton = GuiButton("CurrencyButton", root, 0.63f, 0.05f).gameObject;
		view.premiumStoreButton = GuiButton("PremiumStoreButton", root, 0.88f, 0.05f).gameObject;
		view.levelButton = new GameObject[20];
		for (int i = 0; i < 20; i++)
		{
			float vx = 0.2f + 0.2f * (i % 4), vy = 0.78f - 0.13f * (i / 4);
			GameObject level = Obj("Level" + (i + 1), root, 0, 0, 0);
			GameObject button = GuiButton("LevelButton", level, vx, vy, 80, 80).gameObject;
			button.tag = "LevelButton";
			GuiLabel("FeedbackText", level, vx, vy + 0.01f);
			GuiLabel("score", level, vx, vy - 0.04f);
			view.levelButton[i] = button;
		}

		GameObject rate = Obj("RateUs", null, 0, 5, 0);
		Picture("Panel", rate, 0, 5, 0, 10, 10);
		RateUsViewController popup = Add<RateUsViewController>(rate);
		popup.rateUsButton = Button("RateButton", rate, 0, 6, 2, 6, 1.5f);
		popup.notNowButton = Button("NotNowButton", rate, 0, 6, -0.5f, 6, 1.5f);
		popup.neverButton = Button("NeverButton", rate, 0, 6, -3, 6, 1.5f);
	}
}
