/*
 * Drags a knob along x between minX and maxX in world space and reports where it sits as a 0 to 1
 * value. A touch that hits the knob, or its parent while moving, moves the knob to the touch's
 * world x, clamped to that range. Update then recomputes value from the knob's position every
 * frame.
 */
using UnityEngine;

public class Slider : UIViewController {
	
	protected float minX = -0.5071241f;
	protected float maxX = 0.5460253f;
	private float value = 1f;
	
	public override void Awake () {

	}
	
	public override void OnTouchBegan(UITouch touch) {
		if (raycastTouch( touch.position ) == this.gameObject) {
			Vector3 worldPos = Camera.main.ScreenToWorldPoint(new Vector3(touch.position.x, touch.position.y, this.transform.position.z));
			MoveKnobToPos(worldPos.x);
		}
	}
	
	public override void OnTouchMoved(UITouch touch) {
		if ( raycastTouch( touch.position ) == this.gameObject || raycastTouch (touch.position) == this.transform.parent.gameObject) {
			Vector3 worldPos = Camera.main.ScreenToWorldPoint(new Vector3(touch.position.x, touch.position.y, this.transform.position.z));
			
			MoveKnobToPos(worldPos.x);
		}
	}
	
	public float Value() {
		return value;
	}
	
	public void SetValue(float val) {
		value = val;
		// This is the inverse of the mapping in Update: val 0 puts the knob at minX, 1 at maxX and
		// 0.5 at the midpoint. The input is not clamped, so values outside 0 to 1 place the knob
		// outside the range.
		float xPos = val * (maxX - minX) + minX;
		transform.position = new Vector3( xPos, transform.position.y, transform.position.z );
    }
    
    public void PureSetValue(float val) {
		// Changes only the stored number; the next Update recomputes value from the knob's
		// position and replaces it.
		value = val;		
	}
	
	private void MoveKnobToPos(float x) {
		
		x = Mathf.Clamp(x, minX, maxX);
		
		this.transform.position = new Vector3(x, this.transform.position.y, this.transform.position.z);
	}
	
	// Update is called once per frame
	void Update () {
		base.Update();
		value = ( this.transform.position.x - minX ) / ( maxX - minX );
	}
} // end class
