using UnityEngine;

/// <summary>
/// Player health: the floor fire and burning boxes take from it every physics step, and the round
/// ends when it reaches zero.
/// </summary>
public class SimpleHealth : MonoBehaviour {

	public float health = 100f;
	public float maxHealth = 100f;

	public bool isBurning;
	public bool isBurningBox;
	public float boxDamage;

	private bool isDead = false;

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
		if (health <= 0 && !isDead) {
			isDead = true;
			GetComponent<Scorer>().EndRound();
		}
	}

	public void Heal(float healAmount){
		health = Mathf.Clamp(health + healAmount, 0, maxHealth);
	}
}
