/// <summary>
/// Quits the application when the alert closes with OK; any other option does nothing.
/// </summary>
internal class QuitAlertListener : Muneris.AlertListener {

	public void OnAlertClosed (string option)
	{
		switch(option) {
			case "OK" :
				UnityEngine.Application.Quit();
				break;
			case "Cancel" :
				break;
		}
	}
}
