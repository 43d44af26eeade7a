/*
 * Tracks the player's best height, rounded to a tenth, and the coin count each frame. At round end
 * it turns elapsed time, coins and height into a score, updates the high score and lifetime totals
 * in PlayServices, and opens the end menu. CalculateScores must run before CalculateAchievements
 * because it sets survivedTime.
 */
using UnityEngine;
using System;

public class Scorer : MonoBehaviour {

	
	public int timeScore;
	public int survivedTime;

	public int timeMultiplyer = -10;
	
	public int coinScore	;

	public int coinMultiplyer = 250;

	public int heightScore;

	public int heightMultiplyer = 500;
	
	public int totalScore;

	public decimal currentHeight;
	public decimal maxHeight;
	public int coinCount;

	public UnityEngine.UI.Text txtCoins;
	public UnityEngine.UI.Text txtHeight;

	public GameObject guiPanel;
	public GUIElements guiElement;
	public UnityEngine.UI.Text guiElapsedTime;
	public UnityEngine.UI.Text guiTimeScore;
	public UnityEngine.UI.Text guiCoin;
	public UnityEngine.UI.Text guiCoinScore;
	public UnityEngine.UI.Text guiHeight;
	public UnityEngine.UI.Text guiHeightScore;
	public UnityEngine.UI.Text guiTotal;
	public UnityEngine.UI.Text guiHighestScore;

	void Start(){
		txtCoins = GameObject.Find ("txtCoins").GetComponent<UnityEngine.UI.Text>();
		txtHeight = GameObject.Find ("txtHeight").GetComponent<UnityEngine.UI.Text>();	
		timeScore = 0;
		coinScore = 0;
		heightScore = 0;
		totalScore = 0;
		currentHeight = 0;
		maxHeight = 0;
		coinCount = 0;
	}

	void Update(){
		// Math.Round on a decimal rounds halves to even, so a height of 2.25 shows as 2.2.
		currentHeight = Math.Round((decimal)(this.transform.position.y),1);
		if (currentHeight > maxHeight)
			maxHeight = currentHeight;
			// These lines sit outside the if, so both labels refresh every frame.
			txtHeight.text = maxHeight.ToString();
			txtCoins.text = coinCount.ToString();

		Debug.Log (survivedTime);
	}

	public void EndRound(){
		CalculateScores ();
		CalculateAchievements ();

		guiElement.OpenEndGameMenu (guiPanel);
	}

	public void CalculateScores(){

		guiElapsedTime.text = Math.Round((decimal)LevelTimer.instance.elapsedTime,2).ToString() + " sec" + " x " + timeMultiplyer;
		// timeMultiplyer is negative, so time lowers the score. 45.5 s gives −455, and with 12
		// coins (3000) and height 15.4 (7700) the total is 10245.
		timeScore = (int)(LevelTimer.instance.elapsedTime * timeMultiplyer);
		survivedTime = (int)LevelTimer.instance.elapsedTime;
		guiTimeScore.text = timeScore.ToString();

		guiCoin.text = coinCount.ToString() + " x " + coinMultiplyer;
		coinScore = coinCount * coinMultiplyer;
		guiCoinScore.text = coinScore.ToString ();

		guiHeight.text = maxHeight.ToString() + " x " + heightMultiplyer;
		heightScore = (int)(maxHeight * heightMultiplyer);
		guiHeightScore.text = heightScore.ToString ();

		totalScore =  timeScore + coinScore + heightScore;
		guiTotal.text = totalScore.ToString ();

		// Only a strictly higher total is saved, so a tie shows the existing record.
		if (totalScore > PlayServices.instance.maxScore)	
		{
			guiHighestScore.fontSize = 40;
			guiHighestScore.color = Color.yellow;
			guiHighestScore.text = "NEW HIGH SCORE: " + totalScore;
			PlayServices.instance.maxScore = totalScore;
			PlayServices.instance.SaveData ();
		}
		else {
			guiHighestScore.fontSize = 35;
			guiHighestScore.color = new Color32(255,255,255,200);
			guiHighestScore.text = "Highest Score: " + PlayServices.instance.maxScore;
		}
	}

	public void CalculateAchievements(){

		PlayServices.instance.totalCoins += coinCount;
		// survivedTime holds whole seconds, so totalDurration sums truncated round lengths.
		PlayServices.instance.totalDurration += survivedTime;

		PlayServices.instance.SaveData ();

		// These thresholds count coins across launches because totalCoins is saved; this method
		// only ever raises the flags.
		if (PlayServices.instance.totalCoins >= 100) {
			PlayServices.instance.coinAchievements1 = true;
		}
		if (PlayServices.instance.totalCoins >= 300) {
			PlayServices.instance.coinAchievements2 = true;
		}
		if (PlayServices.instance.totalCoins >= 800) {
			PlayServices.instance.coinAchievements3 = true;
		}
		if (PlayServices.instance.totalCoins >= 2000) {
			PlayServices.instance.coinAchievements4 = true;
		}


		// The total must be strictly more than 1200 seconds, that is 20 minutes.
		if (PlayServices.instance.totalDurration > 1200) {
						PlayServices.instance.timeAchievements5 = true;
				}
	}

}
