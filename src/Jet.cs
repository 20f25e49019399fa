/*
 * On wake, gives this object's particle renderer the assigned material, but only when the app's
 * current stage is BACKYARD or ATTIC.
 */
using UnityEngine;

public class Jet : MonoBehaviour {

	public Color originalColor;
	public Color alternateColor;
	public Material mat;
	
	// Use this for initialization
	void Awake () {
		if ( AppManager.GetInstance().StageName == Stage.BACKYARD || AppManager.GetInstance().StageName == Stage.ATTIC ) {
			gameObject.GetComponent(typeof(ParticleRenderer)).renderer.material = mat;
		}
	}
}
