/*
 * A simpler enemy that never chases. It wanders between random waypoints and starts combat
 * whenever the player comes within fightRange, with no line-of-sight check.
 */
using UnityEngine;

public class EnemyAI_level1 : EnemyAI
{
    protected override void updateState()
    {
        UpdatePatrolState();
    }

    protected override void UpdatePatrolState()
    {
        //enemy has no other functions but to go to combat when close
        float dist = Vector3.Distance(this.transform.position, player.transform.position);
        if (dist < fightRange)
        {           
            // Setting isDead first makes Update stop the agent while the combat scene loads.
            isDead = true;
            LevelManager.instance.StartCombat(combatSceneName, EnemyMaxHealth, EnemyHitDamage, EnemySpeed);
        }
        else if (Vector3.Distance(this.transform.position, target) < 2)
        {
            FindNextWaypoint();
            MoveToTarget();
        }
    }
}
