/*
 * Pairs a clip with its lookup name, a type that chooses which settings volume scales it, and a
 * base volume.
 */
using UnityEngine;

[System.Serializable]
public class ManagedAudioClip {

	public AudioClip audio;
	public string audioName;
	public AudioType audioType;

	public float baseVolume;

	public ManagedAudioClip(AudioClip clip, string name, AudioType type, float volume){
		audio = clip;
		audioName = name;
		audioType = type;
		baseVolume = volume;
	}

	public enum AudioType{
		Default,
		Music,
		SFX,
	}
}
