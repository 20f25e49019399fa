/*
 * Catalogue of item definitions keyed by name. Adding a name already present is ignored, so the
 * first definition wins. Buy adds the item object itself to the target inventory, so purchases
 * share the catalogue's object. randomItemName picks an item by cumulative probability.
 */
using UnityEngine;
using System.Collections.Generic;

public class Store{
	private Dictionary<string, Inventory.InventoryItem> items;
	public Store () {
		items = new Dictionary<string, Inventory.InventoryItem>();
    }
	
	public void Buy(Inventory.InventoryItem item, Inventory destinationInventory)
	{
		destinationInventory.Add(item);
	}
	public void Add(string itemName)
	{
		Add(itemName,1,Inventory.ItemType.CONSUMABLE, null, itemName);
	}
	
	public void Add(string itemName, int count, Inventory.ItemType itemType, string image, string title)
	{
		Inventory.InventoryItem item = new Inventory.InventoryItem(itemName, count, itemType, image, title);
		Add(item);
	}
	
	public void Add(Inventory.InventoryItem item)
	{
		if(items.ContainsKey(item.name)){
			return;
		}else{
			items[item.name] = item;
		}
	}
	
	public Inventory.InventoryItem GetItem(string item)
	{
		if (items.ContainsKey(item))
		{
			return items[item];
		}
		return null;
	}
	
	public void Remove(string itemName)
	{
		
	}
	
	public Dictionary<string,Inventory.InventoryItem> GetItems(){
		return this.items;
	}
	
	public void outputItems(){
		foreach (Inventory.InventoryItem item in this.items.Values)
		{
			Debug.Log(item.name + ": " + item.count);
		}
	}

	public List<Inventory.InventoryItem> GetNonCurrencyItems(){
		List<Inventory.InventoryItem> itemList = new List<Inventory.InventoryItem>(this.items.Values);
		// FindAll copies matching items into a new list, but the items are the catalogue's own
		// objects.
		return itemList.FindAll (IsNotCurrency);
	}

	public List<string> GetNamesNonCurrencyItems(){
		// Uses the string overload of IsNotCurrency, which looks each name up in the dictionary.
		return new List<string>(this.items.Keys).FindAll (IsNotCurrency);
	}

	public bool IsNotCurrency(Inventory.InventoryItem it){
		if (it.itemType == Inventory.ItemType.CURRENCY) {
			return false;
		} else {
			return true;
		}
	}

	public bool IsNotCurrency(string itemName){
		if (this.items [itemName].itemType == Inventory.ItemType.CURRENCY) {
			return false;
		} else {
			return true;
		}
	}

	/// <summary>
	/// Walks items in dictionary enumeration order, adding each probability to a running sum, and
	/// returns the first item whose sum exceeds randomNumber, or null if none does. Example:
	/// probabilities 0.5 and 0.5 give the first item for 0.3, the second for 0.7 and null for 1.0.
	/// </summary>
	public string randomItemName (float randomNumber)
	{
		float sum = 0;
		foreach (Inventory.InventoryItem item in this.items.Values) {
			sum = sum + item.probability;
			if(randomNumber < sum)
			{
				return item.name;
			}
		}
		return null;
	}
}
