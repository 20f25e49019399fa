/*
 * Slides the bar along x from origX toward destX over three seconds, stopping at destX, and shows
 * the share of that distance covered as a loading percentage.
 */
using UnityEngine;

public class ProgressBar : MonoBehaviour
{
	public float origX;

	private float origY;
	private float origZ;
	private Transform myTransform;
	private float distance = 1f;
	public TextMesh loadingProgress;

	public float speed = 2.0f;
	public float scale = 5.0f;
	public float destX = 1.0f;
	private float DURATION = 3.0f;

	void Awake() {
		myTransform = transform;
		origY = myTransform.position.y;
		origZ = myTransform.position.z;
		
		myTransform.position = new Vector3(origX, origY, origZ);

		speed = Mathf.Abs((destX - origX) / DURATION);
		distance = destX - origX;
	}

	void Update() {
		float newPos = myTransform.position.x;
		myTransform.position = new Vector3(Mathf.Min(newPos + (Time.deltaTime * speed), destX), origY, origZ);
		// Reads the position from before this frame's move, so the text trails the bar by a frame;
		// with origX 0 and destX 2, x at 1 shows 50%.
		loadingProgress.text = "Loading... " + Mathf.RoundToInt(Mathf.Abs((newPos - origX) / (destX - origX)) * 100) + "%";
	}
}
