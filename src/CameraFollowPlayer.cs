/*
 * Eases this camera toward a spot verticalOffset above the tagged player while keeping its own
 * depth; Update sets the target and LateUpdate moves toward it.
 */
using UnityEngine;

public class CameraFollowPlayer : MonoBehaviour {
	public GameObject player;
	private Vector3 wantedPosition;
	public float verticalOffset = 6.0f;
	public float smoothing = 10.0f;


	void Start() {
		if (player == null) { player = GameObject.FindGameObjectWithTag("Player"); }
	}

	public void Update() {
		if (player != null) {
			wantedPosition.x = player.transform.position.x;
			wantedPosition.y = player.transform.position.y + verticalOffset;
			wantedPosition.z = transform.position.z;
		}
	}

	void LateUpdate () {
		// Each frame closes the fraction deltaTime × smoothing of the remaining gap.
		this.transform.position = Vector3.Lerp(this.transform.position, wantedPosition, Time.deltaTime * smoothing);
	}
}
