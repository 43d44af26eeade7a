using UnityEngine;

/// <summary>
/// Goal object that wanders in random horizontal or vertical legs; touching it freezes time and
/// shows the finish panel.
/// </summary>
public class Crane : MonoBehaviour {
	private float startTime;
	private float journeyLength;
	private float minXDistance = -14.0f;
	private float maxXDistance = 14.0f;
	public float minYDistance = 18.0f;
	public float maxYDistance = 22.0f;
	public float speed = 10.0f;
	private Vector3 currentPosition;
	private Vector3 targetPosition;
	public GameObject panelFinish;

	void Start () {
		panelFinish.SetActive(false);

		currentPosition = transform.position;
		targetPosition = GetNewDirection (currentPosition);
		startTime = Time.time;
		journeyLength = Vector3.Distance(currentPosition, targetPosition);
	}
	
	// Update is called once per frame
	void Update () {
		// currentPosition is the leg's start; the exact comparison holds once the last step lands
		// on the target.
		if (transform.position.x == targetPosition.x && transform.position.y == targetPosition.y) {
			currentPosition = transform.position;
			targetPosition = GetNewDirection (currentPosition);
			startTime = Time.time;
			journeyLength = Vector3.Distance(currentPosition, targetPosition);
		}
		else{
			// fracJourney grows from the leg's start time, so with speed 10 and a 20-unit leg it
			// reaches 1 after 2 seconds.
			float distCovered = (Time.time - startTime) * speed;
			float fracJourney = distCovered / journeyLength;
			// Lerp from the leg's start moves at the constant speed; a start plus the whole leg can
			// miss the target by a rounding step, so the last step lands on the target itself.
			transform.position = fracJourney < 1 ? Vector3.Lerp(currentPosition, targetPosition, fracJourney) : targetPosition;
		}
	}
	/// <summary>
	/// Each leg changes only one axis: x within -14..14 at the current height, or y within
	/// minYDistance..maxYDistance at the current x.
	/// </summary>
	private Vector3 GetNewDirection (Vector3 current){
		if (!MoveUpward ()) {
			return new Vector3 (Random.Range (minXDistance, maxXDistance), current.y, 0);
		} 
		else {
			return new Vector3 (current.x, Random.Range (minYDistance, maxYDistance), 0);
		}

	}

	private bool MoveUpward(){
		int sign = Random.Range (0, 2);
		if (sign == 0) {
			return false;
		} 
		else {
			return true;
		}
	}

	private void OnTriggerEnter(Collider other){
		if (other.tag == "Player") {
			Debug.Log ("WIN");
			// Zeroing timeScale stops physics and Time.deltaTime-driven motion; something else
			// must restore it before play continues.
			Time.timeScale = 0f;
			panelFinish.SetActive (true);
		
		}
	}

}
