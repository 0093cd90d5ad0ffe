using System.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Phrogger;
using Xunit;

public class LevelTests : GameTest
{
    [Fact]
    public void ArrowsWalkAndRightShiftRuns()
    {
        StartLevel(1);
        int x = Player.GetPosition().X;
        Hold(Keys.Right);
        Frame();
        Assert.Equal(x + 1, Player.GetPosition().X);

        Hold(Keys.Right, Keys.RightShift);
        Frame(2);
        x = Player.GetPosition().X;
        Frame();
        Assert.Equal(x + 2, Player.GetPosition().X);
    }

    [Fact]
    public void BarrierStopsLink()
    {
        StartLevel(1);
        // The left column is a barrier, from x 0 to 39; Link's box reaches 6 pixels left of him.
        for (int i = 0; i < 50; i++)
            Player.Move(Link.LinkDirection.Gauche);
        Assert.Equal(new Point(45, 300), Player.GetPosition());
    }

    [Fact]
    public void WaterWithoutRaftLosesAndAKeyAfterDelayRestarts()
    {
        StartLevel(1);
        Point start = Player.GetPosition();
        Walk(Link.LinkDirection.Droite, () => Player.GetPosition().X >= 180);
        Walk(Link.LinkDirection.Bas, () => GameOver);
        Assert.True(GameOver);

        // A key before 1.5 seconds does nothing.
        Hold(Keys.Space);
        Frame();
        Assert.True(GameOver);

        Thread.Sleep(1600);
        Frame();
        Assert.False(GameOver);
        Assert.Equal(start, Player.GetPosition());
    }

    /// <summary>Starts level 1 and walks Link over the river on the raft, then on to x (or until he loses).</summary>
    private void CrossTheRiverOfLevel1(int x)
    {
        StartLevel(1);
        // The raft waits at the left bank of the river (x 320 to 439); Link steps on it.
        Walk(Link.LinkDirection.Droite, () => Player.GetPosition().X >= 314);
        Frame();
        Walk(Link.LinkDirection.Droite, () => Player.GetPosition().X >= 320);
        FrameUntil(() => GameOver || Player.GetPosition().X >= 407);
        Walk(Link.LinkDirection.Droite, () => GameOver || Player.GetPosition().X >= x);
    }

    [Fact]
    public void RaftCarriesLinkOverWater()
    {
        CrossTheRiverOfLevel1(440);

        Assert.False(GameOver);
        Assert.Equal(new Point(440, 300), Player.GetPosition());
    }

    [Fact]
    public void TeleportSendsLinkToItsPartnerAndNotStraightBack()
    {
        StartLevel(2);
        // The teleports are the tiles at x 280 and x 440 of the middle row.
        Walk(Link.LinkDirection.Droite, () => Player.GetPosition().X >= 280);
        Assert.Equal(new Point(460, 300), Player.GetPosition());

        Player.Move(Link.LinkDirection.Aucun);
        Assert.Equal(new Point(460, 300), Player.GetPosition());
    }

    [Fact]
    public void GoalWinsTheLevel()
    {
        // Over the raft to the goal at x 720 of level 1, stepping onto it with two arrows held: one level is won.
        CrossTheRiverOfLevel1(715);
        Hold(Keys.Right, Keys.Down);
        FrameUntil(() => Game.inMenu != 0);
        Assert.Equal(2, Levels.CurrentLevel);

        StartLevel(2);
        // Through the teleports, up to the goal at x 720; then the last steps in play, with an enemy about.
        Walk(Link.LinkDirection.Droite, () => Player.GetPosition().X >= 715);
        Frame(2);
        Hold(Keys.Right);
        FrameUntil(() => Game.inMenu != 0);
        Assert.Equal(3, Levels.CurrentLevel);
        Assert.Equal(3, Game.inMenu);
    }
}
