/*
 * Spawns the game and combat manager prefabs only while their static instance is still empty,
 * which avoids a second copy in later scenes.
 */
using UnityEngine;

public class Loader : MonoBehaviour
{
    public GameObject gameManager;
    public GameObject combatManager;

    void Awake()
    {
        if (GameManager.instance == null)
            Instantiate(gameManager);

        if (CombatManager.instance == null)
            Instantiate(combatManager);
    }
}
