/*
 * Any collision on this object triggers a flash on the first ScreenFlash found.
 */
using UnityEngine;

public class ScreenFlashNotifier : MonoBehaviour 
{
	private void OnCollisionEnter( Collision c )
	{
		ScreenFlash flasher = FindObjectOfType( typeof( ScreenFlash ) ) as ScreenFlash;
		flasher.Flash();
	}
}
