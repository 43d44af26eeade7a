/*
 * Keeps one settings object alive across scenes and mirrors it in a small binary file. Awake loads
 * the file into the public fields, other code edits those fields, and SaveSettings copies them
 * into the record and writes it back. A missing or unreadable file is replaced by one holding a
 * fresh GameSettingsData, whose values then become the fields. Awake also activates Play Games and
 * starts sign-in.
 */
using UnityEngine;
using System.IO;
using System;
using GooglePlayGames;
using UnityEngine.SocialPlatforms;

public class GameSettings : MonoBehaviour {

	//Singleton instance for access
	public static GameSettings instance;

	//Containter for data that will be saved
	private GameSettingsData data;

	//A save location/file is needed
	private string saveLocation;

	//A file object is needed to save and load
	private FileStream file;

	//Values that will be saved to file
	public float gameVolume;
	public float sfxVolume;
	public bool isMuted = false;
	public InputType inputType = InputType.Buttons;
	public bool isHintWatched = false;

	public enum InputType{
		Buttons,
		Touchpad
	}

	void Awake(){
		saveLocation = Application.persistentDataPath + "/gamesettings.dat";

		if(instance == null){
			DontDestroyOnLoad(this.gameObject);
			
			instance = this;
			LoadSettings ();
		}
		else if(instance != this){
			Destroy (this.gameObject);
		}
		PlayGamesPlatform.Activate ();
		Social.localUser.Authenticate ((bool success) => { });
	}

	public void LoadSettings(){
		if (File.Exists (saveLocation)) {
			file = File.Open (saveLocation,FileMode.Open);
			try {
				data = ReadData(file);
			} catch (Exception) {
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
		data = new GameSettingsData();
		
		//Serialize (save) the file
		WriteData(file);
		file.Close();
	}
	
	public void SaveSettings(){
		if (!File.Exists (saveLocation)) {
			CreateFile();
		} else {
			// Opening without truncation works because the record has a fixed length: 4+4+1+4+1 =
			// 14 bytes overwrite the old ones in place.
			file = File.Open(saveLocation,FileMode.Open);
			SetFileValues ();
			
			WriteData (file);
			file.Close ();
		}
	}
	
	public void SetLocalValues(){
		gameVolume = data.gameVolume;
		sfxVolume = data.sfxVolume;
		isMuted = data.isMuted;
		inputType = data.inputType;
		isHintWatched = data.isHintWatched;
	}
	
	public void SetFileValues(){
		data.gameVolume = gameVolume;
		data.sfxVolume = sfxVolume;
		data.isMuted = isMuted;
		data.inputType = inputType;
		data.isHintWatched = isHintWatched;
	}

	/// <summary>
	/// The field order here must match WriteData exactly, since the file has no markers; inputType
	/// is stored as its int value.
	/// </summary>
	private GameSettingsData ReadData(Stream stream){
		BinaryReader reader = new BinaryReader(stream);
		GameSettingsData result = new GameSettingsData();
		result.gameVolume = reader.ReadSingle();
		result.sfxVolume = reader.ReadSingle();
		result.isMuted = reader.ReadBoolean();
		result.inputType = (InputType)reader.ReadInt32();
		result.isHintWatched = reader.ReadBoolean();
		return result;
	}

	private void WriteData(Stream stream){
		BinaryWriter writer = new BinaryWriter(stream);
		writer.Write(data.gameVolume);
		writer.Write(data.sfxVolume);
		writer.Write(data.isMuted);
		writer.Write((int)data.inputType);
		writer.Write(data.isHintWatched);
		writer.Flush();
	}
}
