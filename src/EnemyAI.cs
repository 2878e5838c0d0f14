/*
 * Drives an enemy sprite with a NavMeshAgent that patrols random waypoints, chases the player once
 * it sees them and starts a combat scene when close enough. Enemies move only in frames when
 * LevelManager reports the player moving. They freeze while the game is paused or the enemy is
 * marked dead. Patrol picks waypoints and watches for the player, while Chase keeps aiming at the
 * player's current position. LevelManager saves and restores each enemy by enemyID and calls
 * setIsDead when the map returns after combat.
 */
using UnityEngine;

public class EnemyAI : MonoBehaviour
{

    protected enum AIState
    {
        None = 0,
        Patrol = 1,
        Chase = 2
    }
    [SerializeField]
    protected Sprite deadEnemy;
    [SerializeField]
    protected GameObject[] waypoints;

    public int enemyID = 1;
    protected bool noTarget = false;
    protected bool isDead = false;
    protected AIState state = AIState.Patrol;
    protected Vector3 target = new Vector3(0, 0, 0);

    protected Animator animator;
    protected SpriteRenderer spriteRenderer;
    protected GameObject player;
    protected NavMeshAgent navMeshAgent;
    protected BoxCollider colliderScript;
    /// <summary>
    /// Only colliders on layer 8 are tested, so only they block line of sight.
    /// </summary>
    protected int layerMask = 1 << 8;
    [SerializeField]
    protected float visibleRange = 100;
    [SerializeField]
    protected float fightRange = 3;
    [SerializeField]
    protected string combatSceneName = "combat";
    public int EnemyMaxHealth = 100;
    public int EnemyHitDamage = 5;
    public float EnemySpeed = 5;


    private void Awake()
    {
        animator = GetComponent<Animator>();
        spriteRenderer = GetComponent<SpriteRenderer>();
        colliderScript = GetComponent<BoxCollider>();
        player = GameObject.FindGameObjectWithTag("Player");
        navMeshAgent = GetComponent<NavMeshAgent>();
    }

    private void Start()
    {
        // With no waypoints, noTarget is set and target keeps its zero vector.
        FindNextWaypoint();
        MoveToTarget();
    }

    private void Update()
    {
        //stand still if the game is paused
        if (GameManager.instance.Pause)
        { this.navMeshAgent.Stop(); }
        else if (noTarget && !isDead)
        {
            //update state but don't move
            updateState();
            // Without waypoints the state still updates, so the enemy can still spot the player,
            // but it stays put until a chase clears noTarget.
            this.navMeshAgent.Stop();
            this.animator.SetBool("characterIsMoving", false);
        }
        else if (isDead)
        {
            //stop moving
            this.navMeshAgent.Stop();
        }
        else if (LevelManager.instance.isPlayerMoving())
        {
            //the player is moving so enemy moves as well
            updateState();
            this.navMeshAgent.Resume();
            this.animator.SetBool("characterIsMoving", true);
        }
        else
        {
            //the player has stopped so enemy also stops
            this.navMeshAgent.Stop();
            this.animator.SetBool("characterIsMoving", false);
        }
        // Set, not turned, each frame, so the sprite lies flat whatever the agent did to it.
        this.transform.rotation = Quaternion.Euler(90, 0, 0);
    }
    protected virtual void updateState()
    {
        switch (state)
        {
            case AIState.Patrol:
                UpdatePatrolState();
                break;
            case AIState.Chase:
                UpdateChaseState();
                break;
        }
    }
    protected void FindNextWaypoint()
    {
        if (waypoints.Length == 0)
        {
            noTarget = true;
        }
        else
        {
            // The int overload of Random.Range excludes the upper bound, so the index is always
            // valid; the same waypoint can be picked again.
            int nextWaypoint = Random.Range(0, waypoints.Length);
            target = waypoints[nextWaypoint].transform.position;
        }
    }

    protected void MoveToTarget()
    {
        this.navMeshAgent.destination = target;
    }

    protected virtual void UpdatePatrolState()
    {
        // Linecast returns true when a layer 8 collider lies between player and enemy, so its
        // negation means clear sight within visibleRange.
        if (Vector3.Distance(this.transform.position, player.transform.position) < visibleRange &&
            !Physics.Linecast(player.transform.position, this.transform.position, layerMask))
        {
            state = AIState.Chase;
        }
        else if (Vector3.Distance(this.transform.position, target) < 2)
        {
            // A waypoint counts as reached within 2 units, after which a new random one is chosen.
            FindNextWaypoint();
            MoveToTarget();
        }
    }

    protected virtual void UpdateChaseState()
    {
        if (Vector3.Distance(this.transform.position, player.transform.position) < fightRange)
        {
            // isDead is set directly, without paintDeadEnemy, so for now the enemy only stops; the
            // dead look comes when LevelManager restores the saved state after combat.
            isDead = true;
            //go to combat
            LevelManager.instance.StartCombat(combatSceneName, EnemyMaxHealth, EnemyHitDamage, EnemySpeed);
            
        }
        else if (Vector3.Distance(this.transform.position, player.transform.position) > visibleRange
            || Physics.Linecast(player.transform.position, this.transform.position, layerMask))
        {
            // Switching back to Patrol still lets the lines below aim at the player's current
            // position, so the enemy heads to where it last saw them.
            state = AIState.Patrol;
        }

        target = player.transform.position;
        this.noTarget = false;
        MoveToTarget();
    }
    public bool getIsDead()
    {
        return isDead;
    }
    public void setIsDead(bool isDead)
    {
        this.isDead = isDead;
        if (isDead)
        {
            paintDeadEnemy();
        }
    }
    protected void paintDeadEnemy()
    {
        animator.enabled = false;
        // Turning the collider into a trigger keeps the body from blocking movement; the dead
        // sprite is used only if one is assigned.
        colliderScript.isTrigger = true;
        if (deadEnemy != null)
        {
            spriteRenderer.sprite = deadEnemy;
        }
    }
}
