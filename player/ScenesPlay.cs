// The host's play scene (4) and the prefabs Resources.Load asks for (balls, pellet, laser,
// power-ups, effects).
using UnityEngine;

public static partial class Scenes
{
	// A ball: tagged Player, a body, sound with rising pitch, particles and screen shake on hits.
	static GameObject BallObj(string name, GameObject parent, float x, float z)
	{
		GameObject ball = Picture(name, parent, x, 0, z);
		ball.tag = "Player";
		Add<SphereCollider>(ball);
		Add<Rigidbody>(ball);
		Add<Ball>(ball);
		Add<PlaySoundOnHit_Pitch>(ball).Sound = Clip("SFX/ball_hit");
		Add<EmitParticlesOnHit>(ball);
		Add<ScreenShakerNotifier>(ball);
		return ball;
	}
	// A wall: sound and particles on hits, and maybe a power-up drop.
	static GameObject Wall(string name, float x, float z, float sx, float sz, PowerUpBase drop)
	{
		GameObject wall = Sprite(name, null, x, 0, z, sx, sz);
		Add<PlaySoundOnHit_Simple>(wall).Sound = Clip("SFX/wall_hit");
		Add<EmitParticlesOnHit>(wall);
		if (drop != null)
			Add<DropPowerUpOnHit>(wall).PowerUpPrefab = drop;
		return wall;
	}
	// A power-up: a picture whose trigger the paddle catches.
	static GameObject PowerUp(string name)
	{
		GameObject powerUp = Picture(name, null, 0, 0, 0, 1.5f, 1.5f);
		Add<BoxCollider>(powerUp).isTrigger = true;
		return powerUp;
	}
	// A popup root (inactive until a script shows it) with a backdrop that takes the taps under it.
	static GameObject Popup(string name, float x, float y, float z)
	{
		GameObject popup = Obj(name, null, x, y, z);
		Sprite("Backdrop", popup, x, y, z, 42, 70);
		return popup;
	}

