using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(AudioSource))]
public class SoundManager : MonoBehaviour {

    private static SoundManager soundManager = null;

    private float bgmVolume;
    private float sfxVolume = 1f;
    private float bgmVolumeFromXML = 1f;

    public AudioClip[] gameplayBGM;
    public AudioClip normalBGM;
    const string sfxPlayerPrefKey = "sfxVol";
    const string bgmPlayerPrefKey = "bgmVol";
    private AudioSource musicAudioSource;
	
	
	
    //This is where we store the audio clips
    private List<AudioClip> audioClips;
	
    void Start()
    {
        musicAudioSource = GetComponent(typeof(AudioSource)) as AudioSource; //get a ref to the audio source
        bgmVolume = GetSavedBGMVolume();
        sfxVolume = GetSavedSFXVolume();
    }
    public float GetSFXVolume() {
        return sfxVolume;
    }
    public float GetBGMVolume() { 
        return bgmVolume;
    }
	public float GetSavedBGMVolume(){
        if (PlayerPrefs.HasKey(bgmPlayerPrefKey))
        {
            float val = PlayerPrefs.GetFloat(bgmPlayerPrefKey);
            SetBGMVolume(val);
            return val;
        }
        else {
            SetBGMVolume(1);
            return 1;
        }
	}
	
	public float GetSavedSFXVolume(){
        if (PlayerPrefs.HasKey(sfxPlayerPrefKey))
        {
            float val = PlayerPrefs.GetFloat(sfxPlayerPrefKey);
            SetSFXVolume(val);
            return val;
        }
        else {
            SetSFXVolume(1f);
            return 1;
        }
	}
	
	public void SaveSFXVolume(float val){
        PlayerPrefs.SetFloat(sfxPlayerPrefKey, val);
	}
	public void SaveBGMVolume(float val){
        PlayerPrefs.SetFloat(bgmPlayerPrefKey, val);
	}

    void Awake() {
        soundManager = this;
        audioClips = new List<AudioClip>();
        transform.position = Camera.main.transform.position;
        DontDestroyOnLoad(this);
    }
    void OnLevelWasLoaded(int level) {
        if (Camera.main)
        {
            transform.position = Camera.main.transform.position;
        }

        if (level == (int)Scene.MAIN)
        {
            SetBGM(gameplayBGM[AppManager.GetInstance().RandomNumber(0, gameplayBGM.Length)]);
        }
        else {
            SetBGM(normalBGM);
        }
    }
    public static SoundManager GetInstance() { 
        return soundManager;
    }

    public void SetSFXVolume(float volume) { 
        sfxVolume = volume;
    }
	
	public void ResetAudioClipsList(){
		audioClips = new List<AudioClip>();
	}
	
	private bool isClipAlreadyInList(AudioClip clip){
		foreach(AudioClip ac in audioClips)
		{
			if(ac == clip)
				return true;
		}
		return false;
	}
	
	public void PlaySound(AudioSource audioSource)
	{
		audioSource.PlayOneShot(audioSource.clip, audioSource.volume * sfxVolume);
	}
	
	public void PlaySound(AudioSource audioSource, float audioVolume)
	{
		audioSource.PlayOneShot(audioSource.clip, audioVolume * sfxVolume);
	}
	
	public void PlaySound(AudioSource audioSource, AudioClip ac)
	{
		audioSource.PlayOneShot(ac, audioSource.volume * sfxVolume);
	}
	
	public void PlaySound(AudioSource audioSource, AudioClip ac, float audioVolume)
	{
		audioSource.PlayOneShot(ac, audioVolume * sfxVolume);
	}
	
	public void PlayClipAtPoint(AudioClip ac, Vector3 pos, float audioVolume)
	{
		AudioSource.PlayClipAtPoint(ac, pos, audioVolume * sfxVolume);
	}
	
	public void PlayClip(string clipName)
	{
		AudioClip clip = Resources.Load("SFX/"+clipName,typeof(AudioClip)) as AudioClip;
		if (clip) {
            AudioSource.PlayClipAtPoint(clip, Camera.main.transform.position, GetSFXVolume());
		}
	}
	
	public void PlayClip(string clipName, float vol)
	{
        foreach (AudioClip clip in audioClips) {
            if (clip.name == clipName) {
                AudioSource.PlayClipAtPoint(clip, transform.position, vol * sfxVolume);

                break;
            }
        }
	}
	
	public void PlayClipAtPoint(AudioClip ac, Vector3 pos)
	{
        AudioSource.PlayClipAtPoint(ac, pos, sfxVolume);
	}
	
	public void PlayMusic()
	{
		musicAudioSource.Play();
	}
	
	public void StopMusic()
	{
		musicAudioSource.Stop();
	}
	
	public void PauseMusic()
	{
		musicAudioSource.Pause();
	}

    public void SetBGMVolume(float vol)
    {
		bgmVolume = vol;
		float val = vol * bgmVolumeFromXML;
		#if !UNITY_3_5
            musicAudioSource.volume = val;
		#endif
    }
	
	public void SetBGM(AudioClip bgm){
		if(audio.clip != bgm){
			musicAudioSource.Stop();
			musicAudioSource.clip = bgm;
			musicAudioSource.Play();
		}
	}

	public void SetBGMXMLVolume(float vol) {
		bgmVolumeFromXML = vol;
	}
}
