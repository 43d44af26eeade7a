/*
 * Simulates one box. Its health drains every physics step from its own fire and from the floor
 * fire. Once health reaches zero in LateUpdate, the box spawns a puff and is destroyed, exploding
 * first if it is the exploding type. While the box is on fire, touching the player adds its fire
 * damage to SimpleHealth.boxDamage, capped at 2, and parting or destruction takes that damage
 * back. Start derives mass and drag from the fields and the level's elapsed time.
 */
using UnityEngine;

class BoxElement : MonoBehaviour {

	public enum BoxTypes{
		Cardboard,
		Wood,
		Metal,
		Exploding,
	}

	public enum PickupTypes{
		None,
		FireExtinguisher,
		Ballon,
		HPRegen,
		Coin
	}

	public float boxHealth;
	public float boxFallDamage;
	public float boxFireDamage;
	public float boxWeight;
	public float boxDrag;
	public BoxTypes boxType;
	public bool boxOnFire;
	public bool isBoxBurning;

	/// <summary>
	/// Explosion push and reach, used only by Explode.
	/// </summary>
	private float force = 75000.0F;
	private float radius = 7f;

	Rigidbody rigidBody;
	Transform fireElement;
	Transform boxElement;
	public GameObject poof;

	/// <summary>
	/// Set by contact with the player and by Explode; while it is non-null, DestoryBox still has
	/// fire damage to take back.
	/// </summary>
	SimpleHealth playerHealth;

	/// <summary>
	/// Defaults for a cardboard box: 25 health, 5 fall damage, and 0.5 fire damage per physics
	/// step.
	/// </summary>
	public BoxElement(){
		boxHealth = 25f;
		boxFallDamage = 5f;
		boxFireDamage = 0.5f;
		boxWeight = 10f;
		boxType = BoxTypes.Cardboard;
		boxDrag = 1f;
		boxOnFire = false;
		isBoxBurning = false;
	}
	
	public BoxElement(float hp, float dmg, float firedmg, float weight, BoxTypes type, float drag, bool isOnFire, bool burning){
		boxHealth = hp;
		boxFallDamage = dmg;
		boxFireDamage = firedmg;
		boxWeight = weight;
		boxType = type;
		boxDrag = drag;
		boxOnFire = isOnFire;
		isBoxBurning = burning;
	}

	public void Start () {
		rigidBody = transform.GetComponent<Rigidbody>();
		rigidbody.mass = boxWeight;
		// Drag falls by 0.003 per unit of game time and is held between 0.5 and 1.5. For example,
		// boxDrag 1 at gameTime 100 gives 0.7; from about gameTime 167 onward it stays at 0.5.
		rigidbody.drag = Mathf.Clamp(boxDrag - LevelTimer.instance.gameTime * 0.003f, 0.5f, 1.5f);
		// Expects children named "Fire" and "Box". The fire child is shown only for a box that
		// starts on fire.
		fireElement = transform.FindChild("Fire");
		fireElement.gameObject.SetActive (boxOnFire);
		boxElement = transform.FindChild ("Box");
		boxElement.transform.Rotate (GetRandomOrientation ());
	}

	public void FixedUpdate () {
		// While isBoxBurning is set, the floor fire's current damage applies each step, plus the
		// box's own fire damage if it is on fire; otherwise only its own fire hurts it.
		if (isBoxBurning) {
			if(!boxOnFire){
				DamageBox(FloorFire.instance.currentDamage);
			} else {
				DamageBox(FloorFire.instance.currentDamage + boxFireDamage);
			}
		} else {
			if(boxOnFire){
				DamageBox(boxFireDamage);
			} 
		}

	}

	public void LateUpdate () {
		// Destruction waits for LateUpdate, so every damage source in this frame counts before the
		// box goes.
		if (boxHealth <= 0) {
			DestoryBox();
		}
	}

	void OnCollisionEnter(Collision collision) {
		if(collision.gameObject.tag == "Player"){
			if(boxOnFire){
				playerHealth = collision.gameObject.GetComponentInParent<SimpleHealth>();
				playerHealth.isBurningBox = true;
				// Each burning box adds its fire damage, and the total is held between 0 and 2, so
				// four boxes at 0.5 reach the cap.
				playerHealth.boxDamage = Mathf.Clamp(playerHealth.boxDamage + boxFireDamage, 0, 2);
			}
		}
	}

	void OnCollisionExit(Collision collision) {
		if(collision.gameObject.tag == "Player"){
			if(boxOnFire){
				playerHealth = collision.gameObject.GetComponentInParent<SimpleHealth>();
				StopBurning();
			}
		}
	}

	/// <summary>Takes back the fire damage this box added to the player it touched.</summary>
	void StopBurning(){
		playerHealth.isBurningBox = false;
		playerHealth.boxDamage = Mathf.Clamp(playerHealth.boxDamage - boxFireDamage, 0, 2);
		playerHealth = null;
	}

	public void DestoryBox(){

		Instantiate (poof, transform.position, Quaternion.Euler(Vector3.zero));

		// A burning box that goes while it touches the player stops burning it, as if they parted.
		if (playerHealth != null) {
			StopBurning();
		}
		
		if (boxType == BoxTypes.Exploding) {
						Explode ();
		}
		Destroy (this.gameObject);
	}

	public void Explode(){
		// The sound is parented to the manager, not to the box that is about to be destroyed.
		AudioManager.instance.CreateFileByName ("Explosion", AudioManager.instance.transform, false, GameSettings.instance.isMuted, true);
		Vector3 explosionPos = transform.position;
		Collider[] colliders = Physics.OverlapSphere(explosionPos, radius);
		// Every collider within radius that has a rigidbody is pushed; a player collider also
		// takes 5 damage and plays a grunt.
		foreach (Collider hit in colliders) {
			if (hit.rigidbody != null)
				hit.rigidbody.AddExplosionForce(force, transform.position, radius, 0.0f, ForceMode.Force);
			if(hit.gameObject.tag == "Player"){
				playerHealth = hit.gameObject.GetComponentInParent<SimpleHealth>();
				playerHealth.Damage(5f);
				AudioManager.instance.CreateFileByName("Ugh", AudioManager.instance.transform, false, GameSettings.instance.isMuted, true);
			}
		}
	}

	public void DamageBox(float damageAmount){
		boxHealth -= damageAmount;
	}

	public Vector3 GetRandomOrientation(){
		// Integer Random.Range excludes the upper bound, so each axis gets 0, 90 or 180 degrees.
		Vector3 orientation = new Vector3 (Random.Range (0, 3) * 90, Random.Range (0, 3) * 90, Random.Range (0, 3) * 90);
		return orientation;
	}
}
