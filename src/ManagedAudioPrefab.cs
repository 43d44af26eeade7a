/*
 * Component holding an inspector-editable list of ManagedAudioClip entries, starting empty.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;

public class ManagedAudioPrefab : MonoBehaviour {

	public List<ManagedAudioClip> audioList = new List<ManagedAudioClip>();
}
