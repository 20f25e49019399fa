/*
 * Each hit plays Sound one PitchStep higher, and the pitch wraps back to 1 once it passes
 * MaxPitch; pitch is static, so all instances share and advance one counter.
 */
using UnityEngine;

[RequireComponent( typeof( AudioSource ) )]
public class PlaySoundOnHit_Pitch : MonoBehaviour {
	
	// The sound to play when we get hit
	public AudioClip Sound;
	public float PitchStep = 0.05f;
	public float MaxPitch  = 1.3f;
	public static float pitch = 1f;
	
	void Start () 
	{
		audio.volume = SoundManager.GetInstance().GetSFXVolume();
	}
	
	void OnCollisionEnter ( Collision c)
	{
		pitch += PitchStep;
		if ( pitch > MaxPitch ) 
		{
			pitch = 1.0f;
		}

		audio.pitch = pitch;
		audio.PlayOneShot( Sound );
	}
}
