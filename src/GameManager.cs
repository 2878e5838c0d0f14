/*
 * Keeps the player's health, damage, armor, speed, zoom and audio switches in one object that
 * survives scene loads and is reached through the static instance. Awake sets per-level stats from
 * the active scene name, while Start and OnLevelWasLoaded find the health slider and text by
 * object name and redraw them. The health methods change the numbers and refresh the bar and
 * "current/max" text, and PlayerRemoveHealth loads game_over once health reaches zero. Speed is
 * read from and written to the player's CharacterControl.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{

    public Text PlayerHealthBarText;

    public int PlayerHealth = 100;
    public int PlayerHealthMaximum = 100;
    public int PlayerHitDamage = 5;
    public int PlayerArmor;
    public int PlayerSpeed = 10;
    private float zoom = 20f;

    public bool Pause;
    public bool SoundOn = true;
    public bool MusicOn = true;

    //slider UI
    private Slider PlayerHealthBar;

    public static GameManager instance = null;

    void Awake()
    {
        if (instance == null)
            instance = this;
        else if (instance != this)
            Destroy(gameObject);

        DontDestroyOnLoad(gameObject);

        // Because the object persists, this runs once when it is created, so the stats come from
        // the scene it first wakes in. Any other scene name, such as level_1, keeps the initial
        // values: 100 of 100 health, damage 5, armor 0 and speed 10.
        if (Application.loadedLevelName == "level_2")
        {
            PlayerSpeed = 10;
        }
        else if (Application.loadedLevelName == "level_3")
        {
            PlayerSpeed = 10;
            PlayerHitDamage = 7;
        }
        else if (Application.loadedLevelName == "level_4")
        {
            PlayerSpeed = 12;
            PlayerHitDamage = 10;
            PlayerHealthMaximum = 105;
            PlayerHealth = 105;
        }
        else if (Application.loadedLevelName == "level_5")
        {
            PlayerSpeed = 12;
            PlayerHitDamage = 12;
            PlayerHealthMaximum = 120;
            PlayerHealth = 120;
            PlayerArmor = 1;
        }
        else if (Application.loadedLevelName == "level_6")
        {
            PlayerSpeed = 12;
            PlayerHitDamage = 12;
            PlayerHealthMaximum = 125;
            PlayerHealth = 125;
            PlayerArmor = 2;
        }
        else if (Application.loadedLevelName == "level_7")
        {
            PlayerSpeed = 12;
            PlayerHitDamage = 15;
            PlayerHealthMaximum = 125;
            PlayerHealth = 125;
            PlayerArmor = 3;
        }
    }

    void Start()
    {
        // Looked up by object name, so a scene lacking PlayerHealthBar or PlayerHP leaves that
        // field as it was and its refresh is skipped.
        GameObject hpBarObject = GameObject.Find("PlayerHealthBar");
        if (hpBarObject != null)
            PlayerHealthBar = hpBarObject.GetComponent<Slider>();

        GameObject hpTextObj = GameObject.Find("PlayerHP");
        if (hpTextObj != null)
            PlayerHealthBarText = hpTextObj.GetComponent<Text>();

        if (PlayerHealthBar != null)
        {
            // The float cast avoids integer division: 105 of 120 gives the fraction 0.875 rather
            // than 0.
            PlayerHealthBar.value = PlayerHealth / (float)PlayerHealthMaximum;
        }

        if (PlayerHealthBarText != null)
        {
            PlayerHealthBarText.text = PlayerHealth + "/" + PlayerHealthMaximum;
        }

        if (PlayerHealthBar != null)
            PlayerHealthBar.value = (float)PlayerHealth /
                PlayerHealthMaximum;

        // The player's own CharacterControl speed replaces the level value chosen in Awake.
        var player = GameObject.FindGameObjectWithTag("Player");
        if (player != null)
        {
            var characterControl = player.GetComponent<CharacterControl>();
            if (characterControl != null)
            {
                PlayerSpeed = characterControl.GetMovementSpeed();
            }
        }
    }

    internal void SetSound(bool set)
    {
        SoundOn = set;
    }

    internal bool GetSound()
    {
        return SoundOn;
    }

    internal void SetMusic(bool set)
    {
        MusicOn = set;
    }

    internal bool GetMusic()
    {
        return MusicOn;
    }

    void Update()
    {
        
    }

    internal void PlayerAddHealth(int add)
    {
        // Clamped to the maximum: 95 of 100 plus 20 gives 115, which is stored as 100.
        PlayerHealth += add;
        if (PlayerHealth > PlayerHealthMaximum)
        {
            PlayerHealth = PlayerHealthMaximum;
            if (PlayerHealthBarText != null)
                PlayerHealthBarText.text = PlayerHealth + "/" + PlayerHealthMaximum;
        }
        
        if (PlayerHealthBar != null)
        {
            PlayerHealthBar.value = (float)PlayerHealth /
                PlayerHealthMaximum;
            PlayerHealthBarText.text = PlayerHealth + "/" +
                PlayerHealthMaximum;
        }
    }

    internal void PlayerRemoveHealth(int rem)
    {
        // Health may go negative. The game_over load is requested at 0 or below, and the bar below
        // still refreshes in this call.
        PlayerHealth -= rem;

        if (PlayerHealth <= 0)
        {
            SceneManager.LoadScene("game_over");
        }

        if (PlayerHealthBar != null)
        {
            PlayerHealthBar.value = (float)PlayerHealth /
                PlayerHealthMaximum;
            PlayerHealthBarText.text = PlayerHealth + "/" +
                PlayerHealthMaximum;
        }
    }

    internal void PlayerIncreaseHealth(int num)
    {
        // Both values rise together, so the missing amount stays the same: 80 of 100 plus 20
        // becomes 100 of 120.
        PlayerHealthMaximum += num;
        PlayerHealth += num;
        
        if (PlayerHealthBar != null)
        {
            PlayerHealthBar.value = (float)PlayerHealth /
                PlayerHealthMaximum;
            PlayerHealthBarText.text = PlayerHealth + "/" +
                PlayerHealthMaximum;
        }
    }

    internal void PlayerIncreaseHitDamage(int num)
    {
        PlayerHitDamage += num;
    }

    internal void PlayerIncreaseArmor(int num)
    {
        PlayerArmor += num;
    }

    internal void PlayerIncreaseSpeed(int num)
    {
        // The new speed is pushed to the player's CharacterControl at once; with no tagged Player,
        // only the stored value changes.
        PlayerSpeed += num;
        var player = GameObject.FindGameObjectWithTag("Player");

        if (player != null)
        {
            var characterControl = player.GetComponent<CharacterControl>();
            if (characterControl != null)
            {
                characterControl.SetMovementSpeed(PlayerSpeed);
            }
        }
    }

    internal int GetPlayerSpeed()
    {
        return PlayerSpeed;
    }

    internal int GetPlayerHealth()
    {
        return PlayerHealth;
    }

    internal void SetPlayerHealth(int set)
    {
        // No clamping and no UI refresh, so the bar shows this value only after the next health
        // change or scene load.
        PlayerHealth = set;
    }

    internal int GetPlayerMaxHealth()
    {
        return PlayerHealthMaximum;
    }

    internal void SetZoom(float set)
    {
        zoom = set;
    }

    internal float GetZoom()
    {
        return zoom;
    }

    /// <summary>
    /// Called by Unity after each scene load while this object persists. The earlier UI references
    /// belonged to the old scene, so they are found again and redrawn.
    /// </summary>
    private void OnLevelWasLoaded(int level)
    {
        GameObject hpBarObject = GameObject.Find("PlayerHealthBar");
        GameObject hpTextObj = GameObject.Find("PlayerHP");

        if (hpTextObj != null)
            PlayerHealthBarText = hpTextObj.GetComponent<Text>();

        if (hpBarObject != null)
            PlayerHealthBar = hpBarObject.GetComponent<Slider>();

        if (PlayerHealthBar != null)
            PlayerHealthBar.value = (float)PlayerHealth /
                PlayerHealthMaximum;

        if (PlayerHealthBarText != null)
            PlayerHealthBarText.text = PlayerHealth + "/" +
                PlayerHealthMaximum;
    }
}
