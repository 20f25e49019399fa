/*
 * Eases the object toward a target using real time, then broadcasts DoneMoving once within 0.01
 * units; MoveTo and MoveBack retarget and restart the easing, and ResetTrigger rearms the message.
 */
using UnityEngine;

public class MoveTowardBehaviour : MonoBehaviour
{

	public Vector3 target;
	public float speed = 1f;
	private Vector3 originalTarget;
	private float timer;
	private Transform myTransform;
	private Vector3 start;
	private bool done;

	float updateInterval;
	float lastTime;


	public void Start()
	{
		Setup();
	}

	void OnEnable()
	{
		Setup();
	}

	void Setup(){
		myTransform = transform;
		start = myTransform.position;
		originalTarget = target;
		MoveTo();
		lastTime = Time.realtimeSinceStartup;
	}

	void Update()
	{
		updateInterval = Time.realtimeSinceStartup - lastTime;
		// Capped at 1; at speed 1 the Lerp reaches the target exactly one real second after a
		// retarget.
		timer = Mathf.Min(1, timer + updateInterval * speed);
		if(!done && Vector3.Distance(myTransform.position, target) < .01f)
		{
			gameObject.BroadcastMessage("DoneMoving", SendMessageOptions.DontRequireReceiver);
			done = true;
		}
		Vector3 pos = myTransform.position;
		// Lerping from the current position closes a growing share of the remaining gap each
		// frame.
		pos.x = Mathf.Lerp(pos.x,target.x,timer);
		pos.y = Mathf.Lerp(pos.y,target.y,timer);
		pos.z = Mathf.Lerp(pos.z,target.z,timer);
		myTransform.position = pos;
		lastTime = Time.realtimeSinceStartup;
	}

	public void MoveTo(Vector3 target)
	{
		timer = 0;
		this.target = target;
	}

	public void MoveTo()
	{
		timer = 0;
		target = originalTarget;
	}

	public void MoveBack()
	{
		target = start;
		timer = 0;
	}

	public void ResetTrigger()
	{
		done = false;
	}
}
