/*
 * Fades the object's material from transparent to opaque gray over LIFETIME seconds, then
 * optionally destroys the object.
 */
using UnityEngine;

public class FadeInBehaviour : MonoBehaviour {

    public float LIFETIME = 3.0f;

    private float fadeCurrentTime = 0.0f;
    public float DestroyAfter = 2.0f;
    public bool doDestroy = false;

    void Start()
    {
        this.renderer.material.color = new Color(0.5f, 0.5f, 0.5f, 0.0f);
    }

	void Update () {
        fadeCurrentTime += Time.deltaTime;

        if (fadeCurrentTime < this.LIFETIME)
        {
            this.renderer.material.color = new Color(0.5f, 0.5f, 0.5f, fadeCurrentTime / this.LIFETIME);
        }
        else if(this.doDestroy && fadeCurrentTime > this.DestroyAfter)
        {
            // DestroyAfter is measured from the same start as the fade, so a value below LIFETIME
            // means destruction right after the fade ends.
            GameObject.Destroy(this.gameObject);
        }
	}
}
