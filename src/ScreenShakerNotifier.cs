/*
 * Shakes the ScreenShaker found at Start by each collision's relative velocity, so harder hits
 * shake more.
 */
using UnityEngine;

public class ScreenShakerNotifier : MonoBehaviour 
{
	private ScreenShaker shaker;
	
	private void Start()
	{
		shaker = FindObjectOfType( typeof( ScreenShaker ) ) as ScreenShaker;
	}
	
	private void OnCollisionEnter( Collision c )
	{
		shaker.Shake( c.relativeVelocity );
	}
}
