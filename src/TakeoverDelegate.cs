/// <summary>
/// Logs Muneris takeover events and raises the static onTakeoverDismissed event when a takeover is
/// dismissed or fails to load, so listeners can resume either way.
/// </summary>
internal class TakeoverDelegate : Muneris.TakeoverListener {

	public delegate  void TakeoverFinishedDel();
	public static event TakeoverFinishedDel onTakeoverDismissed;

	public void DidFailedToLoadTakeover ()
	{
		UnityEngine.Debug.LogError("Takeover load has failed");
		featuredAppClosed();
	}
	
	public void DidFinishedLoadingTakeover ()
	{
		UnityEngine.Debug.Log("Takeover has finished loading");
	}
	
	public void OnDismissTakeover ()
	{
		UnityEngine.Debug.Log("Takeover has been dismissed");
		featuredAppClosed();
	}
	
	public bool ShouldShowTakeover ()
	{
		return true;
	}

	public void featuredAppClosed() {
		if(onTakeoverDismissed != null) {
			onTakeoverDismissed();
		}
	}
}
