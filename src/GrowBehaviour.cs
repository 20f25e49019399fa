/*
 * Eases the object's local scale toward a target using unscaled real time, and broadcasts
 * DoneGrowing to it and its children once the scale is within 0.01.
 */
using UnityEngine;

public class GrowBehaviour : MonoBehaviour {
	public Vector3 target;
	private Vector3 originalTarget;
	public float speed = 1.0f;
	private float timer;
	private Transform myTransform;
	private Vector3 start;
	private bool done;
	
	private float updateInterval;
	private float lastTime;
	
	public void Start() {
		Setup();
	}
	
	private void OnEnable() {
		Setup();
	}
	
	/// <summary>
	/// Saves the current scale for MoveBack and the current target for MoveTo(), then restarts the
	/// easing.
	/// </summary>
	private void Setup() {
		myTransform = this.transform;
		start = myTransform.localScale;
		originalTarget = target;
		MoveTo();
		this.lastTime = Time.realtimeSinceStartup;
	}
	
	private void Update() {
		updateInterval = Time.realtimeSinceStartup - lastTime;
		// For example, with speed 2 the timer reaches its cap of 1 after half a second, and from
		// then on the lerp lands exactly on target.
		timer = Mathf.Min(1.0f, timer + updateInterval*speed);
		if (!done && Vector3.Distance(myTransform.localScale, target) < 0.01f) {
			gameObject.BroadcastMessage("DoneGrowing", SendMessageOptions.DontRequireReceiver);
			done = true;
		}
		
		Vector3 position = myTransform.localScale;
		position.x = Mathf.Lerp(position.x, target.x, timer);
		position.y = Mathf.Lerp(position.y, target.y, timer);
		position.z = Mathf.Lerp(position.z, target.z, timer);
		myTransform.localScale = position;
		lastTime = Time.realtimeSinceStartup;
	}
	
	public void MoveTo(Vector3 target) {
		timer = 0.0f;
		this.target = target;
	}
	public void MoveTo() {
		timer = 0.0f;
		target = originalTarget;
	}
	
	public void MoveBack() {
		target = start;
		timer = 0.0f;
	}
	
	/// <summary>
	/// The move methods leave done set, so DoneGrowing fires again only after this is called.
	/// </summary>
	public void ResetTrigger() {
		done = false;
	}
}
