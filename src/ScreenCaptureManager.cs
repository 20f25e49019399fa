/*
 * Saves a numbered screenshot each time F is released, raising the number after every capture.
 */
using UnityEngine;

public class ScreenCaptureManager : MonoBehaviour {	

	int screenshotNumber = 16;

	// Update is called once per frame
	void Update () {
		if(Input.GetKeyUp(KeyCode.F))
		{
			Application.CaptureScreenshot("MonsterSmash_"+screenshotNumber+".png");
			screenshotNumber++;
		}
	}
}