	// Scene 4, play: the camera, field (background, jets, walls, monster grid, paddle, ball), HUD,
	// in-game menu, GameManager and its popups (tutorials, pause, fail, level complete).
	static void Play()
	{
		// The view is x -21..21, z -35..35: HUD on top, the grid (z 10.5-22), the paddle at z -14,
		// the menu below MENU_UPPERBOUND (-17.26); a lost ball leaves it at the bottom.
		Camera camera = MainCamera(0, 50, 0, 35);
		Add<ScreenShaker>(camera.gameObject);
		Add<ScreenFlash>(camera.gameObject);
		Add<ScreenCaptureManager>(Obj("ScreenCaptureManager", null, 0, 0, 0));

		Renderer background = Picture("Background", null, 0, -10, 0, 42, 70).renderer;
		foreach (float x in new float[] { -17, 17 })
		{
			GameObject jet = Obj(x < 0 ? "JetLeft" : "JetRight", null, x, -1, -31);
			Add<ParticleRenderer>(jet);
			Add<ParticleSystem>(jet);
			Add<Jet>(jet).mat = new Material { name = "jet_night" };
		}

		Wall("WallLeft", -20, 4, 1, 43, ((GameObject)Resources.Load("ExtraBall")).GetComponent<PowerUpBase>());
		Wall("WallRight", 20, 4, 1, 43, ((GameObject)Resources.Load("ChangeSize")).GetComponent<PowerUpBase>());
		Add<ScreenFlashNotifier>(Wall("WallTop", 0, 25.5f, 41, 1, null));

		// Paddle and ball come before GameManager, so the tap that starts play does not launch.
		GameObject paddle = Obj("Paddle", null, 0, 0, -14, 6, 1);
		paddle.tag = "Paddle";
		Add<BoxCollider>(paddle);
		Add<Paddle>(paddle);
		Picture("rend", paddle, 0, 0, -14);
		BallObj("Ball", null, 0, -12.5f);

		// The grid: rows 0-5 down the field 2.3 apart, columns 0-9 across 2 apart.
		PowerUpBase powerUp = ((GameObject)Resources.Load("TestPowerup")).GetComponent<PowerUpBase>();
		GameObject blocks = Obj("Blocks", null, 0, 0, 22);
		for (int row = 0; row < 6; row++)
		{
			GameObject handle = Obj("HANDLE" + row, blocks, 0, 0, 22 - 2.3f * row);
			for (int col = 0; col < 10; col++)
			{
				GameObject monster = Sprite("Monster" + col, handle, -9 + 2 * col, 0, 22 - 2.3f * row, 1.9f, 2.1f);
				monster.tag = "Pickup";
				Add<AudioSource>(monster);
				MonsterBlock block = Add<MonsterBlock>(monster);
				block.animation.AddClip(new AnimationClip { length = 0.5f }, "Woggle");
				block.Sound = Clip("SFX/woggle");
				block.PowerUpPrefab = powerUp;
			}
		}

		Text("TextCurrentPoints", null, -18, 1, 31, "0");
		GameObject life = Text("TextCurrentLife", null, 4, 1, 31, "3").gameObject;
		for (int i = 0; i < 3; i++)
			Picture("HPIcon" + i, life, 7 + 2 * i, 1, 31);
		Text("TextCurrentPaddle", null, -18, 1, 28, "Paddle: Normal");
		GUIText feedback = GuiLabel("FeedbackText", null, 0.5f, 0.45f);

		// The in-game menu below MENU_UPPERBOUND: pause button and four equipped-item buttons. It
		// comes before the pause popup, so the back key that resumes does not pause again.
		GameObject menu = Obj("IngameMenu", null, 0, 1, -25);
		IngameMenu ingame = Add<IngameMenu>(menu);
		ingame.btn_Buy = Sprite("PauseButton", menu, -16, 1, -25, 4, 4);
		ingame.gameItemButtons = new GameItemButton[4];
		for (int i = 0; i < 4; i++)
		{
			GameObject slot = Obj("Item" + i, menu, -7 + 5 * i, 1, -25, 4, 4);
			Add<BoxCollider>(slot);
			Picture("rend", slot, -7 + 5 * i, 1, -25);
			Text("count", slot, -5.5f + 5 * i, 2, -26.5f);
			ingame.gameItemButtons[i] = new GameItemButton(slot);
		}

		// The pause popup (also the fail menu's quit confirmation).
		GameObject pause = Popup("PausePopup", 0, 30, 0);
		GuiLabel("Title", pause, 0.5f, 0.7f, "Paused");
		ConfirmExitViewController pauseView = Add<ConfirmExitViewController>(pause);
		pauseView.resumeButton = GuiButton("ResumeButton", pause, 0.5f, 0.55f, 160, 60).gameObject;
		pauseView.quitButton = GuiButton("QuitButton", pause, 0.5f, 0.42f, 160, 60).gameObject;
		ingame.pauseMenu = pauseView;

		// The fail menu (restart, quit) and the endless mode's top scores.
		GameObject fail = Popup("FailMenu", 0, 30, 0);
		GuiLabel("Title", fail, 0.5f, 0.7f, "Game Over");
		FailViewController failView = Add<FailViewController>(fail);
		failView.restartButton = GuiButton("RestartButton", fail, 0.5f, 0.55f, 160, 60).gameObject;
		failView.quitButton = GuiButton("QuitButton", fail, 0.5f, 0.42f, 160, 60).gameObject;
		failView.confirmPopup = pause;
		failView.topScores = Obj("TopScores", null, 0, 0, 0);
		for (int i = 0; i < 3; i++)
			GuiLabel("TopScores" + i, failView.topScores, 0.5f, 0.3f - 0.05f * i);

		GameObject complete = Popup("LevelComplete", 0, 30, 0);
		Add<FadeInBehaviour>(complete.transform.Find("Backdrop").gameObject).LIFETIME = 1f;
		Add<LevelCompleteViewController>(complete).textMesh = Text("TextScore", complete, -6, 31, 0);

		GameObject genTutorial = Sprite("GenTutorial", null, 60, 20, 0, 36, 56);
		GenTutorialViewController genView = Add<GenTutorialViewController>(genTutorial);
		genView.tutorialTextures = Texs("tutorial_1", "tutorial_2", "tutorial_3");
		genTutorial.renderer.material.mainTexture = genView.tutorialTextures[0];
		MoveTowardBehaviour genMove = Add<MoveTowardBehaviour>(genTutorial);
		genMove.target = new Vector3(0, 20, 0);
		genMove.speed = 2;

		GameObject monsterPopup = Popup("MonsterPopup", -60, 25, 0);
		MonsterPopupViewController monsterView = Add<MonsterPopupViewController>(monsterPopup);
		monsterView.icon = Sprite("Icon", monsterPopup, -60, 26, 10, 8, 8).renderer;
		monsterView.monsterName = Text("MonsterName", monsterPopup, -70, 26, 2);
		monsterView.monsterDescription = Text("MonsterDescription", monsterPopup, -70, 26, -2);
		MoveTowardBehaviour monsterMove = Add<MoveTowardBehaviour>(monsterPopup);
		monsterMove.target = new Vector3(0, 25, 0);
		monsterMove.speed = 2;

		GameObject managerGo = Obj("GameManager", null, 0, 0, 0);
		GameManager manager = Add<GameManager>(managerGo);
		manager.FeedbackText = feedback;
		manager.GameNotStartedText = "Tap to start";
		manager.GameCompletedText = "Level complete";
		manager.GameFailedText = "Game over";
		manager.StartSound = Clip("SFX/start", 2f);
		manager.FailedSound = Clip("SFX/failed", 2f);
		manager.failMenu = failView;
		manager.levelCompleteDisplay = complete;
		manager.monsterTutorialPopup = monsterPopup;
		manager.genTutorialPopup = genTutorial;
		manager.bg = Texs("bg_bedroom", "bg_linen", "bg_attic", "bg_basement", "bg_backyard");
		manager.backgroundRend = background;

		foreach (GameObject hidden in new GameObject[] { pause, fail, failView.topScores, complete, monsterPopup })
			hidden.SetActiveRecursively(false);
		genTutorial.active = false;
	}

