using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace Phrogger
{
    /// <summary>
    /// This is a game component that implements IUpdateable.
    /// </summary>
    public class Radeau : Microsoft.Xna.Framework.GameComponent
    {
        private Game1 game;
        private int Speed;
        private int DirectionIndex;
        private Point Position;
        private Texture2D Texture;
        private bool waiting;
        private int startWaitTime;
        public Radeau(Game1 game,Point InitialPosition,int InitialDirection,int Speed)
            : base(game)
        {
            this.game = game;
            this.Speed = Speed;
            this.DirectionIndex = InitialDirection;
            this.Position = InitialPosition;
            this.Texture = game.Content.Load<Texture2D>("radeau");
            this.waiting = false;
        }

        /// <summary>
        /// Allows the game component to perform any initialization it needs to before starting
        /// to run.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();
        }
        /// <summary>
        /// Allows the game component to update itself.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        public override void Update(GameTime gameTime)
        {
            if (waiting)
            {
                Int32 currentTime = (int) DateTime.Now.TimeOfDay.TotalMilliseconds;
                // The pause is measured in wall-clock milliseconds, not game time, and lasts just
                // over 1000 ms, or ends when the time of day wraps at midnight.
                if (startWaitTime+1000 < currentTime || currentTime < startWaitTime)
                    waiting = false;
                else
                    return;
            }
            // Directions 0 and 1 move left and right, 2 and 3 move up and down.
            if (DirectionIndex < 2)
            {
                Position.X += (DirectionIndex==0?-1:1) * Speed;
                // Any tile other than water under either horizontal edge (x and x+32, the drawn
                // width) reverses the raft. The position is not rolled back, so the next move
                // starts from the blocked spot.
                if(Levels.GetStateFromPosition(new Point(Position.X,Position.Y)) != (byte)TileState.Water || //Left obstacle
                    Levels.GetStateFromPosition(new Point(Position.X+32, Position.Y)) != (byte)TileState.Water)
                { 
                    // Right obstacle
                    DirectionIndex = DirectionIndex == 0 ? 1 : 0;
                    waiting = true;
                    startWaitTime = (int)DateTime.Now.TimeOfDay.TotalMilliseconds;
                }
            }
            else
            {
                Position.Y += (DirectionIndex == 2 ? -1 : 1) * Speed;
                // The bottom probe uses y+35, the drawn height.
                if (Levels.GetStateFromPosition(new Point(Position.X, Position.Y)) != (byte)TileState.Water || //Top obstacle
                    Levels.GetStateFromPosition(new Point(Position.X, Position.Y + 35)) != (byte)TileState.Water)
                {
                    // Bottom obstacle
                    DirectionIndex = DirectionIndex == 2 ? 3 : 2;
                    waiting = true;
                    startWaitTime = (int)DateTime.Now.TimeOfDay.TotalMilliseconds;
                }
            }
            base.Update(gameTime);
        }
        public void Draw(SpriteBatch SB)
        {
            SB.Draw(this.Texture, new Rectangle(Position.X, Position.Y, 32, 35), Color.White);
        }
        public Boolean CollidesWith(Rectangle rectLink)
        {
            // The hit box is one pixel wider on every side than the 32x35 sprite, so bare contact
            // counts as a collision.
            Rectangle rectangle = new Rectangle(Position.X-1, Position.Y-1, 34, 37);
            return rectangle.Intersects(rectLink);
        }
        public Point GetPosition()
        {
            return Position;
        }
        public int GetSpeed()
        {
            return Speed;
        }
        public int GetDirection()
        {
            return DirectionIndex;
        }
        public bool isWaiting()
        {
            return waiting;
        }
    }
}
