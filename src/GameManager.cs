using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SaveState = Database.SaveState;

[RequireComponent (typeof(AudioSource))]
public class GameManager : MonoBehaviour
{   
    public const int DEFAULT_LIVES = 3;
	public GUIText FeedbackText;
	public string GameNotStartedText;
	public string GameCompletedText;
	public string GameFailedText;
    public AudioClip StartSound;
	public AudioClip FailedSound;
	public FailViewController failMenu;
	public GameObject levelCompleteDisplay;
    public GameObject monsterTutorialPopup;
    
    
	private GameState currentState = GameState.NotStarted;
	private Block[] allBlocks;
	private Ball[] allBalls;
	// Whether the completed level goes on to the map; set when the level completes.
	private bool loadMap = false;
	private static TextMesh textPoints = null;
    private static TextMesh textLife = null;
	
    private int formerCoins;
    private int formerPremiumCoins;
    private SaveState saveState;
    
    
    
    //new Background
    private static GameManager instance;
    public Texture2D[] bg;
	public Renderer backgroundRend;
    public GameObject genTutorialPopup;
    
    
	void Start ()
	{	
		instance = this;
		saveState = AppManager.GetInstance().GetDatabase().GetCurrentSaveState();
				
		GetComponent<AudioSource>().volume = SoundManager.GetInstance().GetSFXVolume();
        formerCoins = saveState.inventory.Coin;
        formerPremiumCoins = saveState.inventory.PremiumCoin;
		textPoints = GameObject.Find("TextCurrentPoints").GetComponent(typeof (TextMesh)) as TextMesh;
        if (!AppManager.GetInstance().IsEndlessMode())
        {
            saveState.score = 0;
            saveState.life = DEFAULT_LIVES;
        }
        textPoints.text = saveState.score + "";
		textLife = GameObject.Find("TextCurrentLife").GetComponent(typeof (TextMesh)) as TextMesh;
        DisplayLife(saveState.life);
        textLife.text = saveState.life + "";

        Time.timeScale = 1f;
        
        
        
        //new Background
		Texture2D backgroundChosen = (int) AppManager.GetInstance().StageName < bg.Length ? bg[(int) AppManager.GetInstance().StageName] : bg[0];
		
		backgroundRend.material.mainTexture = backgroundChosen;
        
        
        
        

        string stagename = AppManager.GetInstance().StageName.ToString();
        int level = AppManager.GetInstance().Level;
        if (AppManager.GetInstance().IsEndlessMode())
        {
            string[] stages = System.Enum.GetNames(typeof(Stage));
            stagename = stages[AppManager.GetInstance().RandomNumber(0,stages.Length-1)];
            level = AppManager.GetInstance().RandomNumber(1, 21);
        }
        string roomName = stagename + "/" + stagename + "_" + level;
        RoomDef room = AppManager.GetInstance().GetDatabase().ReadRoomFromFile(roomName);
        foreach (RoomMonsterEntry rme in room.monsters)
        {
            GameObject block = GameObject.Find("Blocks/" + "HANDLE" + rme.y + "/" + "Monster" + rme.x);
            MonsterBlock monsterBlock = block.GetComponent(typeof(MonsterBlock)) as MonsterBlock;
            monsterBlock.shouldBeVisible = true;
            monsterBlock.SetMonster(rme.monster);
            block.renderer.material.mainTexture = Resources.Load("MonsterImages/" + rme.monster.image) as Texture2D;
            block.active = true;
        }
        allBlocks = FindObjectsOfType(typeof(Block)) as Block[];
        
        List<Block> should_be_visible_blocks = new List<Block>();
        foreach (Block ba in allBlocks)
        {
            if (ba.shouldBeVisible == true)
                should_be_visible_blocks.Add(ba);
            else
                Destroy(ba.gameObject);
        }
        allBlocks = should_be_visible_blocks.ToArray();
        allBalls = FindObjectsOfType(typeof(Ball)) as Ball[];
        if (isGenTutorial())
        {
            genTutorialPopup.active = true;
        }
        else if (!isMonsterTutorial())
        {
            SwitchTo(GameState.NotStarted);
        }
    }
    
