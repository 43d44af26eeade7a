/*
 * Remembers a reference object's starting position and moves this rigidbody back there whenever it
 * leaves a trigger.
 */
using UnityEngine;

public class CheckRender : MonoBehaviour {

	public GameObject camera;
	public GameObject position;
	public Vector3 positionB;
	void Start () {
		positionB = position.transform.position;
	}

	void OnTriggerExit()
	{
		Debug.Log("NotIn");
		rigidbody.MovePosition(positionB);
	}

	void Update()
	{
		Debug.Log(positionB);
	}
}
