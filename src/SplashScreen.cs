/*
 * Loads scene 1 on top of the splash and checks each frame until an object named Handle exists. It
 * then runs the progress bar for three seconds, activates Handle and removes the splash.
 */
using UnityEngine;
using System.Collections;

public class SplashScreen : MonoBehaviour {
	AsyncOperation async;
	public ProgressBar progressBar;

	IEnumerator Start()
	{
		Application.LoadLevelAdditive((int)Scene.TITLE);
		
		GameObject handle = GameObject.Find("Handle");
		while(handle == null)
		{
			handle = GameObject.Find("Handle");
			
			yield return null;
		}
		
		progressBar.enabled = true;
		
		yield return new WaitForSeconds(3f);
		
		handle.SetActiveRecursively(true);
		Destroy(gameObject);	
	}	
}
