/*
 * Handles UI events for both the game scene and the main menu. In the game scene it drives the
 * pause, end-game, hint and settings panels; in the main menu it handles clickable objects that
 * drive the menu Animator and start the game. Pausing sets Time.timeScale to 0 and pauses all
 * managed sounds, and resuming sets it back to 1. In the settings panel, the sliders write volumes
 * to GameSettings and play looping test sounds. firstPass keeps the slider handlers idle while
 * ShowSettings loads saved values into the controls. Most actions also play a "Click" sound.
 */
using UnityEngine;
using UnityEngine.UI;

public class GUIElements : MonoBehaviour {

	public Text txttotalCoins;

	public MainMenuController menuController;
	public Animator animator;
	public PlayServices playServices;

	/// <summary>
	/// Scene loaded when the menu's start sequence finishes.
	/// </summary>
	private string mainGame = "sceGameAlphabackup";

	#region pause
	public void OpenPauseMenu(GameObject submenu){
		AudioManager.instance.PauseAll ();
		PauseGameTimer ();
		submenu.SetActive (true);
		// The click is created after PauseAll, so it still plays while everything else is paused.
		AudioManager.instance.CreateFileByName ("Click", AudioManager.instance.transform, false, GameSettings.instance.isMuted, true);
	}
	public void ClosePauseMenu(GameObject submenu){
		// Each non-looping sound played here schedules another deletion after its clip length.
		AudioManager.instance.PlayAll ();
		ResumeGameTimer ();
		submenu.SetActive (false);
		AudioManager.instance.CreateFileByName ("Click", AudioManager.instance.transform, false, GameSettings.instance.isMuted, true);
	}		
	//pauseMenu void RestartGame
	public void RestartGame(){
		LevelTimer.instance.PauseTimer ();
		AudioManager.instance.CreateFileByName ("Click", AudioManager.instance.transform, false, GameSettings.instance.isMuted, true);
		// Time.timeScale persists across scene loads, so it must be restored before reloading.
		ResumeGameTimer ();
		Application.LoadLevel (Application.loadedLevelName);
	}
	//pauseMenu -->void Quit: ShowExitPanel
	public void ShowExitPanel(GameObject panel){
		AudioManager.instance.CreateFileByName ("Click", AudioManager.instance.transform, false, GameSettings.instance.isMuted, true);
		panel.SetActive (true);
	}	
	//pauseMenu -->void Quit: HideExitPanel
	public void HideExitPanel(GameObject panel){
		AudioManager.instance.CreateFileByName ("Click", AudioManager.instance.transform, false, GameSettings.instance.isMuted, true);
		panel.SetActive (false);
	}	

