using System;
using Microsoft.Xna.Framework;

namespace Phrogger
{
    /// <summary>
    /// The states of a tile that the map tests against.
    /// </summary>
    public enum TileState
    {
        Barrier = 1,
        Water = 2
    }

    /// <summary>
    /// The levels : their maps, where Link starts, their enemies and rafts.
    /// </summary>
    public static class Levels
    {
        // The level being played, from 1.
        public static int CurrentLevel;

        // The teleport tile Link arrived on, -1,-1 once he steps off it.
        public static Point LastTeleport;

        // When the current level was started and finished.
        public static DateTime LevelStartTime;
        public static DateTime LevelEndTime;

        // Each map is 20 by 15 tiles of 40 pixels.
        // 0 = Ground, 1 = Barrier, 2 = Water, 3 = Teleport, 5 = Goal.
        private static string[][] Maps =
        {
            new string[]
            {
                "11111111111111111111",
                "10010000222000000001",
                "10010000222000000001",
                "10010000222000000001",
                "10010000222000000001",
                "10010000222000000001",
                "10010000222000000001",
                "10000000222000000051",
                "10010000222000000001",
                "10012222222000000001",
                "10012222222000000001",
                "10012222222000000001",
                "10012222222000000001",
                "10012222222000000001",
                "11111111111111111111"
            },
            new string[]
            {
                "11111111111111111111",
                "10000000010000000001",
                "10000000010000000001",
                "10000000010000000001",
                "10000000010000000001",
                "10000000010000000001",
                "10000000010000000001",
                "10000003010300000051",
                "10000000010000000001",
                "10000000010000000001",
                "10000000010000000001",
                "10000000010000000001",
                "10000000010000000001",
                "10000000010000000001",
                "11111111111111111111"
            }
        };

        // Where Link starts on each level.
        private static Point[] InitialPositions = { new Point(60, 300), new Point(60, 300) };

        // The enemies of each level : type, x, y, direction, speed.
        private static short[][] Enemies =
        {
            new short[] { 0, 204, 44, 2, 2 },
            new short[] { 1, 604, 44, 3, 2 }
        };

        // The rafts of each level : x, y, direction, speed.
        private static short[][] Radeaux =
        {
            new short[] { 320, 283, 0, 1 },
            new short[] { }
        };

        /// <summary>
        /// How many levels there are.
        /// </summary>
        public static int LevelCount()
        {
            return Maps.Length;
        }

        public static short[] getCurrentLevelEnemies()
        {
            return Enemies[CurrentLevel - 1];
        }

        public static short[] getCurrentLevelRadeaux()
        {
            return Radeaux[CurrentLevel - 1];
        }

        public static Point InitialPosition()
        {
            return InitialPositions[CurrentLevel - 1];
        }

        /// <summary>
        /// The state of the tile under a pixel, off the map is a barrier. So is every tile once the
        /// last level is won, for the rest of that update.
        /// </summary>
        public static byte GetStateFromPosition(Point Position)
        {
            if (Position.X < 0 || Position.Y < 0 || Position.X >= 800 || Position.Y >= 600 || CurrentLevel > LevelCount())
                return (byte)TileState.Barrier;
            return (byte)(Maps[CurrentLevel - 1][Position.Y / 40][Position.X / 40] - '0');
        }

        /// <summary>
        /// Sends Link from a teleport to the centre of the level's other one,
        /// unless he just arrived on this one.
        /// </summary>
        public static Point DoTeleport(Point Position)
        {
            Point Tile = new Point(Position.X / 40, Position.Y / 40);
            if (Tile == LastTeleport)
                return Position;

            string[] Map = Maps[CurrentLevel - 1];
            for (int y = 0; y < Map.Length; y++)
                for (int x = 0; x < Map[y].Length; x++)
                    if (Map[y][x] == '3' && new Point(x, y) != Tile)
                    {
                        LastTeleport = new Point(x, y);
                        return new Point(x * 40 + 20, y * 40 + 20);
                    }
            return Position;
        }
    }
}
