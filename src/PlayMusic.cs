/*
 * Loops BackgroundMusic from Start at the SoundManager's music volume, and each frame sets the
 * pitch to the time scale so slow motion slows the music.
 */
using UnityEngine;

// Make sure the gameobject has an audiosource to play
[RequireComponent( typeof( AudioSource ) )]
public class PlayMusic : MonoBehaviour {
	
	public AudioClip BackgroundMusic;
	private AudioSource _localAudio;
	
	void Start () 
	{
		// Get the audiosource
		_localAudio = audio;
		
		_localAudio.volume = SoundManager.GetInstance().GetBGMVolume();
		_localAudio.loop = true;
		// Set the clip we're gonna play
		_localAudio.clip = BackgroundMusic;
		// Play
		_localAudio.Play();
	}
	
	void Update () 
	{
		_localAudio.pitch = Time.timeScale;
	}
}
