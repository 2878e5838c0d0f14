/*
 * Raises player speed by speed through GameManager on each Player trigger entry.
 */
using UnityEngine;

public class ShoeScript : MonoBehaviour {
	[SerializeField] private int speed = 10;
	
	void OnTriggerEnter( Collider other ){
		if (other.tag.Equals ("Player")) {
			GameManager.instance.PlayerIncreaseSpeed(speed);
		}
	}
}
