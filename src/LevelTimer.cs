using UnityEngine;
using System;

/// <summary>
/// Singleton counting the level's time; elapsedTime drives the score and cooldowns, while
/// gameTime drives fire growth and can be reset alone.
/// </summary>
public class LevelTimer : MonoBehaviour
{

	public static LevelTimer instance;
	public UnityEngine.UI.Text timerText;
	public float elapsedTime; 
	public float gameTime; 
	public bool isPaused;
 
		void Awake (){		
		if(instance == null){
			instance = this;
		}
		else if(instance != this){
			Destroy (this.gameObject);
		}

		if (!timerText)
			timerText = GameObject.Find ("txtTimer").GetComponent<UnityEngine.UI.Text> ();
	}

	void Update ()
	{	
		// The text is looked up again while Awake has not found it.
		if (!timerText)
			timerText = GameObject.Find ("txtTimer").GetComponent<UnityEngine.UI.Text> ();
			if (!isPaused) {
				elapsedTime += Time.deltaTime;
				gameTime += Time.deltaTime;
				timerText.text = "-" + FormatElapsedTime ();
			}
	}
	
	public void ResetTimer(){
		elapsedTime = 0;
	}

	public void ResetGameTimer(){
		gameTime = 0;
	}
	
	public void PauseTimer() {
		isPaused = true;
	}
	
	public void ResumeTimer() {
		isPaused = false;
	}
	
	private string FormatElapsedTime()
	{

		TimeSpan t = TimeSpan.FromSeconds(elapsedTime);
		// Hours appear only when present, so 75 seconds shows as 01:15 and 3700 seconds as
		// 01:01:40.
		if (t.Hours > 0) {
		return string.Format("{0:D2}:{1:D2}:{2:D2}", t.Hours, t.Minutes, t.Seconds);
		} else {
		return string.Format("{0:D2}:{1:D2}", t.Minutes, t.Seconds);
		}
	}
	
	private string FormatElapsedTimeWithMilliseconds()
	{
		TimeSpan t = TimeSpan.FromSeconds(elapsedTime);
		return string.Format("{0:D2}:{1:D2}:{2:D2}.{3:D3}", t.Hours, t.Minutes, t.Seconds, t.Milliseconds);
	}
}
