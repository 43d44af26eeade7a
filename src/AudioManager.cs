/*
 * Keeps one audio manager alive across scene loads and builds sounds on demand. Each sound is a
 * new GameObject tagged "Audio", parented to an emitter and given an AudioSource, then recorded in
 * activeAudio. Clips are found by name in the ManagedAudioPrefab's audioList. Their volume is the
 * clip's base volume scaled by the GameSettings volume for the clip's type. Playing a non-looping
 * sound schedules its removal and destruction once its clip length has passed, while looping
 * sounds stay until deleted. Every bulk, by-ID and by-name operation works only on entries in
 * activeAudio.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The ManagedAudioPrefab on this object supplies the clip list that CreateFileByName and
/// GetPrefabAudio search.
/// </summary>
[RequireComponent(typeof(ManagedAudioPrefab))]
public class AudioManager : MonoBehaviour {
	
	/// <summary>
	/// A sound's ID is its position in this list, so IDs shift when earlier entries are removed.
	/// </summary>
	public List<GameObject> activeAudio = new List<GameObject>(); 
	
	public static  AudioManager instance;
	
	[HideInInspector]
	public ManagedAudioPrefab audioPrefab;

	public enum AudioNames{
		Water,
		PickupCollect,
		Coin,
		Earthquake
	}
	
	void Awake(){
		// The first manager becomes instance and survives scene loads; any later copy destroys its
		// own GameObject.
		if (instance == null)
		{
			DontDestroyOnLoad(this.gameObject);
			instance = this;
		}
		
		else if (instance != this)
		{
			Destroy(this.gameObject);   
		}
		
		audioPrefab = GetComponent<ManagedAudioPrefab>(); 
	}
	
	public void CreateFile(ManagedAudioClip clip, Transform emitter, float volume, float pitch, bool loop, bool mute){
		GameObject audioObject = new GameObject(clip.audioName);
		audioObject.tag = "Audio";
		audioObject.transform.position = emitter.position;
		// Parenting makes the sound follow the emitter's position.
		audioObject.transform.parent = emitter;
		
		AudioSource audioSource = audioObject.AddComponent<AudioSource>();
		audioSource.clip = clip.audio;
		audioSource.volume = volume;
		audioSource.pitch = pitch;
		audioSource.loop = loop;
		audioSource.mute = mute;
		
		activeAudio.Add (audioObject);
	}

	public void CreateFileAndPlay(ManagedAudioClip clip, Transform emitter, float volume, float pitch, bool loop, bool mute){
		GameObject audioObject = new GameObject (clip.audioName);
		audioObject.tag = "Audio";
		audioObject.transform.position = emitter.position;
		audioObject.transform.parent = emitter;
		AudioSource audioSource = audioObject.AddComponent<AudioSource> ();
		audioSource.clip = clip.audio;
		audioSource.volume = volume;
		audioSource.pitch = pitch;
		audioSource.loop = loop;
		audioSource.mute = mute;
		
		activeAudio.Add (audioObject);
		Play (audioObject);
	}

	// Using sound methods
	public void Play(GameObject go){
		go.audio.Play();
		
		// A non-looping sound is removed once its clip length has passed from this call; a looping
		// one stays in activeAudio until deleted.
		if(go.audio.loop == false){
			Delete(go);
		}
	}

	public void PlayAll(){
		foreach (GameObject aud in activeAudio) {
			Play (aud);
		}
	}	

	public void Pause(GameObject go){
		go.audio.Pause ();
	}

	public void PauseAll(){
		foreach (GameObject aud in activeAudio) {
			Pause (aud);
		}
	}
	
	public void Stop(GameObject go){
		go.audio.Stop();
	}
	
	public void Delete(GameObject go){
		// The deferred delete runs as a coroutine on this manager and waits for the clip's full
		// length, whatever the current play position.
		StartCoroutine(WaitForEnd(go));
	}

	public void DeleteNow(GameObject go){
		activeAudio.Remove (go);
		Destroy (go);
	}
	
	public IEnumerator WaitForEnd(GameObject go){
		// WaitForSeconds counts scaled time, so the wait does not advance while Time.timeScale is
		// 0, which is how GUIElements pauses.
		yield return new WaitForSeconds(go.audio.clip.length);
		activeAudio.Remove(go);
		Destroy (go);
	}

	public void StopAll(){
		foreach (GameObject aud in activeAudio) {
			Stop(aud);
		}
	}

	public void StopAndDeleteAll(){
		// Delete only starts coroutines, so the list does not change while this loop runs.
		foreach (GameObject aud in activeAudio) {
			Stop(aud);
			Delete(aud);
		}
	}

	public void MuteAllSounds(){
		foreach (GameObject aud in activeAudio) {
			aud.audio.mute = true;		
		}
	}

	public void UnMuteAllSounds(){
		foreach (GameObject aud in activeAudio) {
			aud.audio.mute = false;		
		}
	}

	// Accesing sound methodes (by index id, by name)
	public void PlaySoundByID(int id){
		// An id at or past Count is ignored.
		if (id < activeAudio.Count) {
			Play (activeAudio [id]);
		}
	}

	public void StopSoundByID(int id){
		if (id < activeAudio.Count) {
			Stop (activeAudio [id]);
		}
	}	

	public void DeleteSoundByID(int id){
		if (id < activeAudio.Count) {
			Delete(activeAudio [id]);
		}
	}	
	/// <summary>
	/// Only the first object with this name is affected; DeleteSoundsByName removes every match.
	/// </summary>
	public void DeleteSoundByName(string name){
		foreach (GameObject aud in activeAudio) {
			if(aud.name == name){
				Delete(aud);
				break;
			}
		}
	}	

	public void DeleteSoundByNameNow(string name){
		foreach (GameObject aud in activeAudio) {
			if(aud.name == name){
				DeleteNow(aud);
				break;
			}
		}
	}

	public void DeleteSoundsByName(string name){
		// The loop iterates over a copy because DeleteNow removes entries from activeAudio.
		foreach (GameObject aud in activeAudio.ToArray()) {
			if(aud.name == name){
				DeleteNow(aud);
				Debug.Log("izbrisano");
			}
		}
	}


	// Helping methods
	
	public void CreateFileByName(string name, Transform emitter, bool loop, bool mute, bool play){
		// Uses the first clip whose audioName matches, and an unknown name creates nothing. Pitch
		// is fixed at 1. The object takes the clip's name, which is how the by-name methods find
		// it later.
		foreach (ManagedAudioClip clip in audioPrefab.audioList) {
			if(clip.audioName == name){
				if(play == false){
					CreateFile (clip, emitter, GetVolumeByType(clip), 1f, loop, mute);
				}else{
					CreateFileAndPlay (clip, emitter, GetVolumeByType (clip), 1f, loop, mute);
				}
				break;		
			}
		}
	}
	
	public float GetVolumeByType(ManagedAudioClip clip){
		// Matches on the enum's name: SFX scales by sfxVolume, Music by gameVolume, anything else
		// by 1. For example, sfxVolume 0.8 and baseVolume 0.5 give 0.4.
		switch(clip.audioType.ToString ()){
		case "SFX": return GameSettings.instance.sfxVolume * clip.baseVolume;
		case "Music": return GameSettings.instance.gameVolume  * clip.baseVolume;
		default: return 1f * clip.baseVolume;
		}
	}

	public bool DoesSoundExist(string audioname){
		foreach (GameObject aud in activeAudio) {
			if(aud.name == audioname){
				return true;
			}
		}
		return false;
	}

	public void UpdateAllVolumes(){
		foreach (GameObject aud in activeAudio) {
			// Looks each clip up again by its object's name, so this relies on every managed
			// object being named after a clip in audioList.
			aud.audio.volume = GetVolumeByType(GetPrefabAudio(aud.name));
		}
	}

	public ManagedAudioClip GetPrefabAudio(string name){
		foreach (ManagedAudioClip clip in audioPrefab.audioList) {
			if(clip.audioName == name){
				return clip;		
			}
		}
		// No clip has this name.
		return null;
	}
}
