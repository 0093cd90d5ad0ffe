/*
 * Checks that a new game, after its first frame, shows the start screen with an 800 by 600 back
 * buffer.
 */
using Xunit;

public class StartTests : GameTest
{
    [Fact]
    public void GameOpensOnTheStartScreenAt800By600()
    {
        Assert.Equal(1, Game.inMenu);
        Assert.Equal(800, Game.GraphicsDevice.PresentationParameters.BackBufferWidth);
        Assert.Equal(600, Game.GraphicsDevice.PresentationParameters.BackBufferHeight);
    }
}
