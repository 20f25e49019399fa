// The host's start: the data folder, placeholders for missing art, the scene builders by the
// numbers the scripts load, and the prefabs Resources.Load asks for.
using UnityEngine;

public static partial class Scenes
{
	public static void Setup(string dataFolder)
	{
		EngineHost.Reset();
		Muneris.Reset();
		EngineHost.DataFolder = dataFolder;
		EngineHost.Placeholder = Placeholder;
		EngineHost.RegisterScene(0, Loading);
		EngineHost.RegisterScene(1, Title);
		EngineHost.RegisterScene(2, Map);
		EngineHost.RegisterScene(3, LevelSelection);
		EngineHost.RegisterScene(4, Play);
		EngineHost.RegisterScene(5, ItemStore);
		EngineHost.RegisterScene(6, Currency);
		EngineHost.RegisterScene(7, Settings);
		EngineHost.RegisterScene(8, PremiumStore);
		EngineHost.Build(Prefabs);
	}
}
