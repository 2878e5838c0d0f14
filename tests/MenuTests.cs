/*
 * Checks the main menu scene. Buttons slide panels between fixed positions, the level and
 * character strips move in 10-unit steps, and the music and sound switches change volumes. Each
 * test begins with Play.Start, presses buttons through Play.Do and reads positions with Play.At.
 */
using UnityEngine;
using Xunit;

public class MenuTests
{
    /// <summary>
    /// Presses a MainMenu button, then checks the page's resting spot and the MainMenu's x, which
    /// is 10 when it is moved aside and 0 when it is home.
    /// </summary>
    static void Pressing(string method, string page, float x, float y, float menuX)
    {
        Play.Do("button MainMenu " + method);
        Assert.Equal(new Vector3(x, y, 3), Play.At(page));
        Assert.Equal(menuX, Play.At("MainMenu").x);
    }

    [Fact]
    public void PanelsSlideInAndBack()
    {
        Play.Start();
        Pressing("OpenLevelSelectionMenu", "LevelSelection", 0, 0, 10);
        Pressing("BackToMainMenu", "LevelSelection", 0, 12, 0);
        Pressing("OpenOptionsMenu", "Options", 0, 0, 10);
        Pressing("CloseOptionsMenu", "Options", 12, 0, 0);
        Pressing("OpenInfoMenu", "Info", 0, 0, 10);
        // Each Info subpage slides in and pushes Info to x = -12; closing it sends the page down
        // to y = -24 at its old x and brings Info back.
        foreach (string page in new[] { "Encyclopedy", "AboutUs", "AboutMusic" })
        {
            float parkedX = Play.At(page).x;
            Pressing("Open" + page, page, 0, 0, 10);
            Assert.Equal(new Vector3(-12, 0, 3), Play.At("Info"));
            Pressing("Close" + page, page, parkedX, -24, 10);
            Assert.Equal(new Vector3(0, 0, 3), Play.At("Info"));
        }
        Pressing("CloseInfoMenu", "Info", -12, 0, 0);

        // After ExitGame prints quit, Program.Run returns false even for show.
        Assert.Contains("quit", Play.Do("button MainMenu ExitGame"));
        Assert.False(Program.Run("show"));
    }

    [Fact]
    public void LevelButtonsStepBetweenOneAndSevenAndEachLoadsItsLevel()
    {
        Play.Start();
        // Eight presses overshoot, and the strip stops at -60, six steps from the first button;
        // eight presses back stop at 0.
        for (int i = 0; i < 8; i++)
            Play.Do("button LevelArrows ShowNextLevelButton");
        Assert.Equal(-60, Play.At("LevelButtons").x);
        for (int i = 0; i < 8; i++)
            Play.Do("button LevelArrows ShowPreviousLevelButton");
        Assert.Equal(0, Play.At("LevelButtons").x);

        for (int n = 1; n <= 7; n++)
            Assert.Contains("scene: level_" + n, Play.Level(n));
    }

    [Fact]
    public void CharactersWrapAroundAtBothEnds()
    {
        // Previous from the first character wraps to the last at -140, and next from there wraps
        // to 0.
        Play.Start();
        Play.Do("button CharacterArrows ShowPreviousCharacter");
        Assert.Equal(-140, Play.At("Characters").x);
        Play.Do("button CharacterArrows ShowNextCharacter");
        Assert.Equal(0, Play.At("Characters").x);
        Play.Do("button CharacterArrows ShowNextCharacter");
        Assert.Equal(-10, Play.At("Characters").x);
    }

    [Fact]
    public void MusicAndSoundsSwitchOffAndOn()
    {
        Play.Start();
        AudioSource music = Play.Get<AudioSource>("main-menu-portrait");
        Play.Do("button MainMenu SwitchMusic");
        Assert.Equal(0, music.volume);
        Play.Do("button MainMenu SwitchMusic");
        Assert.Equal(0.5f, music.volume);

        // With sounds off, UI sounds still print but at volume 0; switching back restores 0.5.
        Play.Do("button MainMenu TurnOffOnSounds");
        Assert.Contains("sound: enter (volume 0)", Play.Do("button EventSystem OnclickEnter"));
        Play.Do("button MainMenu TurnOffOnSounds");
        Assert.Contains("sound: close (volume 0.5)", Play.Do("button EventSystem OnclickClose"));
        Assert.Contains("sound: choice (volume 0.5)", Play.Do("button EventSystem OnclickChoose"));
    }
}
