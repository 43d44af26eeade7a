/*
 * Runs a cooldown for the earthquake button. A radial image fills from the last use, and Shake
 * plays a sound, shakes the camera and starts the spawn manager's earthquake.
 */
using UnityEngine;
using UnityEngine.UI;

public class Earthquake : MonoBehaviour {

	public Button btnEarthquake;
	public CameraShake cameraShake;
	public float earthquakeDurration = 10.0f;
	public float earthquakeTimer = 60.0f;
	private float lastTimeUsed;
	public Image guiImage;

	void Update () {

		guiImage.fillAmount = Mathf.Clamp((LevelTimer.instance.elapsedTime - lastTimeUsed)/earthquakeTimer,0,1);

		if (guiImage.fillAmount >= 1) {
			btnEarthquake.interactable = true;
		}
		else{
			btnEarthquake.interactable = false;
		}
	}

	public void Shake () {
		AudioManager.instance.CreateFileByName(AudioManager.AudioNames.Earthquake.ToString(),AudioManager.instance.transform,false,GameSettings.instance.isMuted,true);

		// The cooldown starts when the quake ends. Used at 30 s with duration 10 and timer 60, the
		// image is full again at 100 s.
		lastTimeUsed = LevelTimer.instance.elapsedTime + earthquakeDurration;
		cameraShake.shake = 1.5f;
		SpawnManager.instance.StartEarthquake (earthquakeDurration);
	}
}
