using UnityEngine;

public class PoofDestruct : MonoBehaviour {

	// Use this for initialization
	void Start () {

		// Removes the poof effect after 3 seconds so spawned effects do not pile up.
		Invoke ("DestoryMe", 3f);
	}

	public void DestoryMe(){
		Destroy (this.gameObject);
	}
}
