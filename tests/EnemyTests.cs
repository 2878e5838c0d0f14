/*
 * Tests the enemy's patrol and chase on the level maps. Meet places the enemy and the player at
 * given spots, makes the player tap two units south of himself, and then the test reads the
 * enemy's state by name through Play.Call.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class EnemyTests
{
    static EnemyAI Enemy { get { return Play.Get<EnemyAI>("Enemy"); } }
    static string State { get { return Play.Call(Enemy, "state").ToString(); } }

    /// <summary>Both stand where the test puts them, and the player takes a short walk south.</summary>
    static void Meet(float playerX, float playerZ, float enemyX, float enemyZ)
    {
        // In the stub, Warp also clears the agent's target, so a destination from an earlier Meet
        // no longer moves the enemy.
        Play.Get<NavMeshAgent>("Enemy").Warp(new Vector3(enemyX, 0, enemyZ));
        GameObject.Find("Player").transform.position = new Vector3(playerX, 0, playerZ);
        Play.Do("wait 0.1");
        Play.Tap(playerX, playerZ - 2);
        Play.Do("wait 0.1");
    }

    [Fact]
    public void TheEnemyMovesWithThePlayerChasesHimAndStartsTheFight()
    {
        Play.Level(3);
        // Until the player moves, the enemy must stay exactly where it stood; the enemy only moves
        // once Play.Walk has moved the player.
        Vector3 still = Play.At("Enemy");
        Play.Do("wait 1");
        Assert.Equal(still, Play.At("Enemy"));
        Play.Walk(-10, 8);
        Assert.NotEqual(still, Play.At("Enemy"));
        Meet(-22, 8, -30, 0);
        Assert.Equal("Chase", State);
        // The player's walk ends at (-22, 6), two units south of where Meet placed him, and the
        // chasing enemy must head for within 1.5 units of that spot.
        Assert.True(Play.Flat(Play.Get<NavMeshAgent>("Enemy").destination, -22, 6) < 1.5f);

        Animator loading = Play.Get<Animator>("Loading");
        // Taps on the enemy's current spot are repeated up to ten times, 0.2 seconds apart, and
        // stop once the scene changes.
        for (int i = 0; i < 10 && Play.Scene == "level_3"; i++)
        {
            Play.Tap(Play.At("Enemy").x, Play.At("Enemy").z);
            Play.Do("wait 0.2");
        }
        Assert.Equal("combat", Play.Scene);
        Assert.Contains(new KeyValuePair<string, object>("start", true), loading.Parameters);
        Assert.Equal((30, 30, 10, 5f), (CombatManager.instance.EnemyHealth, CombatManager.instance.EnemyMaxHealth,
            CombatManager.instance.EnemyHitDamage, CombatManager.instance.EnemySpeed));
    }

    [Fact]
    public void OnLevel1TheEnemyOnlyPatrolsTillThePlayerIsClose()
    {
        Play.Level(1);
        Meet(-24, 3, -30, 0);
        Assert.Equal("Patrol", State);
        Assert.Equal(-30, Play.Get<NavMeshAgent>("Enemy").destination.x);
        // This spot is closer to the enemy than the first one, so the enemy should stop patrolling
        // and the tutorial fight should begin.
        Meet(-28, 2.5f, -30, 0);
        Play.Do("wait 0.1");
        Assert.Equal("TutorialCombat", Play.Scene);
        Assert.Equal((25, 5), (CombatManager.instance.EnemyMaxHealth, CombatManager.instance.EnemyHitDamage));
    }

    [Fact]
    public void TheWallHidesThePlayerAndRangeLimitsTheChase()
    {
        Play.Level(2);
        Meet(-14, 2, -22, 0);
        Assert.Equal("Patrol", State);
        Meet(-21, 10, -22, 0);
        Assert.Equal("Chase", State);
        // At z 40 the player is beyond chase range, so the enemy goes back to patrolling.
        Meet(-21, 40, -22, 0);
        Assert.Equal("Patrol", State);
        Meet(-21, 10, -22, 0);
        // The enemy is chasing again when the player returns to the first spot, which must still
        // end the chase.
        Meet(-14, 2, -22, 0);
        Assert.Equal("Patrol", State);
    }
}