	bool firstPass = false;
	//pauseMenu -->void Settigns: ShowSettingsPanel
	public void ShowSettings(GameObject panel){
		// Setting slider values and toggle states below fires their change events; firstPass makes
		// OnSoundChanged and OnSFXChanged skip their volume changes during this load.
		firstPass = true;
		AudioManager.instance.CreateFileByName ("Click", AudioManager.instance.transform, false, GameSettings.instance.isMuted, true);
		panel.SetActive (true);
		if (AudioManager.instance.DoesSoundExist("SFXTest") == false) {
			// The test sounds loop but do not play until a slider moves, and they are created only
			// once, so reopening the panel adds no copies.
			AudioManager.instance.CreateFileByName("SFXTest", AudioManager.instance.transform, true, GameSettings.instance.isMuted, false );
		} 
		
		if (AudioManager.instance.DoesSoundExist("MusicTest") == false) {
			AudioManager.instance.CreateFileByName ("MusicTest", AudioManager.instance.transform, true, GameSettings.instance.isMuted, false);
		}
		
		// GameObject.Find sees only active objects, so the panel must be activated before these
		// lookups.
		Toggle tgInput = GameObject.Find("togInput").GetComponent<Toggle>();
		tgInput.isOn = ReturnInputToggle();
		
		Slider slMusic = GameObject.Find ("sldMusic").GetComponent<Slider>();
		// Settings hold volume from 0 to 1 and sliders show 0 to 100, so 0.8 becomes 80.
		slMusic.value = GameSettings.instance.gameVolume * 100;
		
		Slider slSFX = GameObject.Find("sldSFX").GetComponent<Slider>();
		slSFX.value = GameSettings.instance.sfxVolume * 100;
		
		Toggle tgMute = GameObject.Find("togMute").GetComponent<Toggle>();
		tgMute.isOn = GameSettings.instance.isMuted;
		firstPass = false;
	}
	//pauseMenu -->void Settigns: CloseSettingsPanel
	public void CloseSettings(GameObject panel){
		panel.SetActive (false);
		AudioManager.instance.CreateFileByName ("Click", AudioManager.instance.transform, false, GameSettings.instance.isMuted, true);
		// The test sounds are removed at once rather than after a clip length.
		AudioManager.instance.DeleteSoundByNameNow ("SFXTest");
		AudioManager.instance.DeleteSoundByNameNow ("MusicTest");
	}	
	//ToggleInputChanged
	public void ToggleInputChanged(Toggle inputToggle){
		Text text = inputToggle.GetComponentInChildren<Text> ();
		if (inputToggle.isOn) {
			text.text = "Buttons";
			GameSettings.instance.inputType = GameSettings.InputType.Buttons;
		} else {
			text.text = "Touchpad";
			GameSettings.instance.inputType = GameSettings.InputType.Touchpad;
		}
	}	
	//event OnSoundChanged		
	public void OnSoundChanged(Slider musicVolume){
		if (firstPass == false) {
			foreach (GameObject aud in AudioManager.instance.activeAudio) {
				// The AudioSource's name is its GameObject's name, which is the clip name it was
				// created with.
				if (aud.audio.name == "MusicTest") {
					if (aud.audio.isPlaying == false){
						AudioManager.instance.Play(aud);
					}
					aud.audio.volume = musicVolume.value /100;
				} else {
					// Every other managed sound is paused so only the test sound is heard.
					AudioManager.instance.Pause (aud);
				}
			}
			// A slider value of 65 stores 0.65. Other sounds keep their old volume until
			// SaveSettings calls UpdateAllVolumes.
			GameSettings.instance.gameVolume = musicVolume.value / 100;
			
			
		}
		musicVolume.GetComponentInChildren<Text>().text = musicVolume.value.ToString();
	}
	//event OnSFXChanged
	public void OnSFXChanged(Slider sfxVolume){
		if (firstPass == false) {
			foreach (GameObject aud in AudioManager.instance.activeAudio) {
				if (aud.audio.name == "SFXTest") {
					if (aud.audio.isPlaying == false){
						AudioManager.instance.Play(aud);
					}
					aud.audio.volume = sfxVolume.value /100;
				} else {
					AudioManager.instance.Pause (aud);
				}
			}
			GameSettings.instance.sfxVolume = sfxVolume.value / 100;
		}
		sfxVolume.GetComponentInChildren<Text>().text = sfxVolume.value.ToString();
	}		
	//event MuteToggle
	public void MuteToggle(Toggle mutetoggle){
		// The mute applies at once to existing sounds and is passed to each later sound when it is
		// created.
		GameSettings.instance.isMuted = mutetoggle.isOn;
		if (mutetoggle.isOn == true) {
			AudioManager.instance.MuteAllSounds();
		} else {
			AudioManager.instance.UnMuteAllSounds();
		}
	}
	//event SaveSettings
	public void SaveSettings(GameObject panel){
		AudioManager.instance.CreateFileByName ("Click", AudioManager.instance.transform, false, GameSettings.instance.isMuted, true);
		GameSettings.instance.SaveSettings ();
		panel.SetActive (false);
		// The test sounds are deleted before UpdateAllVolumes recomputes the remaining sounds from
		// the new settings.
		AudioManager.instance.DeleteSoundByNameNow ("SFXTest");
		AudioManager.instance.DeleteSoundByNameNow ("MusicTest");
		AudioManager.instance.UpdateAllVolumes ();
	}	
	//power up ActivateHealth
	public void ActivateHealth(Inventory inventory){
		inventory.FirstAidUsed (); 
	}
	//power up ActivateFireAlarm
	public void ActivateFireAlarm(Inventory inventory){
		inventory.FireAlarmUsed ();
	}
	//power up ActivateEarthQuake
	public void ActivateEarthQuake(Earthquake eq){
		eq.Shake ();
	}

