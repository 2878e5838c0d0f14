/*
 * Checks a fresh game's first output, then that a raw tap in level_2 walks the Player to about
 * (-6, 6) with the HP label at 100/100, read from the show listing.
 */
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void TheMenuStartsWithMusicAndATapOnLevel2WalksThePlayer()
    {
        string start = Play.Start();
        Assert.Contains("scene: main_menu", start);
        Assert.Contains("sound: menu-music (volume 1)", start);

        string shown = Play.Do("button MainMenu ToLevel2", "tap 328 312", "wait 2", "show");

        Assert.Contains("[level_2]", shown);
        Vector3 player = Play.At("Player");
        Assert.True(Play.Flat(player, -6, 6) < 1);
        Assert.InRange(player.x, -6, -4.5f);
        Assert.InRange(player.z, 4.5f, 6);
        Assert.Contains("PlayerHP (0.0, 0.0, 0.0) text \"100/100\"", shown);
    }
}
