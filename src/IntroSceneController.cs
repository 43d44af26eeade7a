/*
 * Starts wind and cricket sounds for the intro, then loads the main menu scene after clipDurration
 * seconds.
 */
using UnityEngine;

public class IntroSceneController : MonoBehaviour {

	public PlayServices playServices;
	// Binding Clip durration
	public float clipDurration=21f;

	void Start () 
	{
		AudioManager.instance.CreateFileByName("Wind",AudioManager.instance.transform,true,GameSettings.instance.isMuted,true);

		AudioManager.instance.CreateFileByName("Crickets",AudioManager.instance.transform,true,GameSettings.instance.isMuted,true);
		
		// Invoke finds LoadMainMenu by its name as a string, so renaming that method stops the
		// scene change.
		Invoke("LoadMainMenu",clipDurration);
		// Load Main Menu after clip is ended
	}
	public void LoadMainMenu()
	{
		Application.LoadLevel("sceMainMenu");
	}
}
