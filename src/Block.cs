/*
 * Gives a brick a wobble and sound when a ball leaves contact. After the wobble it may drop a
 * power-up, then either falls or just hides. It counts as destroyed once off-screen, and the
 * level-complete check reads that flag.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[RequireComponent (typeof (Animation))]
public class Block : MonoBehaviour
{
	public bool shouldBeVisible;
	
	[HideInInspector]
	public bool BlockIsDestroyed = false;
	public AudioClip Sound;
    public bool FallDown = true;
    public Vector3 velocity = Vector3.zero;
    private const float POWERUP_THRESHOLD = 0.5f;
	public PowerUpBase PowerUpPrefab;
	
	void Update()
	{
        if (FallDown && velocity != Vector3.zero)
            transform.position += velocity * Time.deltaTime;
	}
	
	void OnBecameInvisible()
	{
		BlockIsDestroyed = true;
	}

	public void destroy () {
        // Blocks marked to stay visible, which are the loaded room's monsters, survive this call.
        if (!shouldBeVisible)
		    Destroy(gameObject);
	}

    public virtual void OnCollisionExit(Collision c)
    {
        // Restarting cancels a wobble already running, so repeated exits begin it again.
        StopAllCoroutines();
        StartCoroutine("ExecuteOnCollisionExit", c);
    }

    public IEnumerator ExecuteOnCollisionExit(Collision c)
    {
		collider.enabled = false;
        animation.Play();
		audio.PlayOneShot(Sound);

        yield return new WaitForSeconds(animation["Woggle"].length);

        if (AppManager.GetInstance().RandomNumber() < POWERUP_THRESHOLD)
            Instantiate(PowerUpPrefab, transform.position, Quaternion.identity);

        // Speed along z is -10 times 1 to 2, plus -30, so it lands between -40 and -50.
        if (FallDown)
            velocity = Vector3.forward * -10 * Random.Range(1f, 2f) + new Vector3(0f, 0f, -30f);
        else
            renderer.enabled = false;
    }

    public void SetVelocity(Vector3 vel) {
        velocity = vel;
    }
}
