/*
 * Loads the next level on Player entry, only if the key is held.
 */
using UnityEngine;


public class NextLevelTrigger : MonoBehaviour {

	void OnTriggerEnter( Collider other ){
		if (other.tag.Equals ("Player")) {
			if(LevelManager.instance.getHasKey())
				LevelManager.instance.loadNewLevel();

		}
	}
}
