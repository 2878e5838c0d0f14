/*
 * Removes the shared game, combat and level managers, then returns to the main_menu scene.
 */
using UnityEngine;

public class ReturnToMenuScript : MonoBehaviour {

    public void ReturnToMainMenu()
    {
        Destroy(GameManager.instance);
        Destroy(CombatManager.instance);
        Destroy(LevelManager.instance.gameObject);
        Application.LoadLevel("main_menu");
    }
}
