/// <summary>
/// Handles banner ad callbacks, logging failures as Unity errors and ignoring others.
/// </summary>
internal class AdDelegate : Muneris.AdListener {

	public void OnBannerClosed ()
	{
	}

	public void OnBannerFailed (string error)
	{
		UnityEngine.Debug.LogError("BANNER FAILED: "+error);
	}
		

	public void OnBannerLoaded ()
	{
	}

}