	void Update ()
	{	
        if (isPaused())
            return;
        
        switch (currentState) 
		{
		case GameState.GeneralTutorial:
            break;
        case GameState.MonsterTutorial:
            break;
		case GameState.NotStarted:
            if (Input.GetMouseButtonDown(0))
			{
                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                Plane xzPlane = new Plane(Vector3.up, transform.position);
                float distance;

                if (xzPlane.Raycast (ray, out distance))
                {
                    Vector3 clickPoint = ray.GetPoint (distance);
                    if (clickPoint.z < MENU_UPPERBOUND) break;
                }
                    
				SwitchTo(GameState.Playing);
			}
			break;
		case GameState.Playing:
			bool allBlocksDestroyed = true;
			
			for(int i = 0; i < allBlocks.Length; i++)
			{
				if(!allBlocks[i].BlockIsDestroyed)
				{
					allBlocksDestroyed = false;
					break;
				}
			}
				
			if(FindObjectOfType(typeof(Ball)) == null)
			{
                GameManager.GetInstance().AddLife(-1);
                if (saveState.life <= 0)
                    SwitchTo(GameState.Failed);
                else
                {
                    SwitchTo(GameState.Respawning);
                    Invoke("RespawnBall", 1f);
                }
            }
				
			
			if(allBlocksDestroyed)
			{
				SwitchTo(GameState.Completed);
			}
			break;
		case GameState.Failed:
            if (AppManager.GetInstance().IsEndlessMode())
            {
                if (Input.GetMouseButtonDown(0))
                {
                    AppManager.GetInstance().SaveEndlessModeScore(saveState.score);
                }
            }
            if (Input.GetMouseButtonDown(0))
            {
                failMenu.Enable();
			}
			break;
		case GameState.Completed:
			if (Input.GetMouseButtonDown(0))
			{
                if (AppManager.GetInstance().IsEndlessMode())
                {
                    AppManager.GetInstance().SaveEndlessModeScore(saveState.score);
                }
				Restart(loadMap);
			}
			break;
        case GameState.Respawning:

            break;
        case GameState.Paused:
            break;
		}
	}
	
	public bool isMonsterTutorial()
    {
        AppManager a = AppManager.GetInstance();
        if (a.StageName == Stage.BEDROOM)
        {
            switch (a.Level)
            {
                case 1: ShowMonsterTutorial("blurg"); return true;
                case 5: ShowMonsterTutorial("gristlely"); return true;
                case 12: ShowMonsterTutorial("jellyjug"); return true;
            }
        }
        else if (a.StageName == Stage.LINEN)
        {
            switch (a.Level)
            {
                case 5: ShowMonsterTutorial("stickyicky"); return true;
                case 15: ShowMonsterTutorial("crustychops"); return true;
            }
        }
        else if (a.StageName == Stage.ATTIC)
        {
            switch (a.Level)
            {
                case 8: ShowMonsterTutorial("bigblurg"); return true;
                case 18: ShowMonsterTutorial("ghoulish"); return true;
            }            
        }
        else if (a.StageName == Stage.BASEMENT)
        {
            switch (a.Level)
            {
                case 15: ShowMonsterTutorial("boogerboss"); return true;
            }            

        }
        return false;
    }

    private float MENU_UPPERBOUND = -10.37562f;
    public float GetMenuUpperBound()
    {
        return MENU_UPPERBOUND;
    }

    private void ShowMonsterTutorial(string monsterName)
    {
        if (PlayerPrefs.GetInt("tutorial_"+monsterName) == 1)
        {
            SwitchTo(GameState.NotStarted);
            return;
        }
        SwitchTo(GameState.MonsterTutorial);
        Monster rme = AppManager.GetInstance().GetDatabase().GetMonster(monsterName);    
        monsterTutorialPopup.GetComponent<MonsterPopupViewController>().Set(monsterName, rme.description, Resources.Load("MonsterImages/" + rme.image) as Texture2D, rme.sizeX, rme.sizeY);
        PlayerPrefs.SetInt("tutorial_" + monsterName, 1);
    }

