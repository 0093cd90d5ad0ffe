using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Phrogger
{
    /// <summary>
    /// An enemy : type 0 walks to and fro, type 1 stands and sends out type 0 enemies.
    /// </summary>
    public class Enemy : Microsoft.Xna.Framework.GameComponent
    {
        private Game1 game;
        private int Type;
        private int Speed;
        private int DirectionIndex;
        private Point Position;
        private Texture2D Texture;
        private double nextSendTime;
        public Enemy(Game1 game, int EnemyType, Point InitialPosition, int InitialDirection, int Speed)
            : base(game)
        {
            this.game = game;
            this.Type = EnemyType;
            this.Speed = Speed;
            this.DirectionIndex = InitialDirection;
            this.Position = InitialPosition;
            this.Texture = game.Content.Load<Texture2D>("enemy" + EnemyType);
        }

        /// <summary>
        /// Allows the game component to update itself.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        public override void Update(GameTime gameTime)
        {
            if (Type == 1)
            {
                // Sends out a new enemy right away, then every three seconds.
                if (gameTime.TotalGameTime.TotalMilliseconds >= nextSendTime)
                {
                    game.NewEnemy(0, Position, DirectionIndex, Speed);
                    nextSendTime = gameTime.TotalGameTime.TotalMilliseconds + 3000;
                }
            }
            else
            {
                // Directions 0 and 1 move left and right, 2 and 3 move up and down.
                Point next = Position;
                if (DirectionIndex < 2)
                    next.X += (DirectionIndex == 0 ? -1 : 1) * Speed;
                else
                    next.Y += (DirectionIndex == 2 ? -1 : 1) * Speed;
                // Barriers and water turn the enemy back (0 <-> 1, 2 <-> 3).
                if (game.GetCurrentMap().PositionCollides(new Rectangle(next.X, next.Y, 32, 32), true))
                    DirectionIndex ^= 1;
                else
                    Position = next;
            }
            base.Update(gameTime);
        }
        public void Draw(SpriteBatch SB)
        {
            SB.Draw(this.Texture, new Rectangle(Position.X, Position.Y, 32, 32), Color.White);
        }
        public Boolean CollidesWith(Rectangle rectLink)
        {
            return new Rectangle(Position.X, Position.Y, 32, 32).Intersects(rectLink);
        }
    }
}
