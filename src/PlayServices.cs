/*
 * Keeps one record of lifetime stats alive across scenes, mirrors it in a fixed binary file, and
 * reports it through Unity's Social API on the Play Games platform. Awake loads the file,
 * activates the platform and signs in, and posts scores once the callback fires. Scorer updates
 * maxScore and the totals and calls SaveData. The achievement flags it sets live only in memory,
 * since the saved record holds just the seven floats. Achievements and Leaderboards sign in again
 * before showing the platform screens and fall back to the main menu through guiElements on
 * failure.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;
using System;
using System.IO;

public class PlayServices : MonoBehaviour {

	//Leaderboards IDs
	public float maxDuration = 0;
	public string maxDurrationGUID = "";

	public float maxScore;
	public string topScoresGUID = "YOUR_LEADERBOARD_ID";

	//Achievements IDs
	public float totalHeight = 0;
	public float totalDurration = 0; // total time played

	public float totalCoins = 0; // Total CoinCount ever collected
	public float totalScore = 0;
	public float currentCoins = 0;

	public GUIElements guiElements;
	public Scorer scorer;
	public UnityEngine.UI.Text highestTotalScore;

	public string coinAchievements1GUID = "YOUR_ACHIEVEMENT_ID_1";
	public string coinAchievements2GUID = "YOUR_ACHIEVEMENT_ID_2";
	public string coinAchievements3GUID = "YOUR_ACHIEVEMENT_ID_3";
	public string coinAchievements4GUID = "YOUR_ACHIEVEMENT_ID_4";
	public string timeAchievements5GUID = "YOUR_ACHIEVEMENT_ID_5";

	public bool coinAchievements1 = false;
	public bool coinAchievements2 = false;
	public bool coinAchievements3 = false;
	public bool coinAchievements4 = false;
	public bool timeAchievements5 = false;

	//Singleton instance for access
	public static PlayServices instance;

	//Containter for data that will be saved
	private PlayServicesData data;
	
	//A save location/file is needed
	private string saveLocation;
	
	//A file object is needed to save and load
	private FileStream file;

	void Awake(){
		saveLocation = Application.persistentDataPath + "/playservices.dat";

		if(instance == null){
			DontDestroyOnLoad(this.gameObject);
			
			instance = this;
			LoadData ();
		}
		else if(instance != this){
			// The kept instance takes this scene's menu, which this copy's Start would have found.
			instance.Start ();
			Destroy (this.gameObject);
		}

		PlayGamesPlatform.Activate ();
		// A duplicate instance also signs in. PostScores reads its values through instance, so it
		// reports the kept object's values either way.
		Social.localUser.Authenticate ((bool success) => {
			PostScores(); //after signing in check high scores and record 
		});

	}

	void Start(){
		// Both lookups need a GameObject named Scene in the current scene. When a scene brings a
		// second copy, Awake reruns this on the kept instance.
		guiElements = GameObject.Find ("Scene").GetComponentInChildren<GUIElements> ();
		scorer = GameObject.Find ("Scene").GetComponentInChildren<Scorer> ();
	}

	public void LoadData(){
		if (File.Exists (saveLocation)) {
			file = File.Open (saveLocation,FileMode.Open);
			try {
				data = ReadData(file);
			} catch (Exception) {
				// Unreadable or short files end up here and are rebuilt from a fresh
				// PlayServicesData.
				data = null;
			}
			file.Close();
			if (data == null) {
				CreateFile();
			}
		} else {
			CreateFile();
		}
		SetLocalValues ();
	}
	
	public void CreateFile(){
		//Create the file
		file = File.Create(saveLocation);
		data = new PlayServicesData();
	
		//Serialize (save) the file
		WriteData(file);
		file.Close();
	}
	
	public void SaveData(){
		if (!File.Exists (saveLocation)) {
			CreateFile();
		} else {
			// The record is seven floats, 28 bytes, so writing from the start without truncating
			// replaces it entirely.
			file = File.Open(saveLocation,FileMode.Open);
			SetFileValues ();
			
			WriteData (file);
			file.Close ();
		}
	}

	public void PostScores(){

		// Scores are sent as ints, which truncates: a maxScore of 1234.9 posts 1234.
		Social.ReportScore((int)instance.maxScore, topScoresGUID, (bool success) => { });
		Social.ReportScore((int)instance.maxDuration, maxDurrationGUID, (bool success) => { });

		// Each flag maps to full progress (100) or none (0). The flags start false on each launch
		// and are set by Scorer's CalculateAchievements.
		if (instance.coinAchievements1) {
			Social.ReportProgress (coinAchievements1GUID, 100.0f, (bool success) => {});
		} else {
			Social.ReportProgress (coinAchievements1GUID, 0.0f, (bool success) => {});
		}
		if (instance.coinAchievements2) {
			Social.ReportProgress (coinAchievements2GUID, 100.0f, (bool success) => {});
		} else {
			Social.ReportProgress (coinAchievements2GUID, 0.0f, (bool success) => {});
		}
		if (instance.coinAchievements3) {
			Social.ReportProgress (coinAchievements3GUID, 100.0f, (bool success) => {});
		} else {
						Social.ReportProgress (coinAchievements3GUID, 0.0f, (bool success) => {});
				}
		if (instance.coinAchievements4) {
						Social.ReportProgress (coinAchievements4GUID, 100.0f, (bool success) => {});
				} else {
						Social.ReportProgress (coinAchievements4GUID, 0.0f, (bool success) => {});
				}
		if (instance.timeAchievements5) {
						Social.ReportProgress (timeAchievements5GUID, 100.0f, (bool success) => {});
				} else {
						Social.ReportProgress (timeAchievements5GUID, 0.0f, (bool success) => {});
				}
	}
	
	/// <summary>
	/// Called after LoadData, so a freshly created file's defaults land in the fields too.
	/// </summary>
	public void SetLocalValues(){
		maxDuration = data.maxDuration;
		maxScore = data.maxScore;
		totalHeight = data.totalHeight;
		totalDurration = data.totalDurration;
		totalCoins = data.totalCoins;
		totalScore = data.totalScore;
		currentCoins = data.currentCoins;
	}
	
	public void SetFileValues(){
		data.maxDuration = maxDuration;
		data.maxScore = maxScore;
		data.totalHeight = totalHeight;
		data.totalDurration = totalDurration;
		data.totalCoins = totalCoins;
		data.totalScore = totalScore;
		data.currentCoins = currentCoins;
		
	}

	/// <summary>
	/// The read order mirrors WriteData; changing one without the other shifts every later field.
	/// </summary>
	private PlayServicesData ReadData(Stream stream){
		BinaryReader reader = new BinaryReader(stream);
		PlayServicesData result = new PlayServicesData();
		result.maxDuration = reader.ReadSingle();
		result.maxScore = reader.ReadSingle();
		result.totalHeight = reader.ReadSingle();
		result.totalDurration = reader.ReadSingle();
		result.totalCoins = reader.ReadSingle();
		result.totalScore = reader.ReadSingle();
		result.currentCoins = reader.ReadSingle();
		return result;
	}

	private void WriteData(Stream stream){
		BinaryWriter writer = new BinaryWriter(stream);
		writer.Write(data.maxDuration);
		writer.Write(data.maxScore);
		writer.Write(data.totalHeight);
		writer.Write(data.totalDurration);
		writer.Write(data.totalCoins);
		writer.Write(data.totalScore);
		writer.Write(data.currentCoins);
		writer.Flush();
	}

	public void Achievements(){

		Debug.Log("Logging In");
		
		Social.localUser.Authenticate((bool success) => {
			if (success) {
				Debug.Log("Logged In");
				Social.ShowAchievementsUI();
			} else {
				Debug.Log("Failed to Login");
				// guiElements comes from Start, so this relies on Start having run in the current
				// scene.
				guiElements.BackToMain();
			}
		});
	}
	
	public void Leaderboards(){
		
		Debug.Log("Logging In");
		
		Social.localUser.Authenticate((bool success) => {
			if (success) {
				Debug.Log("Logged In");
				// Scores are pushed before the board opens so it shows the latest maxScore.
				PostScores();
				PlayGamesPlatform.Instance.ShowLeaderboardUI(topScoresGUID);
			} else {
				Debug.Log("Failed to Login");
				guiElements.BackToMain();
			}
		});
	}
}
