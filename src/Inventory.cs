/*
 * A list of named items plus coin and premium coin balances. Adding a name already present adds
 * its count to the existing entry rather than storing a second one. Items are kept as the objects
 * passed in, so callers share them. UseItem removes an entry only once its count is zero or below
 * and does not decrement the count itself.
 */
using UnityEngine;
using System.Collections.Generic;


public class Inventory {
	
	public enum ItemType{
		CONSUMABLE,
		NONCONSUMABLE,
		CURRENCY
	};
	
	public class InventoryItem{
		public string name;
		public int count;
		public int numActive;
		public ItemType itemType;
		public string image;
		public string title;

		public int priceCoin;
		public int pricePremiumCoin;
		/// <summary>
		/// These defaults apply to items built by the shorter constructors, such as the blank item
		/// the XML reader fills.
		/// </summary>
		public int packContent = 1;
		public float probability = 1.0f;

		public string description = string.Empty;

		public InventoryItem(string name, int count, ItemType itemType, string image, string title){
			this.name = name;
			this.count = count;
			this.itemType = itemType;
			this.image = image;
			this.title = title;
		}
		
		public InventoryItem(string name, int count, ItemType itemType, string image, string title, int priceCoin, int pricePremiumCoin, int packContent, float probability, string description){
			this.name = name;
			this.count = count;
			this.itemType = itemType;
			this.image = image;
			this.title = title;
			this.priceCoin = priceCoin;
			this.pricePremiumCoin = pricePremiumCoin;
			this.packContent = packContent;
			this.probability = probability;
			this.description = description;
		}
		public InventoryItem(){
		}
	}
	
	private List<InventoryItem> storedItems;
	protected int coin;
	protected int premiumCoin;
	
	public int Coin { 
		get{
			return this.coin;
		}
		set{
			this.coin = value;
		}
	}
	
	public int PremiumCoin{
		get{
			return this.premiumCoin;
		}
		set{
			this.premiumCoin = value;
		}
	}
	public Inventory () {
		this.storedItems = new List<InventoryItem>();
    }
	
	public void Add(string itemName)
	{
		Add(itemName,1,ItemType.CONSUMABLE, null, itemName);
	}

	public void Add(string itemName, int count, ItemType itemType, string image, string title)
	{
		InventoryItem item = new InventoryItem(itemName, count, itemType, image, title);
		Add(item);
	}

    public void Add(InventoryItem item)
    {
        try
        {
            // Find returns null when no name matches, and the resulting NullReferenceException
            // sends control to the catch, which appends the item.
            storedItems.Find((obj) =>
            {
                return obj.name == item.name;
            }).count += item.count;
        }
        catch
        {
            storedItems.Add(item);
        }
    }

	public void Remove(string itemName)
	{
		storedItems.RemoveAll((obj) => { return obj.name == itemName; });
	}

	public void Reset()
	{
		storedItems.Clear();
	}

	public List<InventoryItem> GetItems(){
		// Returns the live list, so a caller's changes alter this inventory.
		return this.storedItems;
	}

	public InventoryItem GetItemAtIndex(int index){
		return this.storedItems[index];
	}

    public InventoryItem GetItem(string itemName)
    {
        return this.storedItems.Find((obj) => { return obj.name == itemName; });
    }

	public void UseItem(string itemName)
	{
		InventoryItem target = GetItem(itemName);
		// An item with a positive count is left alone, and an unknown name does nothing.
		if (target != null && target.count <= 0)
		{
			storedItems.Remove(target);
		}
	}

	public void outputItems(){
		foreach (InventoryItem item in storedItems)
		{
			Debug.Log(item.name + ": " + item.count);
		}
	}
}
