/*
 * Runs the main menu scene. A security guard idles and, every 7 to 9 seconds, plays one of two
 * gags with a matching sound. PlayFall ends this cycle with a fall animation followed by a timed
 * camera shake, collider swap and hero birth. Start shows the hint panel if it has not been
 * watched and starts three looping sounds. Any reference left empty in the inspector is found by
 * object name, apart from groundCollider.
 */
using UnityEngine;
using System.Collections;

public class MainMenuController : MonoBehaviour {

	public Animator securityGuardAnimator;
	public Animator menuAnimator;

	public GameObject heroObject;

	/// <summary>
	/// True while an idle gag is pending or playing, so Update starts only one Idle coroutine at a
	/// time.
	/// </summary>
	private bool isRunning;
	private bool isBorn;

	public CameraShake cameraShake;

	public GameObject obstacleCollider;
	public GameObject groundCollider;

	public GUIElements gui;

	public GameObject hintPanel;
	public void Awake () {

		if (securityGuardAnimator == null) {
			securityGuardAnimator = GameObject.Find ("SecurityGuard").GetComponent<Animator> ();
		}

		if(menuAnimator == null){
			menuAnimator = GetComponent<Animator>();
		}

		if(heroObject == null){
			heroObject = GameObject.Find ("modBoxMan");
		}

		if (cameraShake == null) {
			cameraShake = GameObject.Find("MainCamera").GetComponent<CameraShake>();
		}
		if(obstacleCollider == null){
			obstacleCollider =  GameObject.Find ("ObstacleCollider");
		}

	}
	// Use this for initialization
	void Start () {

		if(gui == null){
			gui = GameObject.Find ("EventSystem").GetComponent<GUIElements>();
		}
		if(hintPanel == null){
			hintPanel = GameObject.Find("panHint");
		}

		if (GameSettings.instance.isHintWatched == false) {
			gui.ShowHint (hintPanel); 
		}

		// These loops are parented to the manager, which survives scene loads, so they stay until
		// deleted.
		AudioManager.instance.CreateFileByName("ChairSqueek", AudioManager.instance.transform, true,  GameSettings.instance.isMuted, true);
		AudioManager.instance.CreateFileByName("Snore", AudioManager.instance.transform, true,  GameSettings.instance.isMuted, true);
		AudioManager.instance.CreateFileByName("Fly", AudioManager.instance.transform, true,  GameSettings.instance.isMuted, true);

		PlayIdleAnimation ();
	}
	
	// Update is called once per frame
	void Update () {

		if (isRunning == false) {
			StartCoroutine(Idle());
		}

		if (isBorn == true) {
			HeroBorn();		
		}
	}

	IEnumerator Idle(){
		isRunning = true;
		// Integer Random.Range gives a wait of 7, 8 or 9 seconds.
		yield return new WaitForSeconds(Random.Range(7, 10));
		// Values 0 to 4 pick the fly slap and 5 to 9 the nose hit, each half the time.
		int rnd = Random.Range(0, 10);
		if(rnd < 5){
			StartCoroutine(FlyIdle());
		}else{
			StartCoroutine(NoseHit());
		}
	}

	IEnumerator FlyIdle(){
		securityGuardAnimator.SetInteger("AnimationState", 1);
		yield return new WaitForSeconds(0.86f);
		AudioManager.instance.CreateFileByName("Slap", AudioManager.instance.transform, false,  GameSettings.instance.isMuted, true);
		// Clearing isRunning lets the next Update start a new idle cycle.
		isRunning = false;
		PlayIdleAnimation ();

	}

	IEnumerator NoseHit(){
		securityGuardAnimator.SetInteger("AnimationState", 2);
		yield return new WaitForSeconds(0.9f);
		AudioManager.instance.CreateFileByName("PaperSlap", AudioManager.instance.transform, false,  GameSettings.instance.isMuted, true);
		isRunning = false;
		PlayIdleAnimation ();
	}
	public void Shake(){
		// At CameraShake's default decreaseFactor of 1, this shakes for 1.5 seconds.
		cameraShake.shake = 1.5f;
	}

	public void BoxFall(){
		obstacleCollider.SetActive (false);
		groundCollider.SetActive (true);
	}

	public void HeroBorn(){
		heroObject.animation.Play ("born");
		isBorn = false;
		menuAnimator.SetInteger ("Menu", 5);

	}

	public void PlayIdleAnimation(){
		securityGuardAnimator.SetInteger ("AnimationState", 0);
	}

	public void PlayFall(){

		// The fall state follows the current gag: state 1 becomes 4, state 2 becomes 5, and any
		// other state becomes 3.
		int anim = securityGuardAnimator.GetInteger ("AnimationState");

		if (anim == 1) {
			securityGuardAnimator.SetInteger ("AnimationState", 4);
		} else if (anim == 2) {
			securityGuardAnimator.SetInteger ("AnimationState",5);
		} else {
			securityGuardAnimator.SetInteger ("AnimationState", 3);
		}

		// The idle cycle ends with the fall: no waiting gag resets the fall, and Update begins no
		// new cycle.
		StopAllCoroutines ();
		isRunning = true;	

		Invoke("Shake", 1f);
		Invoke("BoxFall", 1.5f);
		Invoke("HeroBorn", 3f);

	}
}
