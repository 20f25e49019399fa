/*
 * Takes a random store item name when the power-up spawns and shows the matching drop texture if
 * one exists. On pickup during play it applies an effect chosen by that name.
 */
using UnityEngine;

public class TestPowerup : PowerUpBase 
{
	private string powerupName = "ExtraLife";

	private const int BONUS_COINS = 10;
	private const int BONUS_PREMIUM_COINS = 20;

	void Awake () 
	{
		powerupName = AppManager.GetInstance().GetDatabase().store.randomItemName ( (float) AppManager.GetInstance().RandomNumber() );

		if (string.IsNullOrEmpty(powerupName))
		{
			Destroy(gameObject);
		}
			

		Texture2D texture = (Texture2D)Resources.Load("itemdrops/" + powerupName, typeof(Texture));
		if(texture)
		{
			renderer.material.mainTexture = texture;
			renderer.material.color = Color.gray;
		}
	}
	
	public void DestroyPowerup()
	{
		Destroy(gameObject);
	}
	
	protected override void OnPickup()
	{
		// Outside the Playing state a pickup does nothing at all, not even the base pickup
		// handling.
		if(GameManager.GetInstance().GetCurrentState() != GameState.Playing)
		{
			return;
		}
		
		base.OnPickup();
		
		// The substring checks come first, so any name containing Paddle goes to PaddleModifier
		// before the exact-name cases are tried.
		if(powerupName.Contains("Paddle"))
		{
			GameManager.GetInstance().PaddleModifier(powerupName);
		}
		else if(powerupName.Contains("BallMod"))
		{
			GameManager.GetInstance().BallModifier(powerupName);
		}
		else if(powerupName == "ExtraLife")
		{
			GameManager.GetInstance().AddLife( 1 );
		}
		else if( powerupName == "coins" )
		{
			GameManager.GetInstance().AddCoins( BONUS_COINS );
		}
		else if( powerupName == "premiumCoins" )
		{
			GameManager.GetInstance().AddPremiumCoins( BONUS_PREMIUM_COINS );
		}
		else
		{
		}
	}
	
	private void Execute( string powerupName )
	{
		Powerup powerup = FindObjectOfType(typeof(Powerup)) as Powerup;
		
		powerup.OnPickup(powerupName);
	}
}