	public void SwitchTo(GameState newState)
	{
		currentState = newState;
		
		switch (currentState)
		{
		case GameState.GeneralTutorial:
            //gen tutorial uses activate/deactive instead of (de)activaterecursively
            break;
        case GameState.MonsterTutorial:
            monsterTutorialPopup.SetActiveRecursively(true);
            break;
		case GameState.NotStarted:
			DisplayText(GameNotStartedText);
            break;
		case GameState.Playing:
			audio.PlayOneShot (StartSound);
			DisplayText (string.Empty);
			break;
		case GameState.Completed:
			Debug.Log("game COMPLETED");
			audio.PlayOneShot (StartSound);
            loadMap = false;
            if (AppManager.GetInstance().IsEndlessMode())
            {
                //endless mode
                CompleteLevel();
				AppManager.GetInstance().SaveEndlessModeScore(saveState.score);
				StartCoroutine(RestartAfter(StartSound.length * 0.6f,loadMap));
            }
            else
            {
                //normal mode
                levelCompleteDisplay.SetActiveRecursively(true);
                DisplayText(string.Empty);
                AppManager.GetInstance().SaveScore(AppManager.GetInstance().StageName, AppManager.GetInstance().Level, saveState.score);
                if (AppManager.GetInstance().Level == AppManager.GetInstance().ThesholdLevelForStage(AppManager.GetInstance().StageName))
                {
                    loadMap = true;
                }
                CompleteLevel();
                saveState.life = DEFAULT_LIVES;
                StartCoroutine(RestartAfter(StartSound.length, loadMap));
            }
		    break;
		case GameState.Failed:
			audio.PlayOneShot(FailedSound);
            saveState.life = DEFAULT_LIVES;
			DisplayText(string.Empty);
			if (AppManager.GetInstance().IsEndlessMode())
            {
				AppManager.GetInstance().SaveEndlessModeScore(saveState.score);
				AppManager.GetInstance().RecordEndlessModeTime(Time.time);
			}
			LogLevel(AppManager.GetInstance().StageName, AppManager.GetInstance().Level, false);
			failMenu.Enable();
			break;
        case GameState.Respawning:
            GameObject paddleObject = GameObject.FindGameObjectWithTag("Paddle");
            Paddle p = paddleObject.GetComponent(typeof (Paddle)) as Paddle;
            if (p.GetType().ToString() != "Paddle") {
                p.OnChangePaddle();
                Destroy(p);
                Paddle pad = paddleObject.AddComponent("Paddle") as Paddle;
                pad.OnSwitchToThisPaddle();
            }
            TextMesh textPad = GameObject.Find("TextCurrentPaddle").GetComponent(typeof(TextMesh)) as TextMesh;
            textPad.text = "Ball: Normal";
            
            TestPowerup[] powerups = FindObjectsOfType(typeof(TestPowerup)) as TestPowerup[];
            foreach (TestPowerup powerup in powerups)
            {
                powerup.DestroyPowerup();
            }
            break;
        case GameState.Paused:
            break;
		}
	}
	public void CompleteLevel()
	{
		SendPPA();
		LogLevel(AppManager.GetInstance().StageName, AppManager.GetInstance().Level, true);
		if (AppManager.GetInstance().Level >= 20)
		{
			AppManager.GetInstance().Level = 1;
		}
		else
		{
			AppManager.GetInstance().Level++;
		}
	}
	
	
	private void LogLevel(Stage stage, int level, bool cleared)
	{
		#if UNITY_IOS || UNITY_ANDROID
		Muneris.LogEventParams(FlurryEventKeys.PLAYED_LEVEL,
			"stage", stage,
			"level", level,
			"cleared", cleared);
		#endif
	}
	
	
	private void SendPPA()
	{
		AppManager c = AppManager.GetInstance();
		if (c.StageName == Stage.BEDROOM)
		{
			if(c.Level == 10)
			{	
				#if UNITY_IOS || UNITY_ANDROID
				Muneris.CompleteAction("UnlockTheLinenCloset");
				#endif
				Debug.Log("sending ppa for unlocking the linen closet");
			}
			else if(c.Level == 5)
			{
				#if UNITY_IOS || UNITY_ANDROID
				Muneris.CompleteAction("ClearStage5");
				#endif
			}
			else if(c.Level == 1)
			{
				#if UNITY_IOS || UNITY_ANDROID
				Muneris.CompleteAction("ClearStage1");
				#endif
			}
		}
	}
	
	private void DisplayText (string text)
	{
		FeedbackText.text = text;
	}

	IEnumerator RestartAfter (float seconds, bool loadMap)
	{
		yield return new WaitForSeconds (seconds);
		Restart(loadMap);
	}

