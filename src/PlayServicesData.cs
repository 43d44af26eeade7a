/*
 * Serializable play statistics, covering best and total figures and current coins, all starting at
 * zero.
 */
using UnityEngine;

[System.Serializable]
class PlayServicesData{
	public float maxDuration;
	public float maxScore;
	public float totalHeight;
	public float totalDurration;
	public float totalCoins;
	public float totalScore;
	
	public float currentCoins;

	public PlayServicesData(){
		maxDuration = 0f;
		maxScore = 0f;
		totalHeight = 0f;
		totalDurration = 0f;
		totalCoins = 0f;
		totalScore = 0f;
		currentCoins = 0f;
	}
}
