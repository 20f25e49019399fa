/*
 * A single instance survives scene loads and holds the current stage and level, the save database,
 * random numbers and score storage. Per-level best scores and a three-slot endless table live in
 * PlayerPrefs, where a missing score reads as -1. Stage and level unlocking is worked out from
 * whether those scores exist. Scene loads, and every second pause callback, save the database and
 * ask the Muneris SDK to check web and offerwall messages. Scene loads also record the last two
 * scene indices for back navigation and count plays toward the rate-us prompt.
 */
using System;
using UnityEngine;

public class AppManager : MonoBehaviour {
	
	private Stage stageName = Stage.BACKYARD;
	private int level = 1;
	public Database.SaveState saveState; // the current game save state
	public BreakoutDatabase database;
	/// <summary>
	/// Set in Awake, so GetInstance returns null until an instance has woken, and a later instance
	/// replaces it.
	/// </summary>
	private static AppManager appManager = null;
	
	private const string RATE_US_KEY = "rateus";
	private System.Random randNum;
	
	/// <summary>
	/// Starts at -1. OnLevelWasLoaded increments it on qualifying loads, and ShouldShowRateUs
	/// resets it to 0 whenever it allows the prompt.
	/// </summary>
	private int numLevelsPlayed = -1;
	
	private int numPaused = 0;
	
	/// <summary>
	/// Index 0 holds the scene just loaded and index 1 the one before it. Both start at 0.
	/// </summary>
	private int[] lastLevels;
	
	private float endlessModeStartTime; 

	public Stage StageName {
		get{ return stageName; }
		set { stageName = value; }
	}
	
	public int Level {
		get{ return level; }
		set{ level = value; }
	}

	// Use this for initialization
	void Awake () { 
		
		// Keeps this object, and with it the stage, level and counters, alive when scenes change.
		DontDestroyOnLoad(this);
		
		appManager = this;
		database = new BreakoutDatabase();
		saveState = database.GetCurrentSaveState();
		
		randNum = new System.Random();
		
		lastLevels = new int[2];
		
	}
	
	void OnApplicationPause() {
		Muneris.CheckMessages (new Muneris.MessageType[]{
				Muneris.MessageType.Web,
				Muneris.MessageType.Offerwall
				}, new MessageDelegate());

		numPaused++;
		
		// Saves on the pause of each pause and resume pair: as the count goes 1, 2, 3, 4, SaveData
		// runs on 1 and 3, before the system may end the paused app.
		if ( numPaused % 2 == 1 ) {
			SaveData();
		}
	}
	
	void OnLevelWasLoaded(int level) {
		Muneris.CheckMessages (new Muneris.MessageType[]{
				Muneris.MessageType.Web,
				Muneris.MessageType.Offerwall
				}, new MessageDelegate());
		
		SaveData();
		
		// Counts a play toward the rate-us prompt only when scene index 4 loads and BEDROOM level
		// 10 is unlocked, which means BEDROOM level 9 has a saved score.
		if ( level == (int)Scene.MAIN && IsLevelUnlock(Stage.BEDROOM, 10)) {
			numLevelsPlayed++;
		}
		
		// Shifts the history before recording. After loading scenes 1 then 4, lastLevels is {4, 1}
		// and GetLastLevel returns 1.
		lastLevels[1] = lastLevels[0];
		lastLevels[0] = level;
		
		// find Handle, it is inactive on first level load	
		if ( level == (int)Scene.TITLE && GetLastLevel() != 0) {
		   GameObject obj = GameObject.Find("Handle");
			if ( obj ) {
				obj.SetActiveRecursively(true);
			}
		}
	}
	
	public int GetLastLevel() {
		return lastLevels[1];
	}
	
	public void GoBackToPreviousScene() {
		// 0 means no earlier scene was recorded, so this falls back to scene 1.
		if ( GetLastLevel() == 0 ) {
			Application.LoadLevel((int)Scene.TITLE);
		} else {
			Application.LoadLevel( GetLastLevel() );
		}
	}
	

	public static AppManager GetInstance() {
		return appManager;
	}
  
