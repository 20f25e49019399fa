/*
 * Base data store that loads configuration XML from Resources, holds four save-state slots and a
 * shared Store, and leaves the actual parsing to ExtractData and ReadSaveState, which a subclass
 * overrides. Initialize loads the data file, then builds slot 0 as a new game holding every
 * non-currency store item, then tries to read the save file into the current slot.
 */
using UnityEngine;
using System.Xml;
using System.IO;

public class Database 
{
    public class SaveState
    {
        public int score = 0;
        public Inventory inventory = new Inventory();
        public Inventory activeItems = new Inventory();
        public int life = 1;
    }

    private int currentSaveStateIndex = 0;

    // Save states
    private Database.SaveState[] saveStates = new Database.SaveState[4];

    public Store store = new Store();

    protected string saveStateFilename = "Save.xml";

    protected string configFilename = "Data";

    public Database()
    {
        
    }

    public virtual void Initialize(){
		LoadData(this.configFilename);
        // Create default save state (new game)
        this.saveStates[0] = new Database.SaveState();
		foreach (Inventory.InventoryItem item in this.store.GetNonCurrencyItems()) {
			// These are the store's own item objects, so the count of 3 is also set on the
			// catalogue entries.
			item.count = 3;
			this.saveStates[0].inventory.Add(item);
		}

        // Must follow creation of slot 0, because a subclass reader may start from
        // GetCurrentSaveState; a missing or unreadable file leaves the default game.
        this.ReadSaveStateFromFile(this.saveStateFilename, currentSaveStateIndex);
		this.store.outputItems();
	}

    public void ReadSaveStateFromFile(string filename, int saveStateIndex)
    {
        // Open read stream to XML file
        try
        {
            FileStream fs = new FileStream(Application.persistentDataPath + "/" + filename, FileMode.Open, FileAccess.Read);
            XmlReader reader = XmlReader.Create(fs);
            // Any failure, including a missing file, is logged as a warning and leaves the slot
            // unchanged.
            this.saveStates[saveStateIndex] = this.ReadSaveState(reader);
            fs.Close();
        }
        catch (System.Exception e)
        {
            Debug.LogWarning(e.ToString());
        }
    }

    public void LoadData(string filename)
	{
        TextAsset data = (TextAsset) Resources.Load(filename, typeof(TextAsset));
		XmlReader reader = XmlReader.Create(new StringReader(data.text));
		// The first node is consumed here and never passed to ExtractData; every later node is.
		reader.Read ();
		while (reader.Read()) {
			this.ExtractData(reader);
		}
	}

	public virtual Database.SaveState ReadSaveState(XmlReader reader){
		Database.SaveState state = new Database.SaveState ();

		return state;
	}

	public virtual void ExtractData(XmlReader reader){
		
	}

    public int GetCurrentSaveStateIndex()
    {
        return this.currentSaveStateIndex;
    }

    public void SetCurrentSaveStateIndex(int val)
    {
        this.currentSaveStateIndex = val;
    }

    public Database.SaveState GetCurrentSaveState()
    {
        return this.saveStates[this.currentSaveStateIndex];
    }
}
