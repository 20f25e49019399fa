/*
 * Resets Time.timeScale to 1 whenever the alert closes, whatever option was chosen.
 */
using UnityEngine;

internal class UnpauseAlertListener : Muneris.AlertListener {

	public void OnAlertClosed (string option)
	{
		Time.timeScale = 1.0f;
	}
}