	// The prefabs: inactive templates kept across loads, whose clones are active.
	static void Prefabs()
	{
		GameObject ball = EngineHost.Prefab("Ball", BallObj("Ball", null, 0, 0), true);

		GameObject fireball = BallObj("Fireball", null, 0, 0);
		Add<Fireball>(fireball);
		Add<FireballTrigger>(fireball);
		EngineHost.Prefab("Fireball", fireball, true);

		// A bullet of the bullet paddle: a ball (rests until the paddle launches it, then lasts 2 s)
		// whose trigger hits monsters as it passes.
		GameObject pellet = Picture("Pellet", null, 0, 0, 0, 0.5f, 0.5f);
		pellet.tag = "Player";
		Add<SphereCollider>(pellet).isTrigger = true;
		Add<Rigidbody>(pellet);
		Add<Pellet>(pellet);
		Add<Bullet>(pellet);
		EngineHost.Prefab("Pellet", pellet, true);

		GameObject laser = Picture("Laser", null, 0, 0, 0, 1, 0.5f);
		Add<BoxCollider>(laser).isTrigger = true;
		Add<Laser>(laser);
		EngineHost.Prefab("Laser", laser, true);

		// Power-ups: the one blocks drop, and the walls' extra ball and bigger paddle.
		GameObject testPowerup = PowerUp("TestPowerup");
		Add<TestPowerup>(testPowerup);
		EngineHost.Prefab("TestPowerup", testPowerup, true);

		GameObject extraBall = PowerUp("ExtraBall");
		Add<ExtraBall>(extraBall).BallPrefab = ball;
		EngineHost.Prefab("ExtraBall", extraBall, true);

		GameObject changeSize = PowerUp("ChangeSize");
		Add<ChangeSize>(changeSize).SizeIncrease = new Vector3(2, 0, 0);
		EngineHost.Prefab("ChangeSize", changeSize, true);

		// Hit effects: blank objects that grow, then remove themselves.
		foreach (string name in new string[] { "Hit_Normal", "Hit_Ghoulish", "Hit_Ghoulish_Two", "Hit_JellyJug", "Hit_StickyIcky", "Cherrybomb" })
		{
			GameObject effect = Picture(name, null, 0, 0, 0, 0.5f, 0.5f);
			GrowBehaviour grow = Add<GrowBehaviour>(effect);
			grow.target = new Vector3(3, 1, 3);
			grow.speed = 2;
			Add<HitEffect>(effect);
			Add<SetRenderQueue>(effect);
			if (name == "Hit_Normal")
				Add<RandomColor>(effect);
			if (name == "Cherrybomb")
				Add<RotateBehaviour>(effect).speed = 360;
			EngineHost.Prefab("Effects/" + name, effect, true);
		}
		// The sticky paddle's bubblegum: drifts up, cycles its frames, fades in and out, then goes.
		GameObject gum = Picture("BubblegumEffect", null, 0, 1, 0, 3, 3);
		Add<Bubblegum>(gum).animFrames = Texs("Effects/bubblegum_1", "Effects/bubblegum_2");
		EngineHost.Prefab("Effects/BubblegumEffect", gum, true);
	}
}
