/*
 * Tells LevelManager the key is held when the Player enters this trigger.
 */
using UnityEngine;

public class KeyInteractive : MonoBehaviour {


	void OnTriggerEnter( Collider other ){
		if (other.tag.Equals ("Player")) {
			LevelManager.instance.setHasKey(true);
		}
	}
}
