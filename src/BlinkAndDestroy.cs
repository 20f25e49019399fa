/*
 * Switches the material alpha between 0.5 and 0.7 every 0.3 seconds through a self-rescheduling
 * Invoke. After the given delay, it hands the stored collision back to the block's
 * SuperOnCollisionExit.
 */
using UnityEngine;

public class BlinkAndDestroy : MonoBehaviour {

	private float SPEED = 0.3f;
	private MonsterBlock behaviour;
	private Collision collision;
	
	public void DestroyAfterSomeSeconds(float seconds, MonsterBlock behaviour, Collision collision) {
		this.behaviour = behaviour;
		this.collision = collision;
		Invoke("destroy", seconds);
		blink();
	}
	
	private void destroy() {
		behaviour.SuperOnCollisionExit(collision);
	}
	
	private void blink() {
		Color color = renderer.material.color;
		float a = 0.5f;
		
		if ( color.a == 0.5f ) {
			a = 0.7f;
		}
		
		renderer.material.color = new Color (color.r, color.g, color.b, a);
		Invoke("blink", SPEED);	
	}
} // end class
