using System;
using System.Collections.Generic;
using System.Reflection;
using Microsoft.Xna.Framework.Input;
using Phrogger;
using Xunit;

// The game's state is static (Levels, the keyboard), so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs a real Game1 with its content, one frame at a time, under a display (Xvfb on a machine without one).
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly Game1 Game = new Game1();

    // MonoGame's own list of the keys held down, which Keyboard.GetState reads.
    private static List<Keys> HeldKeys => (List<Keys>)typeof(Keyboard).GetField("_keys", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);

    protected GameTest()
    {
        Game.IsFixedTimeStep = false;
        Frame();
    }

    public void Dispose()
    {
        HeldKeys.Clear();
        Game.Dispose();
    }

    protected void Frame(int count = 1)
    {
        for (int i = 0; i < count; i++)
            Game.RunOneFrame();
    }

    /// <summary>Holds exactly these keys down.</summary>
    protected void Hold(params Keys[] keys)
    {
        HeldKeys.Clear();
        HeldKeys.AddRange(keys);
    }

    /// <summary>Starts a level as the menus do.</summary>
    protected void StartLevel(int level)
    {
        Levels.CurrentLevel = level;
        Game.StartLevel();
        Game.inMenu = 0;
    }

    /// <summary>Moves Link step by step, without running frames, until the condition holds (at most 1000 steps).</summary>
    protected void Walk(Link.LinkDirection direction, Func<bool> until)
    {
        for (int i = 0; i < 1000 && !until(); i++)
            Player.Move(direction);
    }

    /// <summary>Runs frames until the condition holds (at most 2000 frames).</summary>
    protected void FrameUntil(Func<bool> until)
    {
        for (int i = 0; i < 2000 && !until(); i++)
            Game.RunOneFrame();
    }

    protected static T Field<T>(object owner, string name)
    {
        return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
    }

    protected Link Player => Field<Link>(Game, "Player");
    protected bool GameOver => Field<bool>(Game, "GameOver");
}
