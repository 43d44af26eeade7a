/*
 * Enemy contract: plain kill, kill from below with force, or from above.
 */
using UnityEngine;

public interface IEnemy {

	void Kill();
	void KillFromBelow(float force);
	void KillFromAbove(HitBox other, Collider me);
}