	/**
	* Gets the databse for the app.
	*/
	public BreakoutDatabase GetDatabase() {
		return database;
	}
    
	/**
	* Generate a random number.
	*/
	public int RandomNumber(int min, int max) {
		// System.Random.Next excludes max, so RandomNumber(0, 3) returns 0, 1 or 2.
		return randNum.Next(min, max);
	}
	
	public double RandomNumber() {
		return randNum.NextDouble();
	}
	
    /**
     * Retreives the current stage the user is currently in.
     */
     public Stage GetCurrentStage () {
     	return stageName;
     }

    /**
     * Method to switch between stages in the game and request a load 
     * of that stage.
     *
     * Stage = Stage to load
     */
     public void SwitchToStage (Stage stage) {
     	StageName = stage;
     	// Only records the stage and resets the level to 1; no scene is loaded here.
     	Level = 1;
    }  


	/**
	* Checks to see if the level is unlocked or not
	*/
	public bool IsLevelUnlock (Stage stage, int level) {
		// Level n above 1 opens once level n-1 of the same stage has any stored score. For
		// example, BEDROOM level 5 opens when BEDROOM level 4 holds 0 or more rather than the -1
		// default.
		if ( level > 1 ) {
			// current level is unlocked when at least one level
			// before it is unlocked
			int lastScoreInPrevLevel = GetScore(stage, level-1);
			if ( lastScoreInPrevLevel >= 0 ) {
				return true;
			}
			return false;
		}
		
		// first level of current stage is unlocked based on the
		// threshold value for the prev stage
		if ( stage == Stage.BACKYARD ) {
			return true;
		}
		
		// Relies on the declaration order of Stage, taking the member whose underlying value is
		// one less. For example, if that member is BEDROOM, this stage's level 1 opens once
		// BEDROOM level 10 has a score.
		int prevStage = (int)stage - 1;
		if ( prevStage < 0 ) {
			return true;
		}
	
		if ( GetScore((Stage)prevStage, ThesholdLevelForStage((Stage)prevStage)) >= 0 ) {	
			return true;
		}
		else { 
			return false;
		}
	}
	
	/// <summary>
	/// Returns the level of a stage that must be scored to open the next stage's first level. Any
	/// stage not listed, including BACKYARD, uses 20.
	/// </summary>
	public int ThesholdLevelForStage(Stage stage) {
		switch(stage) {
			case Stage.BEDROOM:
				return 10;
			case Stage.LINEN:
				return 15;
			case Stage.ATTIC:
				return 20;
			default:
				return 20;
		}
	}
	
	public int GetScore(Stage stage, int level) {
		// -1 is returned when no score is stored, and IsLevelUnlock treats that as locked.
		return PlayerPrefs.GetInt( GetScoreKey(stage, level), -1 );
	}
	
	public string GetScoreKey(Stage stage, int level) {
		// For example, BEDROOM level 3 gives "SCORE_KEY_STAGE_BEDROOM_LEVEL3". The key uses the
		// enum member's name, so renaming a Stage member changes which stored scores are read.
		return "SCORE_KEY_STAGE_" + stage.ToString() + "_LEVEL" + level;
	}
	
	public void SaveScore(Stage stage, int level, int score) {
		int prevScore = GetScore(stage, level);
		// Keeps only the best score: an equal or lower one is ignored, and any score of 0 or more
		// beats the -1 default.
		if ( score > prevScore ) {
			PlayerPrefs.SetInt( GetScoreKey(stage, level), score );
		}
	}
	
	public bool IsEndlessMode() {
		return StageName == Stage.BACKYARD;
	}
	
