/*
 * Shows the score and the bottle caps earned this level, that is, current coins minus
 * GameManager's earlier count; 120 after 100 shows 20.
 */
using UnityEngine;

public class LevelCompleteViewController : UIViewController {
	
	public TextMesh textMesh;
	
	void Awake()
	{	
		Database.SaveState currentSaveState = AppManager.GetInstance().GetDatabase().GetCurrentSaveState();
		textMesh.text = "Score: " + currentSaveState.score + "\nBottle Caps: " + ( currentSaveState.inventory.Coin - GameManager.GetInstance().GetFormerCoins() );
	}
}