	public void OpenEndGameMenu(GameObject submenu){
		AudioManager.instance.PauseAll ();
		PauseGameTimer ();
		submenu.SetActive (true);
		AudioManager.instance.CreateFileByName ("Click", AudioManager.instance.transform, false, GameSettings.instance.isMuted, true);
	}

	public void ResumeGameTimer(){
		// Only exactly 0 is switched back to 1; any other timeScale is left alone, and
		// PauseGameTimer likewise changes only exactly 1.
		if (Time.timeScale == 0f) {
			Time.timeScale = 1f;
		}
	}	

	public void PauseGameTimer(){
		if (Time.timeScale == 1f) {
			Time.timeScale = 0f;
		}
	}	

	//Settings -> getInput
	public bool ReturnInputToggle(){
		if (GameSettings.instance.inputType == GameSettings.InputType.Buttons) {
			return true;
		}else{
			return false;
		}
	}	

	//MainMenu ->  quit
	public void QuitGame(){
		Application.Quit ();
	}

	//Navigate to MenuScen
	public void NavigateToMainMenu(){
		ResumeGameTimer ();
		Application.LoadLevel ("sceMainMenu");
	}	

	//hint window 
	public void ShowHint (GameObject panel){
		PauseGameTimer ();
		panel.SetActive (true);
	}
	public void ShowNextHint (GameObject panel){
		panel.SetActive (true);
	}	
	public void HideHint (GameObject panel){
		ResumeGameTimer ();
		panel.SetActive (false);
	}	

	public void HintWatched (){
		GameSettings.instance.isHintWatched = true;
		GameSettings.instance.SaveSettings ();
	}




	#endregion

	void Start(){
		// The menu Animator's integer "Menu" parameter is set to 0, 1, 3, 4 and 5 by this class
		// and MainMenuController.
		animator = GameObject.Find ("Scene").GetComponent<Animator> ();
		// A later scene's own PlayServices destroys itself, so the kept instance is used.
		playServices = PlayServices.instance;
	}

	void Update(){

	}

	void OnMouseDown(){
		// OnMouseDown fires when this object's collider is clicked, and the object's name chooses
		// the action, so one script serves several objects.
		switch (transform.name) {
		case "ExitDoor":
			animator.SetInteger("Menu", 1);
			break;
		case "PC":
			PC();
			break;
		case "Callendar":
			txttotalCoins.text = "Coins Collected: " + playServices.totalCoins.ToString();
			Callendar();
			break;
		case "Toolbox":
			animator.SetInteger("Menu", 4);
			break;
		case "Panel":
			// Measured from the click: birth sounds play at 0.5 s, HeroBorn runs at 5 s, and
			// GameScene loads at 8 s through StartGame.
			Invoke("BornAudio", 0.5f);
			Invoke("HeroBorn", 5f);
			StartGame();
			break;
		default:
			break;
		}
	}

	public void HeroBorn(){
		menuController.HeroBorn ();
	}
	
	public void StartGame(){
		menuController.PlayFall ();
		
		Invoke("GameScene", 8f);
	}

	public void BornAudio(){
		AudioManager.instance.CreateFileByName ("Slap", AudioManager.instance.transform, false, GameSettings.instance.isMuted, true);
		AudioManager.instance.CreateFileByName ("Born", AudioManager.instance.transform, false, GameSettings.instance.isMuted, true);		
	}
	
	public void GameScene(){
		Application.LoadLevel (mainGame);
	}
	
	public void Callendar(){
		animator.SetInteger ("Menu", 3);
		playServices.Achievements ();
	}
	
	public void PC(){
		playServices.Leaderboards ();
	}
	
	public void BackToMain(){
		animator.SetInteger ("Menu",0);
	}

	public void HealthSliderChanged(Slider slider){
		if(slider == null){
			// A null slider falls back to the one named "sldHealth".
			slider = GameObject.Find ("sldHealth").GetComponent<Slider>();
		}
		slider.GetComponentInChildren<Text> ().text = slider.value.ToString ();
	}

	public void ShowEndGame(){
		AudioManager.instance.PauseAll ();
		PauseGameTimer ();

	}
}