	public void SaveEndlessModeScore(int score) {
		// Inserts score into the three-slot table, kept highest first, then writes every slot
		// back. A slot equal to score marks it as already present, so it is never added twice.
		// Otherwise the first empty (-1) or lower slot takes it, and the slots below shift down,
		// dropping the last. For example, {500, 300, -1} with 400 becomes {500, 400, 300}, while
		// 300 leaves it unchanged.
		int[] scores = GetEndlessModeScores();
		
		// Sorting descending makes the first slot the new score beats the place where it belongs.
		System.Array.Sort(scores, delegate(int i1, int i2) {
			return i2.CompareTo(i1);
		});
		
		bool wasFound = false;
		for (int i = 0; i < scores.Length; i++) {
			Debug.Log("score: " + score + ", prev score: " + scores[i] + ", i: " + i);
			if ( scores[i] == score ) {
				wasFound = true;
			}
			else if ( scores[i] < 0 || score > scores[i] ) {
				if ( !wasFound ) {
					for(int j = scores.Length - 1; j > i; j-- ) {
						scores[j] = scores[j-1];
					}
					scores[i] = score;
					wasFound = true;
				}
			}
			
			PlayerPrefs.SetInt( "SCORE_ENDLESS_" + i , scores[i] );
		} // end for
	}

	public int[] GetEndlessModeScores() {
		// Slots never written read as -1, so a fresh install returns {-1, -1, -1}.
		int[] scores = new int[3];
		for(int i = 0; i < scores.Length; i++) {
			scores[i] = PlayerPrefs.GetInt("SCORE_ENDLESS_" + i, -1);
		}
		
		return scores;
	}

	/**
	 * Saves the data on the device.
	 */
	public void SaveData() {
		// Writes back whatever save state the database currently holds.
		database.WriteSaveState( database.GetCurrentSaveState() );
	}
	
	public void ReadSavedData() {
	}
	
	public void RecordEndlessModeTime(float endTime) {
		// The duration is endTime minus the value given to SetEndlessModeStartTime, so both must
		// come from the same clock.
		Muneris.LogEventParams(FlurryEventKeys.BACKYARD,
					"duration", (endTime - endlessModeStartTime));
	}
	
	public void SetEndlessModeStartTime(float startTime) {
		endlessModeStartTime = startTime;	
	}
	
	public bool ShouldShowRateUs() {
		// GetInt defaults to 0 here, so the prompt stays possible until SaveRateUs stores 1.
		if ( PlayerPrefs.GetInt( RATE_US_KEY ) == 1 ) {
			return false;
		}
		
		// player has unlocked past 10, so start checking levels
		// this value is incremented in OnLevelWasLoaded()
		if (IsLevelUnlock(Stage.BEDROOM, 11) && numLevelsPlayed == -1 ) {
			numLevelsPlayed = 0;
			return true;
		}
		else if ( numLevelsPlayed >= 10 ) {
			numLevelsPlayed = 0;
            return true;
		}
		
		return false;
	}

	public void OnCreditsReceivedChangeUI(InAppManager.Product.ProductType productType) {
		
		GameObject text_obj = null;
		string path = "CoinsHandle/";		
		string creidtString = "0";
		
		// Only BOTTLECAPS and CANDIES have a label under CoinsHandle. Any other product type leaves
		// text_obj null, so nothing changes.
		if (productType == InAppManager.Product.ProductType.BOTTLECAPS) {
			text_obj = GameObject.Find( path + "TextCoins" );
			creidtString = "x " + AppManager.GetInstance().GetDatabase().GetCurrentSaveState().inventory.Coin;
		} else if (productType == InAppManager.Product.ProductType.CANDIES) {
			text_obj = GameObject.Find( path + "TextPremiumCoins" );
			creidtString = "x " + AppManager.GetInstance().GetDatabase().GetCurrentSaveState().inventory.PremiumCoin;
		}

		if ( text_obj ) {
			// Writes to a GUIText if there is one, else to a TextMesh. Any exception here is
			// swallowed, so this method returns normally.
			try {
				if ( text_obj.guiText ) {
					text_obj.guiText.text = creidtString;	
				}
				else if ( text_obj.GetComponent<TextMesh>() ) {
					text_obj.GetComponent<TextMesh>().text = creidtString;
				}	
			} catch ( Exception ) { }
		}
	}
	
	public void SaveRateUs() {
		// Stops ShouldShowRateUs from allowing the prompt again, since the flag persists in
		// PlayerPrefs.
		PlayerPrefs.SetInt(RATE_US_KEY, 1);
	}
	
	public static void OpenUrl(String url) {
		Application.OpenURL( url );
	}
} // end class
