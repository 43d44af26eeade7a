using UnityEngine;

/// <summary>
/// Player health: the floor fire and burning boxes take from it every physics step, and the round
/// ends when it reaches zero. The health bar shows it.
/// </summary>
public class SimpleHealth : MonoBehaviour {

	public float health = 100f;
	public float maxHealth = 100f;

	public bool isBurning;
	public bool isBurningBox;
	public float boxDamage;

	public UnityEngine.UI.Slider healthSlider;

	private bool isDead = false;

	void Start(){
		ShowHealth();
	}

	void FixedUpdate(){
		if (isBurning) {
			Damage(FloorFire.instance.currentDamage);
		}
		if (isBurningBox) {
			Damage(boxDamage);
		}
	}

	public void Damage(float damageAmount){
		health -= damageAmount;
		ShowHealth();
		if (health <= 0 && !isDead) {
			isDead = true;
			GetComponent<Scorer>().EndRound();
		}
	}

	public void Heal(float healAmount){
		health = Mathf.Clamp(health + healAmount, 0, maxHealth);
		ShowHealth();
	}

	void ShowHealth(){
		// The bar stops at empty, while health itself may fall below zero.
		healthSlider.value = Mathf.Clamp(health, 0, maxHealth);
	}
}
