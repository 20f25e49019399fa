/*
 * Runs the in-game item bar and the pause menu. Start binds each button to an active save-state
 * item and renames the button's GameObject after that item. OnTouchEnded then acts on that name:
 * paddle items swap the Paddle component, ball modifiers add a component to the ball, and
 * "ExtraLife" adds a life. Each use that takes effect goes through UseItem, which lowers the count
 * on the button and in the save state. HighlightButton darkens a renderer, and a coroutine
 * restores it 0.1 seconds later.
 */
using UnityEngine;
using System;
using System.Collections;
using InventoryItem = Inventory.InventoryItem;

public class IngameMenu : UIViewController
{
	public GameObject btn_Buy;
	
	private GameObject paddleGO;
	
	public ConfirmExitViewController pauseMenu;
	
	public GameItemButton[] gameItemButtons;
	
	/// <summary>
	/// Colour a tapped button returns to; it replaces whatever colour the material had before the
	/// tap.
	/// </summary>
	private Color keyUpColor = new Color( 0.5f ,0.5f ,0.5f ,1 );
	
	private Color keyDownColor = new Color( 0.3f ,0.3f ,0.3f ,1 );
	
	void Start()
	{	
		paddleGO = GameObject.FindGameObjectWithTag( "Paddle" );
		Database database = AppManager.GetInstance().GetDatabase();
		
		if( database == null ) return;
		// Binds only as many buttons as there are both items and buttons; with 5 items and 3
		// buttons, only the first 3 items get a button.
		for( int i=0;i< Mathf.Min( database.GetCurrentSaveState().activeItems.GetItems().Count, gameItemButtons.Length );i++ ){
			gameItemButtons[i].SetCountText();
			InventoryItem item = database.GetCurrentSaveState().activeItems.GetItemAtIndex( i );
			gameItemButtons[i].SetItem( item, item.count );
			
			// OnTouchEnded matches against this name, so an item only does something if its name
			// contains "Paddle" or "BallMod", or is "ExtraLife".
			gameItemButtons[i].gameObject.name = database.GetCurrentSaveState().activeItems.GetItemAtIndex( i ).name;
		}	
	}
	
	public override void Update()
	{
		base.Update();
		// Escape opens the pause menu only if the game has not failed or completed and is not
		// already paused.
		if( Input.GetKeyUp( KeyCode.Escape ) && GameManager.GetInstance().GetCurrentState() != GameState.Failed && GameManager.GetInstance().GetCurrentState() != GameState.Completed ){
			if( !GameManager.GetInstance().isPaused() ){
				HighlightButton( btn_Buy.renderer );
				pauseMenu.Enable();
			}
		}
	}
	
	public override void OnTouchEnded (UITouch touch)
	{
		if( GameManager.GetInstance().isTutorial() ) return;
		GameObject goButtonHit = raycastTouch( touch.position );
		// Before play starts, only the buy button reacts; this runs before the null test, and
		// comparing a null hit to btn_Buy is simply false.
		if( GameManager.GetInstance().GetCurrentState() == GameState.NotStarted ){
			if( goButtonHit == btn_Buy ){
				HighlightButton( btn_Buy.renderer );
				pauseMenu.Enable();
			}	
		}
		
		// Items can be used only while Playing or Respawning.
		if( GameManager.GetInstance().GetCurrentState() != GameState.Playing 
		    && GameManager.GetInstance().GetCurrentState() != GameState.Respawning
		)return;
		if( goButtonHit == null ) return;

		if( goButtonHit == btn_Buy ){
			HighlightButton( btn_Buy.renderer );
			pauseMenu.Enable();
		}else if( goButtonHit.name.Contains( "Paddle" ) && goButtonHit.tag != "Paddle" ){
			HighlightButton( goButtonHit.transform.Find( "rend" ).renderer );
			try{
				Paddle paddle = (Paddle)paddleGO.GetComponent( typeof(Paddle) );
				// Tapping the paddle already in use does nothing and uses no item; the button name
				// must equal the Paddle subclass name, because AddComponent below creates the
				// component from that string.
				if( ( paddle.GetType().ToString() ) != goButtonHit.name ){
					
					paddle.OnChangePaddle();
					Destroy( paddle );
					
					Paddle newPaddle = (Paddle)paddleGO.AddComponent( goButtonHit.name );
					newPaddle.OnSwitchToThisPaddle();
					
					UseItem( goButtonHit );
				}	
			}catch{}
		}else if( goButtonHit.name.Contains( "BallMod" ) ){
			HighlightButton( goButtonHit.transform.Find( "rend" ).renderer );
			// A button named "BallModX" adds a component named "X" to the ball.
			string modifierName = goButtonHit.name.Replace( "BallMod", string.Empty );
			Debug.Log( "ball modifier: " + modifierName );
			GameObject player = GameObject.FindGameObjectWithTag( "Player" );
			if( player == null ) return;
			
			BallModifier ballModScript = (BallModifier)player.GetComponent( typeof(BallModifier) );
			// A different modifier running on the player is finished before the new one starts.
			if( ballModScript && ballModScript.GetType().Name != modifierName ) ballModScript.OnFinish();
			
			GameObject ball = GameObject.Find( "Ball" );
			// An instantiated ball carries the "(Clone)" suffix, so both names are tried.
			if( ball == null ) ball = GameObject.Find( "Ball(Clone)" );
			if( ball == null ) return;
			
			// If the ball already has this modifier, nothing is added and no item is used.
			if( ball.GetComponent( modifierName ) == null ){
				BallModifier ballMod = (BallModifier)ball.AddComponent( modifierName );
				ballMod.Execute();
				((TextMesh)GameObject.Find( "TextCurrentPaddle" ).GetComponent(typeof(TextMesh))).text = "Ball: " + modifierName;
				
				UseItem( goButtonHit );
			}	
			
		}else if( goButtonHit.name == "ExtraLife" ){
			HighlightButton( goButtonHit.transform.Find( "rend" ).renderer );
			GameManager.GetInstance().AddLife( 1 );
			UseItem( goButtonHit );
		}
	}
	
	private void UseItem( GameObject go )
	{
		foreach( GameItemButton button in gameItemButtons ){
			if( button.gameObject == go && button.GetItem() != null ){
				string itemName = button.GetItem().name;
				button.UseItem();
				
				AppManager.GetInstance().GetDatabase().GetCurrentSaveState().activeItems.UseItem( itemName );
				
				// Renaming to "Button" makes the empty button match none of the branches in
				// OnTouchEnded.
				if( button.GetItem().count == 0 ){ //running out of items
					go.name = "Button";
				}
			}
		}
	}
	
	private void HighlightButton( Renderer rend )
	{
		rend.material.color = keyDownColor;
		// The coroutine is started by name; NormalButton receives rend and resets its colour after
		// 0.1 seconds.
		StartCoroutine( "NormalButton", rend );
	}
	
	private IEnumerator NormalButton( Renderer rend )
	{
		yield return new WaitForSeconds( 0.1f );
		rend.material.color = keyUpColor;
	}
}
