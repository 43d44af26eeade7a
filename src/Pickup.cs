/*
 * Gives a spawned item one random impulse on its first physics step, then waits for the player to
 * touch it. By type, it raises the inventory's first-aid or fire-alarm count or the scorer's
 * coins, plays a sound and destroys itself. A coroutine also removes it after durration seconds.
 */
using UnityEngine;
using System.Collections;

public class Pickup : MonoBehaviour {

	public enum PickupTypes
	{
		HPRegen,
		Coin,
		FireAlarm,
		GasBottle
	};

	public float durration;
	public PickupTypes pickupType;
	public Inventory inventory;
	public Scorer scorer;
	public bool isForceApplied = false;

	void Start () {
		inventory = GameObject.FindGameObjectWithTag("Player").GetComponent<Inventory>();
		scorer = GameObject.FindGameObjectWithTag ("Player").GetComponent<Scorer> ();
		StartCoroutine(DestroyPickup());
	}

	void FixedUpdate(){
		if (!isForceApplied) {
			// Sideways force is 2.5–3 in a random direction and upward force is 3–8;
			// isForceApplied keeps it to a single push.
			GetComponent<Rigidbody>().AddForce (new Vector3
			                                    (Random.Range (2.5f, 3.0f) * ReturnPositiveOrNegative (), 
			                                 Random.Range (3f, 8f), 0), ForceMode.Impulse);
			isForceApplied = true;
		}
	}

	void OnCollisionEnter(Collision other){
		if (other.gameObject.tag == "Player") {
			PickupItem();
		}
	}

	public void PickupItem(){
		switch(pickupType){
		case PickupTypes.HPRegen:
            AudioManager.instance.CreateFileByName(AudioManager.AudioNames.PickupCollect.ToString(),AudioManager.instance.transform,false,GameSettings.instance.isMuted,true);
			inventory.firstAidCount++;
			break;
		case PickupTypes.FireAlarm:
            AudioManager.instance.CreateFileByName(AudioManager.AudioNames.PickupCollect.ToString(),AudioManager.instance.transform,false,GameSettings.instance.isMuted,true);
			inventory.fireAlarmCount++;
			break;
		case PickupTypes.Coin:
            AudioManager.instance.CreateFileByName(AudioManager.AudioNames.Coin.ToString(),AudioManager.instance.transform,false,GameSettings.instance.isMuted,true);
			scorer.coinCount++;
			break;
		}
		Destroy (this.gameObject);
	}

	public float ReturnPositiveOrNegative(){
		// Integers 0–99 are drawn, so 50 of the 100 values give 1: even odds.
		if (Random.Range (0, 100) >= 50) 
						return 1;
		else
						return -1;
	}

	private IEnumerator DestroyPickup(){
			// The pause flag is read before the wait. If the timer is already paused when Start
			// runs, the loop body never runs.
			while(!LevelTimer.instance.isPaused){
			yield return new WaitForSeconds(durration);
			Destroy(this.gameObject);
			}
	}
}
