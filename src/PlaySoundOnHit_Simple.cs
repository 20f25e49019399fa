/*
 * Plays Sound on each collision, rereading the SFX volume each time and matching pitch to the time
 * scale.
 */
using UnityEngine;

[RequireComponent( typeof( AudioSource ) )]
public class PlaySoundOnHit_Simple : MonoBehaviour {
	
	public AudioClip Sound; // The sound to play when we get hit
	
	void OnCollisionEnter ( Collision c ) {
		audio.volume = SoundManager.GetInstance().GetSFXVolume();
		audio.pitch = Time.timeScale;
		audio.PlayOneShot( Sound );
	}
}
