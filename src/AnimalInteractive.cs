/*
 * Turns an animal into a dead one when a Player-tagged collider enters its trigger; setIsDead can
 * also apply that state from outside, and both paths draw the dead sprite.
 */
using UnityEngine;

public class AnimalInteractive : MonoBehaviour {
	[SerializeField] private AudioClip SoundWhenKilled;
	[SerializeField] private Sprite deadAnimal;
	public int animalID;
	private bool isDead;

	private Animator animator;
	private SpriteRenderer spriteRenderer;
	private AudioSource source;


	// Use this for initialization
	void Awake () {
		animator = gameObject.GetComponent<Animator> ();
		spriteRenderer = gameObject.GetComponent<SpriteRenderer> ();
		source = GetComponent<AudioSource> ();
	}

	void OnTriggerEnter( Collider other ){
		if (other.tag.Equals ("Player")) {
			// Checking before setIsDead keeps the kill sound to the first contact; later entries
			// only repaint.
			if(!isDead)
				source.PlayOneShot (SoundWhenKilled, 0.3F);
			this.setIsDead(true);
		}
	}



	public bool getIsDead(){
		return isDead;
	}

	public void setIsDead(bool isDead){
		this.isDead = isDead;

		if (isDead) {
			paintDeadAnimal ();
		}
	}
	private void paintDeadAnimal(){
		if(deadAnimal != null) {
			animator.enabled = false;
			spriteRenderer.sprite = deadAnimal;
		}
	}
}
