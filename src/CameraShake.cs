/*
 * Shakes the camera while shake is positive, offsetting it each frame by a random point within
 * shakeAmount of the position saved on enable. At factor 1, shake 1.5 lasts 1.5 seconds before the
 * position is restored.
 */
using UnityEngine;

public class CameraShake : MonoBehaviour {
	
	public Transform camTransform;
	public float shake;

	public float shakeAmount = 0.7f;
	public float decreaseFactor = 1.0f;
	
	Vector3 originalPos;

	void Awake (){
		if(camTransform == null){
			camTransform = GetComponent(typeof(Transform)) as Transform;
		}
	}
	
	void Update () {
		if (shake > 0){
			camTransform.localPosition = originalPos + Random.insideUnitSphere * shakeAmount;
			shake -= Time.deltaTime * decreaseFactor;
		}else{
			shake = 0.0f;
			camTransform.localPosition = originalPos;
		}
	}
	
	void OnEnable(){
		originalPos = camTransform.localPosition;
	}
}
