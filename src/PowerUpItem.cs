/*
 * Inventory entry holding a power-up's bonus type, occurrence value and its costs in coins and
 * candy.
 */
using UnityEngine;

public class PowerUpItem : Inventory.InventoryItem {
	
	public BONUS bonusType = BONUS.ITEM;
	public float occurrence = 1f;
	public int costCoins = 1;
	public int costCandy = 1;
}
