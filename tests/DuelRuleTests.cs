/*
 * Tests the swipe rules of the two duel scenes through the game's Combat component. A swipe is fed
 * in as a start and an end position, and then the Combat's own members are reached by name through
 * Play.Call, to read the direction, the start zone, the WrongMove flag and the animator's state.
 * Duel starts play, loads the scene and waits a tenth of a second before it fetches the enemy's
 * Combat, and every check in that test then goes through that one object. The last test instead
 * plays a whole fight with scripted taps and waits.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class DuelRuleTests
{
    /// <summary>
    /// Indexed by sector. Swiped measures angles counter-clockwise from +x with y up, so sector s
    /// covers swipes near s times 45 degrees: sector 2 at 90 degrees is Up, and sector 6 at 270
    /// degrees is Down.
    /// </summary>
    static readonly string[] directions = { "Right", "UpRight", "Up", "UpLeft", "Left", "DownLeft", "Down", "DownRight" };
    // A point in each of getPosition's zones, 0 to 9.
    static readonly Vector3[] zones = { new Vector3(400, 200, 0), new Vector3(100, 60, 0), new Vector3(100, 180, 0), new Vector3(100, 300, 0),
        new Vector3(100, 420, 0), new Vector3(400, 420, 0), new Vector3(700, 420, 0), new Vector3(700, 300, 0), new Vector3(700, 180, 0), new Vector3(700, 60, 0) };

    static Combat Duel(string scene)
    {
        Play.Start();
        Application.LoadLevel(scene);
        Play.Do("wait 0.1");
        return Play.Get<Combat>("Enemy");
    }

    /// <summary>
    /// Sends a swipe 150 units long at the given angle, through Play.Call. For example, 90 degrees
    /// from (400, 200) ends at (400, 350), and 180 degrees ends at (250, 200).
    /// </summary>
    static void Swiped(Combat duel, Vector3 from, float degrees)
    {
        double angle = degrees * Math.PI / 180;
        Play.Call(duel, "SwipeStartPos", from);
        Play.Call(duel, "SwipeEndPos", from + new Vector3((float)Math.Cos(angle) * 150, (float)Math.Sin(angle) * 150, 0));
    }

    [Fact]
    public void SwipesFallInEightSectorsAndStartInTenZones()
    {
        Combat duel = Duel("combat");
        // Each sector is tried at its centre and 22 degrees to either side, just inside its
        // 45-degree width, so a wrong boundary on either edge fails here.
        for (int sector = 0; sector < 8; sector++)
            foreach (float offset in new[] { -22f, 0, 22f })
            {
                Swiped(duel, zones[0], sector * 45 + offset);
                Assert.Equal(directions[sector], Play.Call(duel, "getDirection"));
            }
        // The zone index doubles as the expected getPosition result, because zones[zone] holds a
        // sample point from that zone.
        for (int zone = 0; zone <= 9; zone++)
        {
            Swiped(duel, zones[zone], 0);
            Assert.Equal(zone, Play.Call(duel, "getPosition"));
        }
        // A start at x 266 is short of zone 0's sample at 400 but well past the left column at
        // 100, and it must still count as zone 0.
        Swiped(duel, new Vector3(266, 100, 0), 0);
        Assert.Equal(0, Play.Call(duel, "getPosition"));
    }

    [Fact]
    public void EachDefendSwipeParriesTwoNeighbouringAttacks()
    {
        // Each key is a start zone and a direction, and each value lists the atc values that this
        // swipe parries. A combination not listed here must be judged wrong, and this includes
        // every swipe from zone 0.
        Dictionary<string, int[]> parries = new Dictionary<string, int[]>
        {
            ["1 Up"] = new[] { 1, 2 }, ["2 Up"] = new[] { 2, 3 }, ["2 Down"] = new[] { 1, 2 }, ["3 Up"] = new[] { 3, 4 }, ["3 Down"] = new[] { 2, 3 },
            ["4 Right"] = new[] { 4, 5 }, ["4 Down"] = new[] { 3, 4 }, ["5 Left"] = new[] { 4, 5 }, ["5 Right"] = new[] { 5, 6 },
            ["6 Left"] = new[] { 5, 6 }, ["6 Down"] = new[] { 6, 7 }, ["7 Up"] = new[] { 6, 7 }, ["7 Down"] = new[] { 7, 8 },
            ["8 Up"] = new[] { 7, 8 }, ["8 Down"] = new[] { 8, 9 }, ["9 Up"] = new[] { 8, 9 },
        };
        Combat duel = Duel("combat");
        Animator animator = duel.GetComponent<Animator>();
        for (int zone = 0; zone <= 9; zone++)
            for (int sector = 0; sector < 8; sector++)
                for (int attack = 1; attack <= 9; attack++)
                {
                    Swiped(duel, zones[zone], sector * 45);
                    animator.SetInteger("atc", attack);
                    // WrongMove is cleared before each defend, so that a wrong result from the
                    // previous combination cannot carry over into this check.
                    Play.Call(duel, "WrongMove", false);
                    Play.Call(duel, "do_defend");
                    bool parried = parries.TryGetValue(zone + " " + directions[sector], out int[] attacks) && Array.IndexOf(attacks, attack) >= 0;
                    // A parry and WrongMove must disagree. The message names the zone, the
                    // direction and the attack, so a failure shows which of the 720 combinations
                    // broke.
                    Assert.True(parried != (bool)Play.Call(duel, "WrongMove"), zone + " " + directions[sector] + " " + attack);
                }
    }

    [Fact]
    public void TheAdvancedGuardParriesOneGuardAwayAndSnapsToTheNeighbour()
    {
        // For each zone: the guards that parry, and the neighbours that parry by snapping to a pose.
        int[][] parrying = { null, new[] { 1 }, new[] { 1, 2 }, new[] { 2, 3 }, new[] { 3, 4 }, new[] { 4, 5 }, new[] { 5, 6 }, new[] { 6, 7 }, new[] { 7, 8 }, new[] { 8 } };
        // Each key is a zone and a guard, and each value is the animator state expected after the
        // snap. For example, a strike from zone 3 against guard 1 snaps to "def2 0".
        Dictionary<string, string> snaps = new Dictionary<string, string>
        {
            ["1 2"] = "def1 0", ["2 3"] = "def2 0", ["3 4"] = "def3 0", ["3 1"] = "def2 0", ["4 2"] = "def3 0", ["4 5"] = "def4 0", ["5 3"] = "def4 0",
            ["5 6"] = "def5 0", ["6 4"] = "def5 0", ["6 7"] = "def6 0", ["7 5"] = "def6 0", ["7 8"] = "def7 0", ["8 6"] = "def7 0", ["9 7"] = "def8 0",
        };
        Combat duel = Duel("AdvancedCombat");
        Animator animator = duel.GetComponent<Animator>();
        // The swipe angle used for the strike from each zone. Entry 0 is unused because the loop
        // starts at zone 1.
        float[] strikeAngles = { 0, 45, 0, 0, -45, -90, -135, 180, 180, 135 };
        for (int zone = 1; zone <= 9; zone++)
            for (int guard = 0; guard <= 8; guard++)
            {
                Swiped(duel, zones[zone], strikeAngles[zone]);
                animator.SetInteger("def", guard);
                // Resetting the state to "none" means any other state afterwards can only have
                // come from a snap during this attack.
                animator.Play("none");
                // Health is set far above any hit, so a hit shows as a drop and a parry leaves the
                // value at exactly 1000.
                CombatManager.instance.EnemyHealth = 1000;
                Play.Call(duel, "do_attack");
                bool snapped = snaps.TryGetValue(zone + " " + guard, out string pose);
                bool parried = snapped || Array.IndexOf(parrying[zone], guard) >= 0;
                string at = zone + " " + guard;
                Assert.True(parried == (CombatManager.instance.EnemyHealth == 1000), at);
                Assert.True(snapped ? animator.state == pose : animator.state == "none", at);
            }
        // Even after all 81 attacks (zones 1 to 9 against guards 0 to 8), WrongMove must still be
        // false.
        Assert.False((bool)Play.Call(duel, "WrongMove"));
    }

    [Fact]
    public void ArmorSoftensEachHitAndTheDuelIsLostAtNoHealth()
    {
        // Fight 5 opens AdvancedCombat. After the tap that starts it, 6.1 seconds pass with no
        // parry.
        Play.Fight(5);
        Play.Do("tap 400 240", "wait 6.1");
        Assert.Equal("111/120", Play.Shown("PlayerHP"));
        // The test waits at most 40 times 5 seconds and stops as soon as the scene leaves
        // AdvancedCombat.
        for (int i = 0; i < 40 && Play.Scene == "AdvancedCombat"; i++)
            Play.Do("wait 5");
        Assert.Equal("game_over", Play.Scene);
        Assert.True(CombatManager.instance.GetPlayerHealth() <= 0);
    }
}
