/*
 * Moves the object back and forth along z, between its start and scale units beyond it, at a rate
 * set by speed.
 */
using UnityEngine;

public class PingpongBehaviour : MonoBehaviour {

	public float speed = 2.0f;
	public float scale = 5.0f;
	private float origX, origY, origZ;
	private Transform myTransform;

	void Awake() {
		myTransform = transform;
		origX = myTransform.position.x;
		origY = myTransform.position.y;
		origZ = myTransform.position.z;
	}

	void Update() {
		myTransform.position = new Vector3(origX, origY, origZ + Mathf.PingPong(speed * Time.time, scale));
	}
}
