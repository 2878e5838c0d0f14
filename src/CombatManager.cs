/*
 * Holds the health and damage numbers for one fight as a scene singleton and ends the fight when
 * either side reaches 0 health.
 */
using UnityEngine;

public class CombatManager : MonoBehaviour {

    // Player stats
    public int PlayerArmor=0;
    private int PlayerHealth=100;
    // Enemy Stats
    public int EnemyHealth=100;
    public int EnemyMaxHealth=100;

    public int PlayerHitDamage = 20;
    public int EnemyHitDamage = 5;
    public float EnemySpeed = 5f;

    public static CombatManager instance = null;

    /// <summary>
    /// The first instance claims the static slot, and any later instance destroys its own
    /// GameObject.
    /// </summary>
    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }

    }

    void Start () {
        // Player health is copied in here and written back to GameManager only by PlayerWin.
        PlayerHealth = GameManager.instance.GetPlayerHealth();        
        PlayerHitDamage = GameManager.instance.PlayerHitDamage;
        PlayerArmor = GameManager.instance.PlayerArmor;
    }

    internal void PlayerWin()
    {
        GameManager.instance.SetPlayerHealth(PlayerHealth);
        LevelManager.instance.returnToMapAfterCombat();
    }
    internal void PlayerLose()
    {
        Application.LoadLevel("game_over");
    }

    internal void PlayerGetDamage()
    {
        // Example: enemy damage 5 and armor 2 take 3 health per hit.
        PlayerHealth -=(EnemyHitDamage-PlayerArmor);
        if (PlayerHealth <= 0)
            PlayerLose();
    }


    internal void EnemyGetDamage()
    {
        // With the defaults of 100 health and 20 damage, the enemy falls on the fifth hit.
        EnemyHealth -= PlayerHitDamage;
        if (EnemyHealth <=0)
            PlayerWin();
    }

    internal int GetPlayerHealth()
    {
        return PlayerHealth;
    }

    internal int GetEnemyHealth()
    {
        return EnemyHealth;
    }

    internal int GetEnemyMaxHealth()
    {        
        return EnemyMaxHealth;
    }

}
