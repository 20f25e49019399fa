/*
 * Drifts along +z at speed and cycles textures every frameDuration seconds. Its alpha rises from 0
 * to 1 over the first half of LIFETIME and falls back over the second half, then the object
 * destroys itself.
 */
using UnityEngine;

public class Bubblegum : MonoBehaviour {
	
	float curTime;	
	float fadeCurrentTime;
	int curFrame = 0;
	
	public float speed = 3;
	public float frameDuration = 1.0f;
	public float LIFETIME = 3.0f; // fade in, fade out
	public Texture2D[] animFrames;
	
	// Use this for initialization
	void Start () {
		renderer.material.color = new Color(0.5f, 0.5f, 0.5f, 0);
	}
	
	// Update is called once per frame
	void Update () {
		
		this.transform.position += new Vector3(0, 0, speed) * Time.deltaTime;
		
		curTime += Time.deltaTime;
		
		if (curTime > frameDuration) {
			if (++curFrame >= animFrames.Length) {
				curFrame = 0;
			}
			renderer.material.mainTexture = animFrames[curFrame];
			curTime = 0;
		}
		
		// fade 
		fadeCurrentTime += Time.deltaTime;
		// With LIFETIME 3, alpha is 0.5 at 0.75 s, peaks at 1 at 1.5 s, and is back to 0.5 at 2.25
		// s.
		if ( fadeCurrentTime < LIFETIME/2 ) {
			renderer.material.color = new Color(0.5f, 0.5f, 0.5f, 2 * fadeCurrentTime / LIFETIME);
		}
		else if ( fadeCurrentTime > LIFETIME ) {
			Destroy(this.gameObject);
		}
		else {
			renderer.material.color = new Color(0.5f, 0.5f, 0.5f, 2 - 2 * fadeCurrentTime / LIFETIME);
		}
	}
} // end bubblegum
