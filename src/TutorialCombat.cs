/*
 * Runs the scripted combat tutorial as one coroutine on top of Combat. Start fills both health
 * bars from GameManager and CombatManager, pauses, and launches Tutorial. Tutorial plays three
 * demo strikes that hit the player, then five defence rounds that each wait until attack becomes
 * true, then five attack rounds that each wait for the enemy's health to leave a fixed value.
 * Pause is set while text prompts are shown and cleared while the player acts. At the end the
 * combat player health is written back to GameManager and LevelManager returns to the map.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class TutorialCombat : Combat {

	// Use this for initialization
	private void Start(){
		// Multiplying by 1f forces float division; e.g. 15 of 25 gives 0.6 rather than integer 0.
		this.PlayerHealthBar.value = GameManager.instance.GetPlayerHealth ()/ (GameManager.instance.GetPlayerMaxHealth() * 1f);
		this.PlayerHealthBarText.text = GameManager.instance.GetPlayerHealth()  + "/" + GameManager.instance.GetPlayerMaxHealth();
		this.EnemyHealthBar.value = CombatManager.instance.GetEnemyHealth() / (CombatManager.instance.GetEnemyMaxHealth() * 1f);
		this.EnemyHealthBarText.text =  CombatManager.instance.GetEnemyHealth()+ "/" + CombatManager.instance.GetEnemyMaxHealth();
		// Stays paused until the first defence round in Tutorial clears it.
		GameManager.instance.Pause = true;
		StartCoroutine("Tutorial");
	}

	/// <summary>
	/// Parry feedback only plays the cink sound; health is untouched here.
	/// </summary>
	protected override void AtcShowParry(){
		cink.Play ();
	}

	/// <summary>
	/// Player's hit on the enemy. At exactly 5 health the enemy is set straight to 0 instead of
	/// calling EnemyGetDamage, so the final hit ends the fight; the health changes made here are
	/// what Tutorial's attack rounds wait for.
	/// </summary>
	override protected void AtcShowHit () {
		StartCoroutine ("ShakeEnemy", 0.2f);
		this.move = true;
		SetAttack (false);
		if(CombatManager.instance.GetEnemyHealth() != 5)
			CombatManager.instance.EnemyGetDamage ();
		else
			CombatManager.instance.EnemyHealth = 0;

		this.EnemyHealthBar.value = CombatManager.instance.GetEnemyHealth() / (CombatManager.instance.GetEnemyMaxHealth() * 1f);
		this.EnemyHealthBarText.text =  CombatManager.instance.GetEnemyHealth()+ "/" + CombatManager.instance.GetEnemyMaxHealth();
		hit.Play ();
		// def 0 clears the guard pose that Tutorial set for the current attack round.
		animator.SetInteger ("def", 0);
		animator.SetBool("deftoatc", true);
	}

	/// <summary>
	/// Scripted enemy hit used by the opening demo; the bar is refreshed from CombatManager's
	/// player health against GameManager's max.
	/// </summary>
	protected void TutDefShowHit(){
		CombatManager.instance.PlayerGetDamage ();
		this.PlayerHealthBar.value = CombatManager.instance.GetPlayerHealth() / (GameManager.instance.GetPlayerMaxHealth() * 1f);
		this.PlayerHealthBarText.text =  CombatManager.instance.GetPlayerHealth()+ "/" + GameManager.instance.GetPlayerMaxHealth();
		hit.Play ();
		StartCoroutine("RedFlash");
	}

	IEnumerator Tutorial(){
		SetText ("Prepare to FIGHT\n(tap to start)");
		// Waits for a fresh touch (phase Began), not a held finger, checking once per frame.
		while (Input.touchCount == 0 || Input.GetTouch (0).phase != TouchPhase.Began)
			yield return null;
		HideText ();
		animator.SetBool ("deftoatc", true);
		// Each demo strike plays its clip, lands the hit 0.2 s later, then waits 1 s before the
		// next.
		yield return new WaitForSeconds (0.5f);
		animator.Play ("atc5");
		yield return new WaitForSeconds (0.2f);
		this.TutDefShowHit ();
		yield return new WaitForSeconds (0.5f);
		yield return new WaitForSeconds (0.5f);
		animator.Play ("atc2");
		yield return new WaitForSeconds (0.2f);
		this.TutDefShowHit ();
		yield return new WaitForSeconds (0.5f);
		yield return new WaitForSeconds (0.5f);
		animator.Play ("atc7");
		yield return new WaitForSeconds (0.2f);
		this.TutDefShowHit ();
		yield return new WaitForSeconds (0.5f);

		SetText ("Wow, you suck in this!\n Who taught you how to fight?\n Your grandma?\n Let me show you how to fight properly.\n\n(tap to continue)");
		// Without this delay the loop below would run in the same frame as the tap that ended the
		// previous loop, see its Began phase and skip this prompt at once.
		yield return new WaitForSeconds (0.2f);
		while (Input.touchCount == 0 || Input.GetTouch (0).phase != TouchPhase.Began)
			yield return null;

		SetText ("Every combat has two phases:\n First - defence,\n second - attack.\n First turn is mine:\n I attack, you defend.\n\n(tap to continue)");
		yield return new WaitForSeconds (0.2f);
		while (Input.touchCount == 0 || Input.GetTouch (0).phase != TouchPhase.Began)
			yield return null;

		animator.Play ("atc5");
		// The atc value matches the clip just played, and the red1 overlay marks the threatened
		// box.
		animator.SetInteger ("atc", 5);
		grid.GetComponent<Image> ().overrideSprite = Resources.Load<Sprite>("red1");
		SetText ("There are 9 areas I can strike!\n Every attack threatens one\n box, right now the red one.\n\n(tap to continue)");
		yield return new WaitForSeconds (0.2f);
		while (Input.touchCount == 0 || Input.GetTouch (0).phase != TouchPhase.Began)
			yield return null;

		SetText ("With one defensive move you can block 2 adjacent areas - by swiping from one area to the next one.\n\nYour swipe must go at 90° (+/-) against the area I attack.\n Try it!\n\n(tap to continue)");
		yield return new WaitForSeconds (0.2f);
		while (Input.touchCount == 0 || Input.GetTouch (0).phase != TouchPhase.Began)
			yield return null;

		HideText ();
		grid.GetComponent<Image> ().overrideSprite = Resources.Load<Sprite>("blue1");
		yield return new WaitForSeconds (0.2f);
		// attack is cleared before unpausing so the loop below resumes only once it becomes true
		// for this round.
		attack = false;
		GameManager.instance.Pause = false;
		while (!attack)
			yield return null;
		attack = false;
		// Each defence round clears the pose, plays the next strike with its matching atc value,
		// shows the next blue overlay, then waits for attack again.
		animator.SetInteger ("atc", 0);
		yield return new WaitForSeconds (0.5f);
		animator.Play ("atc4");
		animator.SetInteger ("atc", 4);
		yield return new WaitForSeconds (0.5f);
		grid.GetComponent<Image> ().overrideSprite = Resources.Load<Sprite>("blue2");
		while (!attack)
			yield return null;
		attack = false;
		animator.SetInteger ("atc", 0);
		yield return new WaitForSeconds (0.5f);
		animator.Play ("atc7");
		animator.SetInteger ("atc", 7);
		yield return new WaitForSeconds (0.5f);
		grid.GetComponent<Image> ().overrideSprite = Resources.Load<Sprite>("blue3");
		while (!attack)
			yield return null;
		attack = false;
		animator.SetInteger ("atc", 0);
		yield return new WaitForSeconds (0.5f);
		animator.Play ("atc1");
		animator.SetInteger ("atc", 1);
		yield return new WaitForSeconds (0.5f);
		grid.GetComponent<Image> ().overrideSprite = Resources.Load<Sprite>("blue4");
		while (!attack)
			yield return null;
		attack = false;
		animator.SetInteger ("atc", 0);
		yield return new WaitForSeconds (0.5f);
		animator.Play ("atc6");
		animator.SetInteger ("atc", 6);
		yield return new WaitForSeconds (0.5f);
		grid.GetComponent<Image> ().overrideSprite = Resources.Load<Sprite>("blue5");
		while (!attack)
			yield return null;

//defenzywa
		GameManager.instance.Pause = true;
		// The overlay goes back to the plain grid once all five defence rounds are done.
		grid.GetComponent<Image> ().overrideSprite = Resources.Load<Sprite>("grid");
		SetText ("Not bad!\n You parried all my strikes\n Let's go further - second phase.\n\n(tap to continue)");
		yield return new WaitForSeconds (0.2f);
		while (Input.touchCount == 0 || Input.GetTouch (0).phase != TouchPhase.Began)
			yield return null;

		animator.SetBool ("deftoatc", false);
		yield return new WaitForSeconds (0.5f);
		SetText ("Now, it is your time to attack!\n Your offesive move must start in one of 9 areas and be perpendicular to me.\n\nYour goal is to strike an area I do not cover.\n Try it.\n\n(tap to continue)");
		yield return new WaitForSeconds (0.2f);
		while (Input.touchCount == 0 || Input.GetTouch (0).phase != TouchPhase.Began)
			yield return null;

		HideText ();
		animator.Play ("def2");
		animator.SetInteger ("def", 2);
		yield return new WaitForSeconds (0.5f);
		grid.GetComponent<Image> ().overrideSprite = Resources.Load<Sprite>("yellow1");
		GameManager.instance.Pause = false;
		// The attack rounds key off exact enemy health values in the sequence 25, 20, 15, 10, 5,
		// so each loop ends when one hit lowers the health. Other starting health or damage steps
		// would make these loops end at once.
		while(CombatManager.instance.GetEnemyHealth() == 25)
			yield return null;

		attack = true;
		animator.SetInteger ("def", 0);
		yield return new WaitForSeconds (0.5f);
		animator.Play ("def4");
		animator.SetInteger ("def", 4);
		yield return new WaitForSeconds (0.5f);
		grid.GetComponent<Image> ().overrideSprite = Resources.Load<Sprite>("yellow4");

		while(CombatManager.instance.GetEnemyHealth() == 20)
			yield return null;

		attack = true;
		animator.SetInteger ("def", 0);
		yield return new WaitForSeconds (0.5f);
		animator.Play ("def6");
		animator.SetInteger ("def", 6);
		yield return new WaitForSeconds (0.5f);
		grid.GetComponent<Image> ().overrideSprite = Resources.Load<Sprite>("yellow2");
		while(CombatManager.instance.GetEnemyHealth() == 15)
			yield return null;
		
		attack = true;
		animator.SetInteger ("def", 0);
		yield return new WaitForSeconds (0.5f);
		animator.Play ("def1");
		animator.SetInteger ("def", 1);
		yield return new WaitForSeconds (0.5f);
		grid.GetComponent<Image> ().overrideSprite = Resources.Load<Sprite>("yellow3");
		while(CombatManager.instance.GetEnemyHealth() == 10)
			yield return null;
		
		attack = true;
		animator.SetInteger ("def", 0);
		yield return new WaitForSeconds (0.5f);
		animator.Play ("def2");
		animator.SetInteger ("def", 2);
		yield return new WaitForSeconds (0.5f);
		// Paused again so the prompt is read before the last round.
		GameManager.instance.Pause = true;
		grid.GetComponent<Image> ().overrideSprite = Resources.Load<Sprite>("yellow5");

		SetText ("Some types of enemy are faster than me,\n so they can defend +1 box at each side!\n\n(tap to continue");
		yield return new WaitForSeconds (0.5f);
		while (Input.touchCount == 0 || Input.GetTouch (0).phase != TouchPhase.Began)
			yield return null;
		GameManager.instance.Pause = false;
		HideText ();
		yield return new WaitForSeconds (0.5f);
		// The last hit goes through AtcShowHit's 5-to-0 branch.
		while(CombatManager.instance.GetEnemyHealth() == 5)
			yield return null;
		animator.Play ("def2 0");
		animator.SetInteger ("def", 0);
		GameManager.instance.Pause = true;
		grid.GetComponent<Image> ().overrideSprite = Resources.Load<Sprite>("grid");
		SetText ("Well, you killed me.\nThank you very much.\n Why did I actually help you?\n\n...\n\n(tap to continue)");
		yield return new WaitForSeconds (0.5f);
		while (Input.touchCount == 0 || Input.GetTouch (0).phase != TouchPhase.Began)
			yield return null;
		GameManager.instance.Pause = false;
		HideText ();
		// Damage taken in the demo strikes carries over to GameManager before leaving combat.
		GameManager.instance.SetPlayerHealth (CombatManager.instance.GetPlayerHealth ());
		LevelManager.instance.returnToMapAfterCombat ();
	}

}
