/*
 * Plays whole fights through Play's scripted input, such as "tap x y", "swipe" and "wait seconds".
 * The tests check what the scenes then show: texts and health strings by object name, the printed
 * "sound:" lines, the trail's tint, the camera's position and scene changes. FightTests covers the
 * basic and the advanced swipe duels. TutorialAndAfterFightTests covers the tutorial, the level
 * map after a won fight, and the way from a game over back to a fresh start.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class FightTests
{
    static CombatManager Combat { get { return CombatManager.instance; } }

    [Fact]
    public void TheSwipeDuelParriesStrikesAndIsWon()
    {
        Play.Fight(2);
        Assert.Equal("combat", Play.Scene);
        Assert.Equal("Prepare to FIGHT\n(tap to start)", Play.Shown("Text"));
        Play.Do("wait 1");
        // Before the starting tap, the phase text stays empty.
        Assert.Equal("", Play.Shown("Phase"));

        Play.Do("tap 400 240", "wait 1");
        Assert.Equal("Defend!", Play.Shown("Phase"));
        // The enemy's attack pose is read from the animator parameter atc, which Play.Parry
        // answers.
        Assert.InRange(Play.Pose("atc"), 1, 9);
        string seen = Play.Parry();
        Assert.Contains("sound: cink", seen);
        Assert.Equal(Color.blue, Play.Get<TrailRenderer>("Rail").material.GetColor("_TintColor"));
        Play.Do("wait 0.1");
        Assert.Equal("Attack!", Play.Shown("Phase"));
        Assert.InRange(Play.Pose("def"), 1, 8);

        seen = Play.Strike();
        Assert.Contains("sound: hit", seen);
        Assert.Equal(Color.red, Play.Get<TrailRenderer>("Rail").material.GetColor("_TintColor"));
        // One strike takes the enemy from 30 to 25, and the health bar shows 25/30, about 0.833,
        // checked to 3 decimals.
        Assert.Equal("25/30", Play.Shown("EnemyHP"));
        Assert.Equal(25 / 30f, Play.Get<Slider>("EnemyHealthBar").value, 3);
        // The hit moves the camera away from its rest at (0, 0, -10), and it must be back there
        // within 0.3 seconds.
        Assert.NotEqual(new Vector3(0, 0, -10), Play.At("Main Camera"));
        Play.Do("wait 0.3");
        Assert.Equal(new Vector3(0, 0, -10), Play.At("Main Camera"));
        Assert.Equal("Defend!", Play.Shown("Phase"));
        // Waiting 5.5 seconds through the enemy's turn without defending costs the player 10
        // health, so 100 becomes 90.
        Play.Do("wait 5.5");
        Assert.Equal("90/100", Play.Shown("PlayerHP"));

        Assert.Contains("scene: level_2", Play.Win());
        // The health lost in the duel stays on GameManager after the return to the level.
        Assert.Equal(90, GameManager.instance.PlayerHealth);
    }

    [Fact]
    public void WrongLateAndNonSwipesLetTheAttackLand()
    {
        Play.Fight(2);
        Play.Do("tap 400 240", "wait 1");
        int atc = Play.Pose("atc");
        // Play.strikes is indexed by zone. The swipe comes from zone 9 when atc is 4 or less and
        // from zone 1 otherwise, and it is expected not to parry.
        Play.Do("swipe " + Play.strikes[atc <= 4 ? 9 : 1], "wait 0.1");
        Assert.Equal("Wrong Move", Play.Shown("Info"));
        Assert.Equal("90/100", Play.Shown("PlayerHP"));
        Assert.InRange(Play.Get<Image>("Red").color.a, 0.9f, 1);
        Assert.Equal("Attack!", Play.Shown("Phase"));

        // The first wait lets the attack turn pass. During the second, no swipe is made, so the
        // attack lands as Too Late and 90 becomes 80.
        Play.Do("wait 5.1");
        Assert.Equal("Defend!", Play.Shown("Phase"));
        Play.Do("wait 5.1");
        Assert.Equal("Too Late", Play.Shown("Info"));
        Assert.Equal("80/100", Play.Shown("PlayerHP"));

        Play.Do("wait 5.1", "wait 1");
        Assert.Equal("Defend!", Play.Shown("Phase"));
        // A swipe lasting 0.6 seconds and a swipe only 50 units long are both rejected as Wasnt
        // Swipe, and neither costs any health or ends the Defend phase.
        Play.Do("swipe 100 30 100 180 0.6");
        Assert.Equal("Wasnt Swipe", Play.Shown("Info"));
        Play.Do("swipe 100 30 100 80");
        Assert.Equal("Wasnt Swipe", Play.Shown("Info"));
        Assert.Equal("80/100", Play.Shown("PlayerHP"));
        Assert.Equal("Defend!", Play.Shown("Phase"));
    }

    [Fact]
    public void AWrongSwipeStillHeldWhenTheTurnEndsCostsThatTurnAlone()
    {
        Play.Fight(2);
        // The wrong swipe starts before the turn ends and is held for 0.5 seconds, yet only 10
        // health is lost and the next phase is Attack.
        Play.Do("tap 400 240", "wait 5.5", "swipe 400 100 400 400 0.5");
        Assert.Equal(("90/100", "Attack!"), (Play.Shown("PlayerHP"), Play.Shown("Phase")));
    }

    [Fact]
    public void TheAdvancedDuelAttacksThreeTimesAndParriesOneGuardAway()
    {
        Play.Fight(5);
        Assert.Equal("AdvancedCombat", Play.Scene);
        Play.Do("tap 400 240", "wait 1");
        // The advanced enemy attacks three times before the player's turn, and each attack must be
        // parried.
        for (int i = 0; i < 3; i++)
        {
            Assert.Equal("Defend!", Play.Shown("Phase"));
            Assert.Contains("sound: cink", Play.Parry());
            Play.Do("wait 0.1");
        }
        Assert.Equal("Attack!", Play.Shown("Phase"));
        int guard = Play.Pose("def");
        // The strike comes from the zone one below the guard, or from zone 3 for guard 1. For
        // example, guard 5 gives zone 4 and the pose "def4 0", while guard 1 gives zone 3 and the
        // pose "def2 0".
        int zone = guard == 1 ? 3 : guard - 1;
        Assert.Contains("sound: cink", Play.Do("swipe " + Play.strikes[zone]));
        Assert.Equal("def" + (guard == 1 ? 2 : guard - 1) + " 0", Play.Get<Animator>("Enemy").state);
        Assert.Equal("30/30", Play.Shown("EnemyHP"));
    }
}

public class TutorialAndAfterFightTests
{
    /// <summary>
    /// The name of the grid's override sprite, or null when no override sprite is set.
    /// </summary>
    static string Grid { get { return Play.Get<UnityEngine.UI.Image>("Grid").overrideSprite?.name; } }

    [Fact]
    public void TheTutorialRunsToItsEndAndReturnsToLevel1()
    {
        Play.Fight(1);
        Assert.Equal("TutorialCombat", Play.Scene);
        Play.Do("tap 400 240", "wait 4");
        // After the starting tap and 4 seconds, the player is down from 100 to 85.
        Assert.Equal("85/100", Play.Shown("PlayerHP"));
        Assert.StartsWith("Wow", Play.Shown("Text"));
        Play.Do("tap 400 240", "wait 0.3", "tap 400 240", "wait 0.3");
        Assert.Equal("red1", Grid);
        Play.Do("tap 400 240", "wait 0.3", "tap 400 240", "wait 0.3");
        foreach (string hint in new[] { "blue1", "blue2", "blue3", "blue4", "blue5" })
        {
            Assert.Equal(hint, Grid);
            Assert.Contains("sound: cink", Play.Parry());
            Play.Do("wait 1.1");
        }
        Assert.StartsWith("Not bad!", Play.Shown("Text"));
        Play.Do("tap 400 240", "wait 0.8");
        Assert.StartsWith("Now, it is your time", Play.Shown("Text"));
        Play.Do("tap 400 240", "wait 0.6");
        // The yellow hints do not come in number order. Before the fifth strike, an extra tap
        // moves the tutorial on.
        foreach (string hint in new[] { "yellow1", "yellow4", "yellow2", "yellow3", "yellow5" })
        {
            Assert.Equal(hint, Grid);
            if (hint == "yellow5")
                Play.Do("wait 0.5", "tap 400 240", "wait 0.6");
            Play.Strike();
            Play.Do("wait 1.1");
        }
        Assert.Equal("0/25", Play.Shown("EnemyHP"));
        Assert.StartsWith("Well, you killed me.", Play.Shown("Text"));
        // Tapping after the enemy dies returns to level_1 with the 85 health from the fight.
        Assert.Contains("scene: level_1", Play.Do("tap 400 240", "wait 0.1"));
        Assert.Equal(85, GameManager.instance.PlayerHealth);
    }

    [Fact]
    public void AfterAFightTheMapIsAsItWasAndASecondFightSavesAgain()
    {
        Play.Level(2);
        Play.Walk(0, 12);
        Play.Walk(6, -6);
        string seen = Play.Approach() + Play.Win();
        Assert.Equal("level_2", Play.Scene);
        // After the won fight, the player stands between 0.9 and 3 units from the enemy on the
        // flat map.
        Assert.InRange(Play.Flat(Play.At("Player"), Play.At("Enemy").x, Play.At("Enemy").z), 0.9f, 3);
        Assert.Equal("dead enemy", Play.Get<SpriteRenderer>("Enemy").sprite.name);
        Assert.True(Play.Get<BoxCollider>("Enemy").isTrigger);
        Assert.Equal("dead frog", Play.Get<SpriteRenderer>("Frog").sprite.name);
        Play.Do("wait 0.1");
        Assert.Null(GameObject.Find("Coin"));
        Assert.True(Play.Get<UnityEngine.UI.Image>("Key Image").enabled);
        // Without waypoints, too, the dead enemy stays dead.
        Play.Call(Play.Get<EnemyAI>("Enemy"), "waypoints", (object)new GameObject[0]);
        Play.Call(Play.Get<EnemyAI>("Enemy"), "FindNextWaypoint");
        Vector3 enemy = Play.At("Enemy");
        Play.Walk(enemy.x + 1, enemy.z);
        Play.Walk(enemy.x + 4, enemy.z);
        Assert.Equal(("level_2", enemy), (Play.Scene, Play.At("Enemy")));

        // Escape opens the pause menu, whose button reloads level 2, and then the player
        // approaches the enemy for a second fight.
        seen += Play.Do("key Escape", "button PauseMenu ToLevel 2") + Play.Approach();
        Assert.Equal("combat", Play.Scene);
        seen += Play.Win();
        Assert.Equal("level_2", Play.Scene);
        Assert.Equal("dead enemy", Play.Get<SpriteRenderer>("Enemy").sprite.name);
        // All output gathered over both fights must be free of any line mentioning an exception.
        Assert.DoesNotContain("exception", seen);
    }

    [Fact]
    public void GameOverLeadsToTheMenuAndFreshManagers()
    {
        Play.Level(2);
        // These walks lead the player into a fight he loses, which ends in game_over.
        Play.Walk(6, -6);
        Play.Walk(36, 0);
        Play.Walk(33, 0);
        Play.Walk(36, 0);
        Assert.Equal("game_over", Play.Scene);

        Assert.Contains("scene: main_menu", Play.Do("button GameOver ReturnToMainMenu"));
        // After the return to the main menu, neither manager instance remains.
        Assert.True(GameManager.instance == null && CombatManager.instance == null);
        Play.Do("button MainMenu ToLevel2");
        // Starting level 2 from the menu brings the starting values back, and the key is no longer
        // held.
        Assert.Equal((100, 100, 5), (GameManager.instance.PlayerHealth, GameManager.instance.PlayerHealthMaximum, GameManager.instance.PlayerHitDamage));
        Assert.False(LevelManager.instance.getHasKey());
    }
}
