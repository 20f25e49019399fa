/*
 * On OK, opens the rating page and stores rate as 1 in PlayerPrefs; other choices do nothing.
 */
using UnityEngine;

internal class RateAlertListener : Muneris.AlertListener {

    private string ratePage = "https://play.google.com/store/apps/details?id=com.tordavex.google.aHerosTale";

	public void OnAlertClosed (string option)
	{
		if(option == "OK"){
            Application.OpenURL(this.ratePage);
            PlayerPrefs.SetInt("rate", 1);
		}else if(option == "Ask me later"){
			// remind me later
		}
	}
}
