/*
 * Hides a pickup on Player entry: it plays the take sound, turns off its sprite, colliders and
 * child light, and marks it taken; setIsTaken(true) destroys the object instead.
 */
using UnityEngine;

public class ObjectInteractive : MonoBehaviour {
	public int objectID;
	private bool isTaken;
	private AudioSource source;
	public AudioClip SoundWhenTaken;
	private SpriteRenderer rend;
	private Light lig;
	private SphereCollider sphere;
	private CapsuleCollider capsul;

	void OnTriggerEnter( Collider other ){
		if (other.tag.Equals ("Player")) {
			// Components are looked up at touch time: the sprite, audio source and child light are
			// required, the colliders optional.
			source = GetComponent<AudioSource> ();
			source.PlayOneShot (SoundWhenTaken);
			rend = GetComponent<SpriteRenderer> ();
			rend.enabled = false;
			sphere = GetComponent<SphereCollider> ();
			if(sphere != null) sphere.enabled = false;
			capsul = GetComponent<CapsuleCollider> ();
			if(capsul != null)
				capsul.enabled = false;
			lig = GetComponentInChildren<Light>();
			lig.enabled = false;
			isTaken = true;
		}
	}

	public bool getIsTaken(){
		return isTaken;
	}

	public void setIsTaken(bool isTaken){
		this.isTaken = isTaken;
		
		if (isTaken) {
			Destroy (gameObject);
		}
	}
}
