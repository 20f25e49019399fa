/*
 * Flashes the main camera background to FlashColor twice, with each phase lasting FlashDuration,
 * then returns it to the color captured at Start.
 */
using UnityEngine;
using System.Collections;

public class ScreenFlash : MonoBehaviour 
{
	private Color originalColor;
	
	public float FlashDuration = 0.05f;
	public Color FlashColor = Color.white;
	
	private void Start()
	{
		originalColor = Camera.mainCamera.backgroundColor;
	}
	public void Flash()
	{
		// A new call restarts the sequence instead of letting two flashes interleave.
		StopAllCoroutines();
		StartCoroutine( DoFlash() );
	}
	
	private IEnumerator DoFlash()
	{
		Camera.mainCamera.backgroundColor = FlashColor;
		yield return new WaitForSeconds( FlashDuration );
		Camera.mainCamera.backgroundColor = originalColor;
		yield return new WaitForSeconds( FlashDuration );
		Camera.mainCamera.backgroundColor = FlashColor;
		yield return new WaitForSeconds( FlashDuration );
		Camera.mainCamera.backgroundColor = originalColor;
	}
}
