/*
 * Raises the player's hit damage by hitDamage via GameManager on each Player trigger entry.
 */
using UnityEngine;

public class SwordScript : MonoBehaviour {
	[SerializeField] private int hitDamage = 10;

	void OnTriggerEnter( Collider other ){
		if (other.tag.Equals ("Player")) {
			GameManager.instance.PlayerIncreaseHitDamage(hitDamage);
		}
	}
}
