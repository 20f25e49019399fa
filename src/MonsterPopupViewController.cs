/*
 * Shows a monster popup that slides in and out through MoveTowardBehaviour. DoneMoving enables
 * touches after the popup moves in. A touch then starts the move back, and the next DoneMoving
 * switches the game to NotStarted 0.1 seconds later. Set fills in the name, wraps the description
 * and scales the icon.
 */
using UnityEngine;
using System;

public class MonsterPopupViewController : UIViewController {
	
	public Renderer icon;
	
	public TextMesh monsterName;
	
	public TextMesh monsterDescription;
	
	private bool canInteract = false;
	
	private bool isClosing = false;
	
	private Vector3 oldScale = Vector3.zero;
	
	void Awake()
	{
		// Baseline for Set, so repeated calls scale from the original size and do not compound.
		oldScale = icon.transform.localScale;
	}
	
	public override void OnTouchEnded(UITouch touch)
	{	
		if( canInteract ){
			MoveTowardBehaviour mTBScript = (MoveTowardBehaviour)GetComponent(typeof(MoveTowardBehaviour));
            mTBScript.MoveBack();
			mTBScript.ResetTrigger();
			
			isClosing = true;
			canInteract = false;
		}
	}
	
	private void DoneMoving()
	{
		Debug.Log( "Done Moving" );
		if( isClosing ){
			Invoke( "SwitchState", 0.1f );
		}else{
			canInteract = true;
		}
	}
	
	private void SwitchState(){
		GameManager.GetInstance().SwitchTo( GameState.NotStarted );
	}
	
	public void Set( string monsterName, string monsterDescription, Texture2D monsterIcon, int scaleX, int scaleY )
	{
		this.monsterName.text = monsterName;
		SetText(this.monsterDescription, monsterDescription, 18);
		icon.renderer.material.mainTexture = monsterIcon;
		// Each factor is halved against the baseline: 2 keeps the original size, 4 doubles it and
		// 1 halves it.
		icon.transform.localScale = new Vector3( oldScale.x * scaleX / 2, oldScale.y * scaleY / 2, oldScale.z );
	}
	
	public void SetText( TextMesh textMesh, string text, float lineLength )
	{
		if( String.IsNullOrEmpty( text ) ){
			textMesh.text = String.Empty;
			return;
		}
		
		// Builds the text one word at a time and measures the rendered width after each word; when
		// the width exceeds lineLength, the word is taken off and placed after a line break.
		string[] split = text.Split( " "[0] );
		string lines = String.Empty;
		for( int i=0;i<split.Length;i++ ){
			string word = split[i].Trim();
			if( i == 0 ){
				lines = split[0];
                textMesh.text = lines;
            }
			
			if( i > 0 ){
            	lines = lines + " " +  word;
                textMesh.text = lines;
            }
			
			float width = textMesh.renderer.bounds.size.x;
			if( width > lineLength ){
				// Removes only the word, so its leading space stays at the end of the finished
				// line.
				lines = lines.Substring( 0, lines.Length - word.Length );
				lines = lines + "\n" + word;
                textMesh.text = lines;
			}
		}
	}
}
