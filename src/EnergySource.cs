/*
 * Changes player health by amountOfEnergy on each Player trigger entry.
 */
using UnityEngine;

public class EnergySource : MonoBehaviour {
	[SerializeField] private int amountOfEnergy = 10;
	
	void OnTriggerEnter( Collider other ){
		if (other.tag.Equals ("Player")) {

			// Negative amounts are negated: -5 removes 5.
			if(amountOfEnergy<0)
				GameManager.instance.PlayerRemoveHealth(- amountOfEnergy);
			else
				GameManager.instance.PlayerAddHealth(amountOfEnergy);
		}
	}
}
