/*
 * Keeps one manager per map level across scene loads, carries enemy stats into combat scenes and
 * restores the map as it was when combat began. StartCombat snapshots the hero, enemies, animals
 * and interactive objects, then loads the combat scene. OnLevelWasLoaded hands the stats to
 * CombatManager, and once a non-combat scene loads again it replays the snapshot and clears it.
 * The manager also holds the player-moving flag that CharacterControl writes and enemies read, and
 * the key flag shown by the Key Image element.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LevelManager : MonoBehaviour
{
    public static LevelManager instance = null;

    /// <summary>
    /// Build index of this manager's map scene: returnToMapAfterCombat loads it and loadNewLevel
    /// loads the next index.
    /// </summary>
    [SerializeField]
    private int level;
    private bool playerIsMoving;
    private UnityEngine.UI.Image keyImage;
    private bool hasKey;
    /// <summary>
    /// True from StartCombat until the snapshot is restored, so only a return from combat triggers
    /// a restore.
    /// </summary>
    private bool levelStateSaved;
    private int EnemyMaxHealth;
    private int EnemyHitDamage;
    private float EnemySpeed;
    private GameObject loading;

    //for temporary level state saving
    private SortedDictionary<int, bool> enemiesDead = new SortedDictionary<int, bool>();
    private SortedDictionary<int, Vector3> enemiesPosition = new SortedDictionary<int, Vector3>();
    private SortedDictionary<int, Quaternion> enemiesRotation = new SortedDictionary<int, Quaternion>();
    private SortedDictionary<int, bool> animalsDead = new SortedDictionary<int, bool>();
    private SortedDictionary<int, Vector3> animalsPosition = new SortedDictionary<int, Vector3>();
    private SortedDictionary<int, Quaternion> animalsRotation = new SortedDictionary<int, Quaternion>();
    /// <summary>
    /// Holds keys only for objects not yet taken; the stored values are never read, only membership
    /// matters.
    /// </summary>
    private SortedDictionary<int, bool> objectsNotTaken = new SortedDictionary<int, bool>();
    private Vector3 heroPosition = new Vector3();
    private Quaternion heroRotation = new Quaternion();

    private void Awake()
    {
        // The first manager becomes the instance, and a manager for a different level replaces the
        // old one and its state. A second copy for the same level, created when the map reloads
        // after combat, is destroyed so the surviving manager keeps its snapshot.
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this && instance.level != level)
        {
            DestroyObject(instance.gameObject);
            instance = this;
        }
        else DestroyObject(this.gameObject);
        DontDestroyOnLoad(this.gameObject);
    }
    IEnumerator PreLoad(string name)
    {
        // Starts an asynchronous scene load and yields until it finishes; this only takes effect
        // when run as a coroutine.
        AsyncOperation async = Application.LoadLevelAsync(name);
        yield return async;
    }
    IEnumerator PreLoadInt(int index)
    {
        AsyncOperation async = Application.LoadLevelAsync(index);
        yield return async;
    }
    public void StartCombat(string sceneName, int enemyMaxHealth, int enemyHitDamage, float enemySpeed)
    {
        // The loading animation is found by its hierarchy path and is skipped if the scene has
        // none.
        loading = GameObject.Find("Level GUI/Level Canvas/Loading");
        if (loading != null)
        {
            loading.GetComponent<Animator>().SetBool("start", true);
        }
        
        EnemyMaxHealth = enemyMaxHealth;
        EnemyHitDamage = enemyHitDamage;
        EnemySpeed = enemySpeed;       

        // The snapshot is taken before the load, while the map objects still exist.
        saveLevelState();
        levelStateSaved = true;
        Application.LoadLevel(sceneName);
    }
    public void returnToMapAfterCombat()
    {
        loading = GameObject.Find("Canvas foreground/Loading");
        if (loading != null)
        {
            loading.GetComponent<Animator>().SetBool("start", true);
        }

        // Loading by build index brings a fresh copy of the map, and OnLevelWasLoaded then applies
        // the snapshot to it.
        Application.LoadLevel(level);
    }
    public void loadNewLevel()
    {
        loading = GameObject.Find("Canvas foreground/Loading");
        if (loading != null)
        {
            loading.GetComponent<Animator>().SetBool("start", true);
        }

        Application.LoadLevel(level + 1);
        // Destroying this manager lets the next level's own manager take over with empty state.
        Destroy(this.gameObject);
    }
    void OnLevelWasLoaded(int level)
    {
        if (Application.loadedLevelName == "combat" || Application.loadedLevelName == "TutorialCombat" || Application.loadedLevelName == "AdvancedCombat")
        {
            // Stats are passed only when all three are nonzero; otherwise CombatManager keeps its
            // own values. Current enemy health starts at the maximum.
            if (!(EnemyMaxHealth == 0 || EnemyHitDamage == 0 || EnemySpeed == 0))
            {
                CombatManager.instance.EnemyMaxHealth = EnemyMaxHealth;
                CombatManager.instance.EnemyHealth = EnemyMaxHealth;
                CombatManager.instance.EnemyHitDamage = EnemyHitDamage;
                CombatManager.instance.EnemySpeed = EnemySpeed;
            }
        }

        // The instance check keeps a duplicate that is about to be destroyed from applying or
        // clearing the snapshot.
        if (this == instance && levelStateSaved
            && Application.loadedLevelName != "combat" 
            && Application.loadedLevelName != "TutorialCombat" 
            && Application.loadedLevelName != "AdvancedCombat")
        {
            loadLevelState();
            levelStateSaved = false;
        }
    }
    /// <summary>
    /// SortedDictionary.Add throws on a key already present, so ids must be unique per kind within
    /// the scene and the dictionaries must start empty, as loadLevelState leaves them.
    /// </summary>
    public void saveLevelState()
    {
        //hero
        GameObject hero = GameObject.FindGameObjectWithTag("Player");
        if (hero != null)
        {
            heroPosition = hero.transform.position;
            heroRotation = hero.transform.rotation;
        }

        //enemies
        GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");
        foreach (GameObject enemyGameObject in enemies)
        {
            EnemyAI enemy = enemyGameObject.GetComponent<EnemyAI>();
            if (enemy != null)
            {
                int id = enemy.enemyID;
                enemiesDead.Add(id, enemy.getIsDead());
                enemiesPosition.Add(id, enemyGameObject.transform.position);
                enemiesRotation.Add(id, enemyGameObject.transform.rotation);
            }
        }

        //animals
        GameObject[] animals = GameObject.FindGameObjectsWithTag("InteractiveAnimal");
        foreach (GameObject animalGameObject in animals)
        {
            AnimalInteractive animal = animalGameObject.GetComponent<AnimalInteractive>();
            if (animal != null)
            {
                int id = animal.animalID;
                animalsDead.Add(id, animal.getIsDead());
                animalsPosition.Add(id, animalGameObject.transform.position);
                animalsRotation.Add(id, animalGameObject.transform.rotation);
            }
        }

        //objects
        GameObject[] objects = GameObject.FindGameObjectsWithTag("InteractiveObject");
        foreach (GameObject objectGameObject in objects)
        {
            ObjectInteractive objectInteractive = objectGameObject.GetComponent<ObjectInteractive>();
            if (objectInteractive != null)
            {
                if (!objectInteractive.getIsTaken())
                {
                    int id = objectInteractive.objectID;
                    // The value added is always false; only the key is used on restore.
                    objectsNotTaken.Add(id, objectInteractive.getIsTaken());
                }
            }
        }
    }
    public void loadLevelState()
    {
        //hero
        GameObject hero = GameObject.FindGameObjectWithTag("Player");
        if (hero != null)
        {
            hero.transform.position = heroPosition;
            hero.transform.rotation = heroRotation;
        }

        //enemies
        GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");
        foreach (GameObject enemyGameObject in enemies)
        {
            EnemyAI enemy = enemyGameObject.GetComponent<EnemyAI>();
            if (enemy != null)
            {
                int id = enemy.enemyID;

                if (enemiesDead.ContainsKey(id))
                {
                    // setIsDead(true) repaints the enemy as dead and makes its collider a trigger;
                    // an enemy that started combat was saved as dead.
                    enemy.setIsDead(enemiesDead[id]);
                }
                if (enemiesPosition.ContainsKey(id))
                {
                    // Warp places the agent at the saved point on the navmesh, moving the object
                    // with it.
                    enemyGameObject.GetComponent<NavMeshAgent>().Warp(enemiesPosition[id]);
                }
                if (enemiesRotation.ContainsKey(id))
                {
                    enemyGameObject.transform.rotation = enemiesRotation[id];
                }

            }
        }

        //animals
        GameObject[] animals = GameObject.FindGameObjectsWithTag("InteractiveAnimal");
        foreach (GameObject animalGameObject in animals)
        {
            AnimalInteractive animal = animalGameObject.GetComponent<AnimalInteractive>();
            if (animal != null)
            {
                int id = animal.animalID;

                if (animalsDead.ContainsKey(id))
                {
                    animal.setIsDead(animalsDead[id]);
                }
                if (animalsPosition.ContainsKey(id))
                {
                    animal.transform.position = animalsPosition[id];
                }
                if (animalsRotation.ContainsKey(id))
                {
                    animal.transform.rotation = animalsRotation[id];
                }

            }
        }

        //objects
        GameObject[] objects = GameObject.FindGameObjectsWithTag("InteractiveObject");
        foreach (GameObject objectGameObject in objects)
        {
            ObjectInteractive objectInteractive = objectGameObject.GetComponent<ObjectInteractive>();
            if (objectInteractive != null)
            {
                int id = objectInteractive.objectID;

                // Objects missing from the snapshot, including any that were not in the scene when
                // it was taken, are marked taken.
                if (objectsNotTaken.ContainsKey(id))
                {
                    objectInteractive.setIsTaken(false);
                }
                else
                {
                    objectInteractive.setIsTaken(true);
                }
            }
        }

        // The reloaded scene's key image starts in its scene default, so it is set again from
        // hasKey.
        GameObject keyImageObject = GameObject.Find("Key Image");
        if (keyImageObject != null)
        {
            keyImage = keyImageObject.GetComponent<UnityEngine.UI.Image>();
            if (keyImage != null)
            {
                keyImage.enabled = hasKey;
            }
        }

        //and clear
        enemiesDead.Clear();
        enemiesPosition.Clear();
        enemiesRotation.Clear();
        animalsDead.Clear();
        animalsPosition.Clear();
        animalsRotation.Clear();
        objectsNotTaken.Clear();
        // The hero fields are reset as well, and the emptied dictionaries let the next
        // saveLevelState call Add without clashing keys.
        heroPosition = new Vector3();
        heroRotation = new Quaternion();
    }

    public void setPlayerIsMoving(bool playerMoving)
    {
        // CharacterControl writes this flag every frame, and EnemyAI reads it to move only while
        // the player moves.
        playerIsMoving = playerMoving;
    }
    public bool isPlayerMoving()
    {
        return playerIsMoving;
    }
    public void setHasKey(bool hasKey)
    {
        this.hasKey = hasKey;

        // The flag persists across loads, but the image is updated only if a Key Image object
        // exists in the current scene.
        GameObject keyImageObject = GameObject.Find("Key Image");
        if (keyImageObject != null)
        {
            keyImage = keyImageObject.GetComponent<UnityEngine.UI.Image>();
            if (keyImage != null)
            {
                keyImage.enabled = hasKey;
            }
        }
    }
    public bool getHasKey()
    {
        return hasKey;
    }
}
