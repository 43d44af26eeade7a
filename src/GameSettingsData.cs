/*
 * Serializable defaults for saved settings: button input, both volumes at 0.8, sound on and hint
 * not yet watched.
 */
using UnityEngine;

[System.Serializable]
class GameSettingsData{
	public GameSettings.InputType inputType;
	
	public float gameVolume;
	public float sfxVolume;
	
	public bool isMuted;

	public bool isHintWatched;

	public GameSettingsData(){
		inputType = GameSettings.InputType.Buttons;
		
		gameVolume = 0.8F;
		sfxVolume = 0.8F;
		
		isMuted = false;

		isHintWatched = false;
	}
}
