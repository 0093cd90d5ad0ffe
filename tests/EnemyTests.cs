using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Phrogger;
using Xunit;

public class EnemyTests : GameTest
{
    private List<Enemy> Enemies => Field<List<Enemy>>(Game, "Ennemis");

    private static Point PositionOf(Enemy enemy) => Field<Point>(enemy, "Position");

    [Fact]
    public void EnemyTouchingLinkLoses()
    {
        StartLevel(1);
        // The enemy walks up and down the column at x 200 to 239.
        Walk(Link.LinkDirection.Droite, () => Player.GetPosition().X >= 220);
        FrameUntil(() => GameOver);
        Assert.True(GameOver);
    }

    [Fact]
    public void EnemyTurnsBackAtBarrierAndAtWater()
    {
        StartLevel(1);
        // It starts at y 44 going up to the barrier row (y 0 to 39), then down to the water from y 360.
        int top = 44, bottom = 44;
        for (int i = 0; i < 200; i++)
        {
            Frame();
            top = MathHelper.Min(top, PositionOf(Enemies[0]).Y);
            bottom = MathHelper.Max(bottom, PositionOf(Enemies[0]).Y);
        }
        Assert.Equal(40, top);
        Assert.Equal(326, bottom);
        Assert.True(PositionOf(Enemies[0]).Y < 326);
    }

    [Fact]
    public void SentOutEnemyMovesAndIsDrawnFromTheNextUpdate()
    {
        StartLevel(2);
        Assert.Single(Enemies);
        Frame();
        Assert.Equal(2, Enemies.Count);
        Point sent = PositionOf(Enemies[1]);
        Assert.Equal(PositionOf(Enemies[0]), sent);

        Frame();
        Assert.Equal(new Point(sent.X, sent.Y + 2), PositionOf(Enemies[1]));
        // The next one waits a few seconds.
        Assert.Equal(2, Enemies.Count);
    }
}
