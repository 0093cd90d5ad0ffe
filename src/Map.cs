/*
 * Loads the background texture for the current level, draws it stretched over an 800 by 600 area,
 * and tests rectangles against the level's tiles. A rectangle collides if it touches or crosses
 * the screen edge. Otherwise it is checked at eight points on its border through
 * Levels.GetStateFromPosition, and hits barriers always and water only when asked.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;

namespace Phrogger
{
    public class Map
    {
        Texture2D Texture;
        Game1 game;

        public Map(Game aGame)
        {
            game = (Game1)aGame;
            // The asset name is "level" plus the level number, so level 3 loads "level3"; the
            // level is read only here.
            Texture = game.Content.Load<Texture2D>("level" + Levels.CurrentLevel);
        }

        public void Draw(SpriteBatch SB)
        {
            SB.Draw(Texture, new Rectangle(0,0,800,600),Color.White);
        }

        public bool PositionCollides(Rectangle rect, bool mindWater)
        {
            // The bounds are inclusive, so a Left of exactly 0 already counts as a collision.
            if (rect.Right >= 800 || rect.Left <= 0 || rect.Top <= 0 || rect.Bottom >= 600) 
                return true;

            // The samples are the four corners and four edge midpoints; the centre is not sampled.
            byte[] values = new byte[8];
            values[0] = Levels.GetStateFromPosition(new Point(rect.Left, rect.Top));
            values[1] = Levels.GetStateFromPosition(new Point(rect.Left + rect.Width / 2, rect.Top));
            values[2] = Levels.GetStateFromPosition(new Point(rect.Right, rect.Top));
            values[3] = Levels.GetStateFromPosition(new Point(rect.Left, rect.Top + rect.Height / 2));
            values[4] = Levels.GetStateFromPosition(new Point(rect.Right, rect.Top + rect.Height / 2));
            values[5] = Levels.GetStateFromPosition(new Point(rect.Left, rect.Bottom));
            values[6] = Levels.GetStateFromPosition(new Point(rect.Left + rect.Width / 2, rect.Bottom));
            values[7] = Levels.GetStateFromPosition(new Point(rect.Right, rect.Bottom));

            // With mindWater false, water tiles are ignored and only barriers block.
            if (!mindWater)
            {
                foreach (byte i in values)
                {
                    if (i == (byte)TileState.Barrier)
                        return true;
                }
            }
            else
            {
                foreach (byte i in values)
                {
                    if (i == (byte)TileState.Barrier|| i == (byte)TileState.Water)
                        return true;
                }
            }

            return false;
        }
    }
}
