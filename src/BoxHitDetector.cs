/*
 * Makes a box act as a platform. When the character controller reports a collider hit in the
 * RC_Direction.UP direction, the box damages that character by its fall damage, tripled if it is
 * on fire, then destroys itself unless it explodes, and plays a sound. A one-second lockout keeps
 * one contact from hitting twice.
 */
using UnityEngine;
using System.Collections;

public class BoxHitDetector : Platform {

	SimpleHealth health;

	private bool isActive = true;

	private float waitTime = 1f;

	#region platform_logic		
	public override void DoAction (RaycastCollider collider, RaycastCharacterController character){
		if (isActive) {
			if (collider.direction == RC_Direction.UP) {
				StartCoroutine(DoHit());
				health = character.transform.GetComponent<SimpleHealth> ();
				BoxElement element = transform.GetComponent<BoxElement>(); //box element
				if (element.boxOnFire){
					health.Damage(element.boxFallDamage * 3);
				} else {
					health.Damage(element.boxFallDamage);
				}

				//destory box
				if (element.boxType != BoxElement.BoxTypes.Exploding) {
					element.DestoryBox();
				}

				AudioManager.instance.CreateFileByName("Poof", AudioManager.instance.transform, false, GameSettings.instance.isMuted, true);
			}
		}
	}

	IEnumerator DoHit(){
		isActive = false;
		yield return new WaitForSeconds (waitTime);
		isActive = true;
	}

	#endregion
}
