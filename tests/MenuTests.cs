/*
 * Drives the start and win screens with Enter presses on a real game and checks which screen and
 * level come next, including the return to level 1 after the last level.
 */
using Microsoft.Xna.Framework.Input;
using Phrogger;
using Xunit;

public class MenuTests : GameTest
{
    private void PressEnter()
    {
        // Releasing every key for one frame first makes Enter go from up to down, which is the
        // only press the menus count.
        Hold();
        Frame();
        Hold(Keys.Enter);
        Frame();
    }

    [Fact]
    public void EnterOnTheStartScreenStartsLevel1()
    {
        PressEnter();
        Assert.Equal(0, Game.inMenu);
        Assert.Equal(1, Levels.CurrentLevel);
    }

    [Fact]
    public void WinScreenShowsTheTimeAndEnterGoesOnToLevel2()
    {
        PressEnter();
        Game.DoWin();
        // One frame with no keys held lets the win screen write the level time into the title
        // without taking a press.
        Hold();
        Frame();
        Assert.Equal(3, Game.inMenu);
        Assert.Contains((Levels.LevelEndTime - Levels.LevelStartTime).ToString(@"mm\:ss\.ff"), Game.Window.Title);

        PressEnter();
        Assert.Equal(0, Game.inMenu);
        Assert.Equal(2, Levels.CurrentLevel);
    }

    [Fact]
    public void AfterTheLastLevelTheStartScreenComesBackAtLevel1()
    {
        StartLevel(Levels.LevelCount());
        Game.DoWin();
        PressEnter();
        Assert.Equal(1, Game.inMenu);
        Assert.Equal(1, Levels.CurrentLevel);

        // The Enter still held from the win screen does not start the level.
        Frame();
        Assert.Equal(1, Game.inMenu);
        PressEnter();
        Assert.Equal(0, Game.inMenu);
    }
}
