/*
 * Spins the object about its local z axis at speed degrees per second, caching its transform on
 * start and whenever it is enabled.
 */
using UnityEngine;

public class RotateBehaviour : MonoBehaviour {

	private float timer = 0.0f;

	private Transform myTransform;
	float updateInterval;  
	float lastTime;  	
	public float speed = 1.0f;

	public void Start()
	{
		Setup();
	}

	void OnEnable()
	{
		Setup();
	}

	void Setup()
	{
		myTransform = transform;
	}
	
	void Update() {		
		myTransform.Rotate( new Vector3(0, 0, speed * Time.deltaTime));
	}
}
