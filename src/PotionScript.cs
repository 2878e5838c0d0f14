/*
 * Raises player health by amountOfEnergy via GameManager on each Player trigger entry.
 */
using UnityEngine;

public class PotionScript : MonoBehaviour {
	[SerializeField] private int amountOfEnergy = 10;
	
	void OnTriggerEnter( Collider other ){
		if (other.tag.Equals ("Player")) {
			GameManager.instance.PlayerIncreaseHealth(amountOfEnergy);
		}
	}
}
