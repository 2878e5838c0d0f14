/*
 * Adds armorValue to the player's armor through GameManager on every Player trigger entry.
 */
using UnityEngine;

public class ArmorScript : MonoBehaviour {
	[SerializeField] private int armorValue = 10;
	
	void OnTriggerEnter( Collider other ){
		if (other.tag.Equals ("Player")) {
			GameManager.instance.PlayerIncreaseArmor(armorValue);
		}
	}
}
