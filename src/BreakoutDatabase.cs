/*
 * Loads item and monster definitions from XML text assets, reads room layouts that refer to those
 * monsters by name, and reads and writes the player's save file. The constructor creates the
 * monsters dictionary before calling Initialize, because Initialize runs LoadData, which calls
 * back into ExtractData here to fill both the store and the monster table. Rooms can only be read
 * after that load, since each enemy entry looks up a loaded monster. Save reading attaches fresh
 * inventories to the current save state; writing builds the XML as one string and overwrites
 * Save.xml.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;
using System.IO;

public class BreakoutDatabase : Database 
{
    /// <summary>
    /// Monster definitions keyed by their name attribute; a later definition with the same name
    /// replaces an earlier one.
    /// </summary>
    private Dictionary<string,Monster> monsters;
	public BreakoutDatabase () : base(){
		// Must exist before Initialize runs, since loading the data file reaches ReadMonster,
		// which stores into this dictionary.
		monsters = new Dictionary<string, Monster>();
        base.Initialize();
    }

    /// <summary>
    /// LoadData calls this once per node. Only start elements matter: item and monster elements go
    /// to their readers, and an include element loads another asset through LoadData, which reuses
    /// this same dispatch.
    /// </summary>
    public override void ExtractData(XmlReader reader)
    {
        switch (reader.NodeType)
        {
			case XmlNodeType.Element:
				if (reader.Name == "item")
				{
					ReadItem(reader);
				}else if(reader.Name == "monster")
				{
					ReadMonster(reader);
				}else if(reader.Name == "include")
				{
					string includeFile = reader.GetAttribute("file");
					// The included asset is read to its end before the outer reader continues, so
					// its definitions exist for later elements of the outer file.
					LoadData (includeFile);
				}
                break;
		}
	}

	/// <summary>
	/// Builds one store item from child elements that each carry a value attribute. The first end
	/// element met finishes the item, so children must be empty elements such as &lt;image
	/// value="..."/&gt;; a child with a closing tag would end the item early. If the stream ends
	/// first, the item is never added.
	/// </summary>
	private void ReadItem(XmlReader reader)
	{
		Inventory.InventoryItem item = new Inventory.InventoryItem ();
		item.name = reader.GetAttribute ("name");
		
		while (reader.Read()) {
			switch(reader.NodeType)
			{
			case XmlNodeType.Element:
				if(reader.Name == "image")
				{
					item.image = reader.GetAttribute("value");
				}
				if(reader.Name == "type")
				{
					// Enum.Parse throws if the value is missing or names no ItemType member, and
					// nothing here catches it.
					item.itemType = (Inventory.ItemType) System.Enum.Parse(typeof (Inventory.ItemType), reader.GetAttribute("value"));
				}
				if(reader.Name == "title")
				{
					item.title = reader.GetAttribute("value");
				}
				if(reader.Name == "priceCoin")
				{
					item.priceCoin = int.Parse(reader.GetAttribute("value"));
				}
				if(reader.Name == "pricePremiumCoin")
				{
					item.pricePremiumCoin = int.Parse(reader.GetAttribute("value"));
				}
				if(reader.Name == "packContent")
				{
					item.packContent = int.Parse(reader.GetAttribute("value"));
				}
				if(reader.Name == "probability")
				{
					item.probability = float.Parse(reader.GetAttribute("value"));
				}
				if(reader.Name == "desc"){
					item.description = reader.GetAttribute("value");
				}
				break;
			case XmlNodeType.EndElement:
				// Store.Add ignores a name it already holds, so for items the first definition
				// wins, unlike monsters.
				store.Add(item);
				return;
			}
		}	
	}

    /// <summary>
    /// Same pattern as ReadItem: child elements fill a Monster and the first end element stores it.
    /// Fields not given keep Monster's defaults, such as 1 coin and 5 defeat points.
    /// </summary>
    private void ReadMonster(XmlReader reader)
    {
        Monster monster = new Monster();
        monster.name = reader.GetAttribute("name");
        while (reader.Read())
        {
            switch (reader.NodeType)
            {
                case XmlNodeType.Element:
                    if (reader.Name == "title")
                    {
                        monster.title = reader.GetAttribute("value");
                    }
                    if (reader.Name == "image")
                    {
                        monster.image = reader.GetAttribute("value");
                    }
                    if (reader.Name == "hp")
                    {
                        monster.standardHP = int.Parse(reader.GetAttribute("standard"));
                        monster.fireballHP = int.Parse(reader.GetAttribute("fireball"));
                        monster.bombballHP = int.Parse(reader.GetAttribute("bombball"));
                    }
                    if (reader.Name == "size")
                    {
                        monster.sizeX = int.Parse(reader.GetAttribute("x"));
                        monster.sizeY = int.Parse(reader.GetAttribute("y"));
                    }
					if(reader.Name == "description"){
						monster.description = reader.GetAttribute("value");
					}
					if(reader.Name == "coins"){
						int coinValue;
						// TryParse means a missing or non-numeric coins value keeps the default
						// instead of throwing like the other numeric fields.
						if(int.TryParse(reader.GetAttribute("value"), out coinValue)){
							monster.coins = coinValue;
						}
					}
					if(reader.Name == "points"){
						monster.defeatPoints = int.Parse(reader.GetAttribute("value"));
					}
                    if (reader.Name == "bonus")
                    {
                        monster.bonus = (BONUS) System.Enum.Parse(typeof(BONUS), reader.GetAttribute("value"));
                    }
                    if (reader.Name == "class")
                    {
                        try
                        {
                            // The type named by the name attribute is created with its
                            // parameterless constructor. An unknown type name, or one that is not
                            // a RoomMonsterBehaviour, throws inside the try and leaves beh null.
                            monster.beh = (Monster.RoomMonsterBehaviour)System.Activator.CreateInstance(System.Type.GetType(reader.GetAttribute("name")));
                        }
                        catch {}
                    }
                    break;
                case XmlNodeType.EndElement:
                    // Indexer assignment, so a duplicate monster name overwrites the earlier
                    // entry.
                    monsters[monster.name] = monster;
                    return;
            }
        }
    }

    /// <summary>
    /// Reads the room name and enemy placements until the first end element, then returns the room;
    /// returns null if the stream ends first. The reader starts before the room element, so that
    /// element is seen inside this loop, and its own end element is what returns the room, which
    /// means enemy elements must be empty elements.
    /// </summary>
    public RoomDef ReadRoom(XmlReader reader)
    {
        RoomDef room = new RoomDef();

        while (reader.Read())
        {
            switch (reader.NodeType)
            {
                case XmlNodeType.Element:
                    if (reader.Name == "enemy")
                    {
                        try
                        {
                            // An unknown monster name or an unparsable x or y throws here; the
                            // catch logs a warning and skips only that enemy.
                            RoomMonsterEntry enemy = new RoomMonsterEntry(this.monsters[reader.GetAttribute("name")],
                                                                          int.Parse(reader.GetAttribute("x")),
                                                                          int.Parse(reader.GetAttribute("y")));

                            room.monsters.Add(enemy);
                        }
                        catch
                        {
                            Debug.LogWarning("enemy name: " + reader.GetAttribute("name"));
                        }
                    }
                    if (reader.Name == "room")
                    {
                        room.name = reader.GetAttribute("name");
                    }
                    break;
                case XmlNodeType.EndElement:
                    return room;
            }
        }
        return null;
    }

    public RoomDef ReadRoomFromFile(string filename)
    {
        // Resources.Load returns null for a missing asset, and data.text then throws.
        TextAsset data = (TextAsset)Resources.Load(filename, typeof(TextAsset));
        XmlReader reader = XmlReader.Create(new StringReader(data.text));
        RoomDef room = this.ReadRoom(reader);
        return room;
    }

    /// <summary>
    /// The first Read lands on the root save element written by WriteSaveState, so the loop sees
    /// its children. Inventories are attached to the current save state only at the first end
    /// element, normally the closing save element; if the stream ends without one, the state is
    /// returned unchanged.
    /// </summary>
    public override Database.SaveState ReadSaveState(XmlReader reader)
    {
        Database.SaveState state = GetCurrentSaveState();
        Inventory inventory = new Inventory();
        Inventory activeItems = new Inventory();
        reader.Read();
        while (reader.Read())
        {
            switch (reader.NodeType)
            {
                case XmlNodeType.Element:
                    if (reader.Name == "item")
                    {
						// This is the store's own item object, so setting count here changes it
						// for everyone holding it. An unknown name gives null and throws, which
						// ReadSaveStateFromFile catches and logs.
						Inventory.InventoryItem item = store.GetItem(reader.GetAttribute("name"));
						item.count = int.Parse(reader.GetAttribute("qty"));
						inventory.Add(item);
                    }
                    if (reader.Name == "activeItem")
                    {
						string itemName = reader.GetAttribute("name");
						Inventory.InventoryItem defaultItem = store.GetItem(itemName);
						// Active items get a separate copy built from the store definition, so
						// their quantity does not touch the store's item.
						Inventory.InventoryItem activeItem = new Inventory.InventoryItem(defaultItem.name, int.Parse(reader.GetAttribute("qty")), defaultItem.itemType, defaultItem.image, defaultItem.title, defaultItem.priceCoin, defaultItem.pricePremiumCoin, defaultItem.packContent, defaultItem.probability, defaultItem.description);
						activeItems.Add(activeItem);
                    }
                    if (reader.Name == "coins")
                    {
                        inventory.Coin = int.Parse(reader.GetAttribute("value"));
                    }
                    if (reader.Name == "pcoins")
                    {
                        inventory.PremiumCoin = int.Parse(reader.GetAttribute("value"));
                    }
                    break;
                case XmlNodeType.EndElement:
                    // Assigned only here, so a save that throws part way leaves the state's
                    // previous inventories in place.
                    state.inventory = inventory;
                    state.activeItems = activeItems;
                    return state;
            }
        }
        return state;
    }

    public Monster GetMonster(string name)
    {
        // Throws KeyNotFoundException for a name that was never loaded.
        return this.monsters[name];
    }

    /// <summary>
    /// Writes coins, premium coins, inventory items and active items in the layout ReadSaveState
    /// reads back. The path is fixed to Save.xml rather than taken from saveStateFilename, whose
    /// default is the same name.
    /// </summary>
    public void WriteSaveState(Database.SaveState state)
    {
        string output = "<save>\n";
        output += "\t<coins value=\"" + state.inventory.Coin + "\" />\n\n";
        output += "\t<pcoins value=\"" + state.inventory.PremiumCoin + "\" />\n\n";
		foreach (Inventory.InventoryItem item in state.inventory.GetItems()) {
			output += "\t<item name=\"" + item.name + "\" qty=\""+item.count+"\" />\n";
		}
        output += "\n";
		foreach (Inventory.InventoryItem item in state.activeItems.GetItems()) {
			output += "\t<activeItem name =\"" + item.name + "\" qty=\""+item.count+"\" />\n";
		}
        output += "\n";
        output += "</save>\n";

        // FileMode.Create truncates an existing file, so the previous save is replaced in full.
        FileStream fs = new FileStream(Application.persistentDataPath + "/Save.xml", FileMode.Create, FileAccess.Write);

        StreamWriter writer = new StreamWriter(fs);
        writer.Write(output);
        // Flushing before closing the stream is needed so the writer's buffered text reaches the
        // file.
        writer.Flush();
        fs.Close();
    }
}
