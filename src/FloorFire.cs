/*
 * Singleton fire. Update maps damage linearly onto height, and the triggers mark touching boxes
 * and the player as burning; leaving clears only the player's flag.
 */
using UnityEngine;

/// <summary>
/// Single fire whose height follows its damage, which grows with game time.
/// </summary>
public class FloorFire : MonoBehaviour {

	public static FloorFire instance;
	public float minDamage = 0.1f;
	public float maxDamage = 0.25f;
	public float dmgMultiplyer = 0.05f;
	public float currentDamage;

	public float minDistance = -2.5f;
	public float maxDistance = 0;

	void Awake (){
		if(instance == null){
			
			instance = this;
		}
		else if(instance != this){
			Destroy (this.gameObject);
		}
	}  
	// Update is called once per frame
	void Update () {
		
		currentDamage = Mathf.Clamp(dmgMultiplyer * LevelTimer.instance.gameTime,minDamage,maxDamage);
		// With the defaults the slope is 2.5 / 0.15 ≈ 16.67 and the offset is −4.17. Damage 0.1
		// puts the fire at y −2.5 and damage 0.25 at y 0, and damage reaches that cap after 5 s of
		// gameTime.
		this.transform.position = new Vector3(0,(GetSlopeAngle() * currentDamage) + GetDistance(),this.transform.position.z);
	}	

	public void OnTriggerEnter(Collider other){
		if (other.gameObject.tag == "Box") {
			other.GetComponent<BoxElement> ().isBoxBurning = true;
		} else if(other.gameObject.tag == "Player"){
			other.GetComponentInParent<SimpleHealth>().isBurning = true;
		}
	}

	public void OnTriggerExit(Collider other){
		if(other.gameObject.tag == "Player"){
			other.GetComponentInParent<SimpleHealth>().isBurning = false;
		}
	}

	public float GetSlopeAngle(){
		return (maxDistance -  minDistance) / (maxDamage - minDamage);
	}

	public float GetDistance(){
		return minDistance - (GetSlopeAngle () * minDamage);
	}
}