	private void Restart (bool loadMap)
	{
		if (textPoints)
			textPoints.text = saveState.score + "";
        if (AppManager.GetInstance().IsEndlessMode())
        {
            if (currentState == GameState.Failed)
                Application.LoadLevel((int)Scene.MAP);
            else
                Application.LoadLevel((int)Scene.MAIN);
        }
        else
        {
            if (loadMap)
                Application.LoadLevel((int)Scene.MAP);
            else
                Application.LoadLevel((int)Scene.LEVEL_SELECTION);
        }

	}
	
	public IEnumerator Retry (float seconds)
	{
		yield return new WaitForSeconds (seconds);
        saveState.score = 0;
		if (textPoints)
			textPoints.text = saveState.score + "";
			
		Application.LoadLevel ((int)Scene.MAIN);
	}
	
	public void AddPoints (int points)
	{
        saveState.score += points;
		textPoints.text = saveState.score + "";
	}
    public void DisplayLife(int lives)
    {
        Transform[] textLifeChildTransforms = textLife.GetComponentsInChildren<Transform>();
        foreach (Transform child in textLifeChildTransforms)
        {
            if (child.name.Contains("HPIcon"))
            {
                if (int.Parse(child.name.Substring(6)) < lives)
                {
                    child.renderer.enabled = true;
                }
                else
                {
                    child.renderer.enabled = false;
                }
            }
        }
    }
	
	public void AddLife(int points)
	{
        saveState.life += points;
        if (textLife)
        {
            DisplayLife(saveState.life);
        }
    }
    public void AddCoins(int coins)
	{
        saveState.inventory.Coin += coins;
	}
 
    public void AddPremiumCoins(int premiumCoins)
	{
        saveState.inventory.PremiumCoin += premiumCoins;
	}

	public GameState GetCurrentState()
	{
		return currentState;
	}

    public void RespawnBall()
    {
        GameObject respawnedBall = (GameObject) Instantiate(Resources.Load("Ball"),
                    GameObject.FindGameObjectWithTag("Paddle").transform.position + new Vector3(0f, 0f, 1.5f)
                        , Quaternion.identity);
        respawnedBall.rigidbody.isKinematic = true;
    }

    public void PaddleModifier(string powerupName)
    {
        try
        {
            GameObject paddleObject = GameObject.FindGameObjectWithTag("Paddle");
            Paddle p = paddleObject.GetComponent(typeof(Paddle)) as Paddle;
            if (p.GetType().ToString() != powerupName)
            {
                p.OnChangePaddle();
                Destroy(p);
                Paddle pad = paddleObject.AddComponent(powerupName) as Paddle;
                pad.OnSwitchToThisPaddle();
            }
        }
        catch
        {
        }
    }
    public void BallModifier(string className) 
    {
        className = className.Replace("BallMod", ""); 
        GameObject player = GameObject.FindGameObjectWithTag("Player");
        if (player == null)
            return;
        BallModifier b = player.GetComponent(typeof(BallModifier)) as BallModifier;
        if (b && b.GetType().Name != className)
        {
            b.OnFinish();
            Debug.Log("destroying ballmodif: " + b.name);
        }

        GameObject ball = GameObject.Find("Ball");
        if (ball == null)
            ball = GameObject.Find("Ball(Clone)");
        if (ball == null)
            return;
        if (ball.GetComponent(className) == null)
        {
            BallModifier bm = ball.AddComponent(className) as BallModifier;
            bm.Execute();
            TextMesh textPad = GameObject.Find("TextCurrentPaddle").GetComponent(typeof(TextMesh)) as TextMesh;
            textPad.text = "Ball: " + className;
        }

    }
	public static GameManager GetInstance()
	{
		return instance;
	}
	void OnDestroy()
	{
		instance	=	null;
	}
    public bool isPaused()
    {
        return (Time.timeScale == 0.0f);
    }
    public bool isTutorial()
    {
        return ((currentState == GameState.MonsterTutorial) || currentState == GameState.GeneralTutorial);
    }
    public bool isGenTutorial()
    {
        if (PlayerPrefs.GetInt("gen_tut") == 1)
            return false;
        else
            return true;
    }

    public int GetFormerCoins()
    {
        return formerCoins;
    }
}
