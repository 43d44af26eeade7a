/*
 * Holds the player's fire-alarm and first-aid counts. Every frame it refreshes their button labels
 * and enables each button only when the item is held and useful. The two Used methods spend an
 * item, then heal the player or reset the fire's game timer, and set a used flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class Inventory : MonoBehaviour {

	public int fireAlarmCount = 0;
	public Button btnFireAlarm;
	private Text txtFireAlarm;
	public bool hasUsedFireAlarm;

	public int firstAidCount = 0;
	public Button btnFirstAid;
	private Text txtFirstAid;
	public bool hasUsedFirstAid;

	public ParticleSystem rainParticles;
	public ParticleSystem smokeParticles;

	public float healAmmount = 10;

	public SimpleHealth playerHealth;

	void Start(){
		playerHealth = this.GetComponent<SimpleHealth>();	
		txtFireAlarm = btnFireAlarm.GetComponentInChildren<Text>();
		txtFirstAid = btnFirstAid.GetComponentInChildren<Text>();
	}

	void Update(){
		txtFireAlarm.text = fireAlarmCount.ToString();
		txtFirstAid.text = firstAidCount.ToString();
		btnFireAlarm.interactable = ReturnVisibleFire();
		btnFirstAid.interactable = ReturnVisibleFirstAid();
	}

	public bool ReturnVisibleFire(){
		if (fireAlarmCount <= 0)
			return false;
		
		// With the FloorFire defaults, damage passes minDamage once gameTime exceeds 2 s (0.05 × 2
		// = 0.1).
		if (FloorFire.instance.currentDamage > FloorFire.instance.minDamage) {
			return true;
		}
		return false;
	}

	public bool ReturnVisibleFirstAid(){
		if (firstAidCount <= 0)
			return false;
		
		if (playerHealth.health < playerHealth.maxHealth) {
			return true;
		}
		return false;
	}

	public void FirstAidUsed(){
		if (playerHealth.health < playerHealth.maxHealth) {
			playerHealth.Heal (healAmmount);
			firstAidCount--;
			hasUsedFirstAid = true;
		}
	}

	public void FireAlarmUsed(){
		if (FloorFire.instance.currentDamage > FloorFire.instance.minDamage) {
			// Resetting gameTime drops damage back to minDamage. That lowers the fire to its
			// bottom and disables this button until the fire grows again.
			LevelTimer.instance.ResetGameTimer ();
			fireAlarmCount--;
			rainParticles.Play ();
			smokeParticles.Play ();
			AudioManager.instance.CreateFileByName (AudioManager.AudioNames.Water.ToString (), AudioManager.instance.transform, false, GameSettings.instance.isMuted, true);
			hasUsedFireAlarm = true;
		}
	}
}
