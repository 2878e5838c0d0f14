/*
 * Checks in-level behaviour through Play's helpers. Each test starts a new game with Play.Level,
 * moves the Player by tapping world points and waiting, then reads scene names, transforms,
 * components and printed output. Together they cover GameManager lasting across a normal level
 * change but being rebuilt from the pause menu, pinch zoom that is clamped and carried over, pause
 * freezing movement, and how pickups, hazards, the key, the coin and enemies act. The tests share
 * global scene state, so they rely on Play turning off parallel runs.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MapTests
{
    /// <summary>
    /// Read on each use rather than cached, because the singleton can be replaced between loads.
    /// </summary>
    static GameManager Game { get { return GameManager.instance; } }

    [Fact]
    public void TheFirstLevelSetsTheStatsAndTheManagersOutlastLoads()
    {
        Play.Level(4);
        GameManager first = Game;
        Assert.Equal((105, 105, 10, 12), (Game.PlayerHealth, Game.PlayerHealthMaximum, Game.PlayerHitDamage, Game.PlayerSpeed));
        Assert.Equal("105/105", Play.Shown("PlayerHP"));
        // The bar is health over maximum, so 105 of 105 gives 1.
        Assert.Equal(1, Play.Get<Slider>("PlayerHealthBar").value);
        // Kept so that after the load the test can tell the old CombatManager was destroyed while
        // a new one exists.
        CombatManager combat = CombatManager.instance;

        // The same two walks as in TheExitNeedsTheKey take the Player through the exit.
        Play.Walk(6, -6);
        Play.Walk(0, -8);

        Assert.Equal("level_5", Play.Scene);
        // Same GameManager object after a normal level change, so its stats carry over, while the
        // CombatManager is replaced.
        Assert.Same(first, Game);
        Assert.Equal((105, 10), (Game.PlayerHealthMaximum, Game.PlayerHitDamage));
        Assert.Equal("105/105", Play.Shown("PlayerHP"));
        // Unity's overloaded == reports a destroyed object as null, which a plain null check would
        // miss.
        Assert.True(combat == null);
        Assert.False(CombatManager.instance == null);
    }

    [Fact]
    public void ATapOrClickWalksThePlayerTillTheWallStopsIt()
    {
        Play.Level(2);
        // Play.Tap turns the world point into screen pixels around the camera centre; a wall
        // stands in the way, so the Player stops short of -6.
        Play.Tap(-6, 0);
        Play.Do("wait 0.2");
        Assert.True(LevelManager.instance.isPlayerMoving());
        Play.Do("wait 1");
        Assert.False(LevelManager.instance.isPlayerMoving());
        Assert.InRange(Play.At("Player").x, -5.5f, -5);
        Assert.Equal(Play.At("Player").x, Play.At("Main Camera").x);

        // A mouse click at a raw screen point moves the Player the same way a tap does.
        Play.Do("click 400 360", "wait 1.5");
        Assert.InRange(Play.At("Player").z, 9, 10);
        Assert.Equal(Play.At("Player").z, Play.At("Main Camera").z);

        // The second walk aims far past the wall, and the Player stops where it blocks; walking
        // back to -12 shows it can still move.
        Play.Walk(-10, 0);
        Play.Walk(-30, 0);
        Assert.InRange(Play.At("Player").x, -17.5f, -16.5f);
        Play.Walk(-12, 0);
        Assert.InRange(Play.At("Player").x, -13, -11);
    }

    [Fact]
    public void PinchingZoomsAndTheNextLevelKeepsTheZoom()
    {
        Play.Level(1);
        Camera camera = Camera.main;
        Play.Do("pinch 100 300");
        Assert.InRange(camera.orthographicSize, 10.01f, 19);
        Play.Do("pinch 300 100");
        float zoom = camera.orthographicSize;
        Assert.InRange(zoom, 15, 29.99f);
        // GetZoom must match the camera so the next level can restore the same size.
        Assert.Equal(zoom, Game.GetZoom());

        Play.Walk(6, -6);
        Play.Walk(0, -8);
        Assert.Equal("level_2", Play.Scene);
        Assert.Equal(zoom, Camera.main.orthographicSize);
    }

    [Fact]
    public void ZoomStaysBetweenTenAndThirty()
    {
        Play.Level(2);
        // Three pinches one way and six the other run past each end; the size settles just inside
        // 10 and 30, never on them.
        for (int i = 0; i < 3; i++)
            Play.Do("pinch 100 400");
        Assert.InRange(Camera.main.orthographicSize, 10.01f, 11);
        for (int i = 0; i < 6; i++)
            Play.Do("pinch 400 100");
        Assert.InRange(Camera.main.orthographicSize, 29, 29.99f);
    }

    [Fact]
    public void PauseStopsThePlayerAndTheEnemyAndTheMenuLeaves()
    {
        Play.Level(2);
        // Held as a reference because the same canvas switches between world space and camera
        // space.
        Canvas menu = Play.Get<Canvas>("PauseMenu");
        Play.Tap(-6, 0);
        // The Player is mid-walk when Escape pauses, so the later position check shows movement
        // stopped rather than finished.
        Play.Do("wait 0.2", "key Escape");
        Assert.True(Game.Pause);
        Assert.Equal(RenderMode.ScreenSpaceCamera, menu.renderMode);
        Assert.Equal(Play.At("Main Camera"), Play.At("PauseMenu"));
        Assert.Equal(1000, Play.At("ButtonPause").z);
        Vector3 player = Play.At("Player"), enemy = Play.At("Enemy");
        Play.Do("wait 1");
        // A tap while paused must not start a new walk.
        Play.Tap(6, 6);
        Play.Do("wait 1");
        Assert.Equal(player, Play.At("Player"));
        Assert.Equal(enemy, Play.At("Enemy"));

        // Space resumes, and the menu returns to its parked world-space spot.
        Play.Do("key Space");
        Assert.False(Game.Pause);
        Assert.Equal((RenderMode.WorldSpace, new Vector3(-1000, 20, -200), 0f), (menu.renderMode, Play.At("PauseMenu"), Play.At("ButtonPause").z));
        Play.Do("button PauseMenu PauseButtonPressed");
        Assert.True(Game.Pause);
        // Closing and then pressing Menu leaves the game paused, so the Menu key pauses too.
        Play.Do("button PauseMenu ClosePauseMenu", "key Menu");
        Assert.True(Game.Pause);

        // Leaving to main_menu destroys both managers, unlike a level-to-level change.
        Play.Do("button PauseMenu ToMainMenu");
        Assert.Equal("main_menu", Play.Scene);
        Assert.True(GameManager.instance == null && CombatManager.instance == null);
    }

    [Fact]
    public void ToLevelFromThePauseMenuMakesFreshManagers()
    {
        Play.Level(2);
        // The pickup at (12, 0) raises hit damage to 15, so the fresh manager's 12 shows the stats
        // were reset.
        Play.Walk(12, 0);
        Assert.Equal(15, Game.PlayerHitDamage);
        GameManager old = Game;
        Play.Do("key Escape", "button PauseMenu ToLevel 5");
        Assert.Equal("level_5", Play.Scene);
        Assert.NotSame(old, Game);
        Assert.Equal((120, 120, 12, 1, false), (Game.PlayerHealth, Game.PlayerHealthMaximum, Game.PlayerHitDamage, Game.PlayerArmor, Game.Pause));
    }

    [Fact]
    public void PickupsRaiseTheStatsAndTheBarFollows()
    {
        Play.Level(2);
        // Pickups lie along z = 0, six units apart: health, damage, armor, speed, then energy at
        // 30 and poison at 36.
        Play.Walk(6, 0);
        Assert.Equal("110/110", Play.Shown("PlayerHP"));
        Play.Walk(12, 0);
        Assert.Equal(15, Game.PlayerHitDamage);
        Play.Walk(18, 0);
        Assert.Equal(10, Game.PlayerArmor);
        Play.Walk(24, 0);
        Assert.Equal(20, Game.PlayerSpeed);
        float x = Play.At("Player").x;
        // With speed 20, a tap far ahead measures how far 0.3 s of walking goes.
        Play.Tap(40, 0);
        Play.Do("wait 0.3");
        Assert.InRange(Play.At("Player").x - x, 7, 7.7f);
        // Energy at full health changes nothing; poison takes 50.
        Play.Walk(30, 0);
        Assert.Equal("110/110", Play.Shown("PlayerHP"));
        Play.Walk(36, 0);
        Assert.Equal("60/110", Play.Shown("PlayerHP"));
        // 60 / 110 is about 0.545, compared to three decimal places.
        Assert.Equal(60 / 110f, Play.Get<Slider>("PlayerHealthBar").value, 3);
    }

    [Fact]
    public void EnergyHealsBelowTheMaximumAndPoisonDrainsToGameOver()
    {
        Play.Level(2);
        Play.Walk(36, 0);
        Assert.Equal("60/110", Play.Shown("PlayerHP"));
        // The 10 from energy counts only below the maximum.
        Play.Walk(30, 0);
        Assert.Equal("70/110", Play.Shown("PlayerHP"));
        Play.Walk(36, 0);
        Assert.Equal("20/110", Play.Shown("PlayerHP"));
        // Stepping off and back onto the poison takes the last 20 and loads game_over, which shows
        // up in Walk's printed output.
        Play.Walk(33, 0);
        Assert.Contains("scene: game_over", Play.Walk(36, 0));
    }

    [Fact]
    public void TheExitNeedsTheKey()
    {
        Play.Level(1);
        // Without the key, the exit at (0, -8) doesn't load the next level.
        Play.Walk(0, -8);
        Assert.Equal("level_1", Play.Scene);
        Assert.False(Play.Get<Image>("Key Image").enabled);
        Play.Walk(6, -6);
        Assert.True(Play.Get<Image>("Key Image").enabled);
        Assert.Contains("scene: level_2", Play.Walk(0, -8));
    }

    [Fact]
    public void TheCoinIsTakenOnTouch()
    {
        Play.Level(2);
        // Walk returns everything printed during the walk, sound lines included.
        string heard = Play.Walk(0, 6);
        Assert.Contains("sound: coin (volume 1)", heard);
        Assert.False(Play.Get<SpriteRenderer>("Coin").enabled);
        Assert.False(Play.Get<SphereCollider>("Coin").enabled);
        Assert.False(Play.Get<Light>("CoinLight").enabled);
    }

    [Fact]
    public void TheFrogDiesTheSpiderTurnsAndTheCrawlerPatrols()
    {
        Play.Level(2);
        bool nearFirst = false, nearSecond = false, flat = true;
        float spiderLeast = 20;
        // Samples every 0.1 s for 20 s: the Crawler must come within 1 unit of both patrol points,
        // the Crawler and the Enemy must keep their 90° x rotation throughout, and the Spider's
        // lowest z is tracked.
        for (int i = 0; i < 200; i++)
        {
            Play.Do("wait 0.1");
            nearFirst |= Play.Flat(Play.At("Crawler"), -10, 24) < 1;
            nearSecond |= Play.Flat(Play.At("Crawler"), -14, 20) < 1;
            spiderLeast = System.Math.Min(spiderLeast, Play.At("Spider").z);
            flat &= Play.Get<Transform>("Crawler").rotation.Equals(Quaternion.Euler(90, 0, 0))
                && Play.Get<Transform>("Enemy").rotation.Equals(Quaternion.Euler(90, 0, 0));
        }
        Assert.True(nearFirst && nearSecond && flat);
        // The Spider turns back at about z = 10 and is heading away again by the end.
        Assert.InRange(spiderLeast, 9.95f, 10.05f);
        Assert.InRange(Play.At("Spider").z, 11, 12.5f);

        Assert.Contains("sound: squash (volume 0.3)", Play.Walk(0, 12));
        Assert.Equal("dead frog", Play.Get<SpriteRenderer>("Frog").sprite.name);
        Assert.False(Play.Get<Animator>("Frog").enabled);
        // After stepping away and back, the dead frog makes no second squash.
        Play.Walk(0, 8);
        Assert.DoesNotContain("squash", Play.Walk(0, 12));
    }
}
