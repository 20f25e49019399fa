/*
 * A volume slider for music or sound effects, chosen by audioType. Awake takes its range from the
 * sibling MinPos and MaxPos markers and places the knob at the saved volume. Dragging applies the
 * volume live, and disabling the object saves it.
 */
using UnityEngine;

public class BGMSlider : Slider {
	
	public enum AudioType {
		BGM,
		SFX 
	};
	
	public AudioType audioType = AudioType.BGM;
	
	// Use this for initialization
	public override void Awake () {
		
		// Replaces Slider's default bounds, so SetValue maps 0 to 1 onto the positions of these
		// two markers.
		minX = transform.parent.Find("MinPos").position.x;
		maxX = transform.parent.Find("MaxPos").position.x;
		
		SoundManager sound = SoundManager.GetInstance();
		if ( sound ) {
			
			if ( audioType == AudioType.BGM ) {
				SetValue( sound.GetSavedBGMVolume() );
			}
			else {
				SetValue( sound.GetSavedSFXVolume() );
			}
			
		}
	}
	
	public override void OnTouchMoved(UITouch touch) {
		
		base.OnTouchMoved(touch);
		
		setVolume ();
	}
	
	private void setVolume() {
		SoundManager sound = SoundManager.GetInstance();
		if ( sound ) {
			
			if ( audioType == AudioType.BGM ) {
				sound.SetBGMVolume(Value());
			}
			else {
				sound.SetSFXVolume(Value());
			}
			
		}
	}

	void OnDisable() {
		SoundManager sound = SoundManager.GetInstance();
		if ( sound ) {
			
			if ( audioType == AudioType.BGM ) {
				sound.SaveBGMVolume(Value());
			}
			else {
				sound.SaveSFXVolume(Value());
			}
			
		}
	}

} // end BGMSlider
