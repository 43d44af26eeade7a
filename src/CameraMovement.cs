using UnityEngine;

public class CameraMovement : MonoBehaviour {
	public float height = 5.0f;
	//	this one will keep the dumping effect
	public float damping = 5.0f;
	public bool smoothRotation = true;
	public float rotationDamping = 10.0f;

	public Vector3 offset;
	public Transform target;
	// Update is called once per frame
	void LateUpdate () {
		var wantedPosition = target.position + offset;

		// The lerp factor is deltaTime*damping. At 60 fps with damping 5, the camera covers about
		// 8% of the remaining gap each frame.
		transform.position = Vector3.Lerp(transform.position,wantedPosition,Time.deltaTime*damping);		

		transform.LookAt(target);
	}

	
}
