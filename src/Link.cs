/*
 * Link is a player sprite component: each Update turns held arrow keys into Move calls, and Move
 * animates the walk, steps only when CanMove finds no map collision, then reacts to the tile under
 * Link through Levels. Water loses unless a raft was set through GetOnBoard, in which case the
 * raft carries Link once per frame. Draw is called by the game with its own SpriteBatch.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Phrogger
{
	public class Link : Microsoft.Xna.Framework.GameComponent
	{
		private Texture2D txWalking;
		private Game1 game;
		public int SpriteIndex;
		private int SpriteDirection;
		private int Speed;
		private Point Position;
		public enum LinkDirection
		{
			Haut,
			Bas,
			Droite,
			Gauche,
			Aucun
		}
		private Radeau RadeauCourant; // Radeau actuel si on est dessus
		private int DebutAnimation;
		private int PositionAnimation;
		private bool Carried; // Whether the raft has carried Link yet this frame.

		public Link(Microsoft.Xna.Framework.Game game)
			: base(game)
		{
			// The cast requires the hosting game to be a Game1, since DoWin, DoLose and
			// GetCurrentMap are reached through it.
			this.game = (Game1)game;
			txWalking = game.Content.Load<Texture2D>("link_walk");
		}

		/// <summary>
		/// Also restarts the level clock and puts Link back at the level's start with no raft.
		/// </summary>
		public override void Initialize()
		{
			Levels.LevelStartTime = DateTime.Now;
			SpriteIndex = 0;
			SpriteDirection = 0;
			Speed = 1;
			DebutAnimation = 0;
			// DebutAnimation at 0 keeps Move from advancing frames until a walk starts.
			Position = Levels.InitialPosition();
			RadeauCourant = null;
			base.Initialize();
		}

		public override void Update(GameTime gameTime)
		{
			bool move = false;
			Carried = false;
			// Several keys can each call Move in one frame, so diagonals take two steps;
			// Move(Aucun) runs only when no key is held.
			if (Keyboard.GetState().IsKeyDown(Keys.Left)) move = this.Move(LinkDirection.Gauche);
			if (Keyboard.GetState().IsKeyDown(Keys.Right)) move = this.Move(LinkDirection.Droite);
			if (Keyboard.GetState().IsKeyDown(Keys.Down)) move = this.Move(LinkDirection.Bas);
			if (Keyboard.GetState().IsKeyDown(Keys.Up)) move = this.Move(LinkDirection.Haut);
			if (!move) this.Move(LinkDirection.Aucun);


			// Speed is set after the moves, so Shift takes effect from the next frame.
			if (Keyboard.GetState().IsKeyDown(Keys.RightShift))
			{
				Speed = 2;
			}
			else
			{
				Speed = 1;
			}

			base.Update(gameTime);
		}

		/// <summary>
		/// Source column is 30 times SpriteIndex and row is 32 times SpriteDirection: 0 up, 1 down,
		/// 2 left, 3 right.
		/// </summary>
		public void Draw(SpriteBatch SB)
		{
			// Position-15,Position-16 est le coin d'en haut a gauche pour dessiner le sprite
			SB.Draw(txWalking, new Rectangle(Position.X - 15, Position.Y - 16, 30, 32), new Rectangle(30 * SpriteIndex, 32 * SpriteDirection, 30, 32), Color.White);
		}
		/// <summary>
		/// Bouge le sprit.
		/// </summary>
		/// <returns>True si le sprite a bougé, sinon False</returns>
		public bool Move(LinkDirection Dir)
		{
			bool moved = false;
			if (Dir != LinkDirection.Aucun && SpriteIndex == 0)
			{
				// Times are milliseconds since midnight.
				DebutAnimation = (int)DateTime.Now.TimeOfDay.TotalMilliseconds;
				PositionAnimation = (int)DateTime.Now.TimeOfDay.TotalMilliseconds;
				SpriteIndex = 1;
			}
			// Advances a frame after more than 35 ms, e.g. 1000 then 1036, or when the clock has
			// wrapped past midnight.
			if (DebutAnimation != 0 && (PositionAnimation + 35 < DateTime.Now.TimeOfDay.TotalMilliseconds || PositionAnimation > DateTime.Now.TimeOfDay.TotalMilliseconds))
			{
				SpriteIndex += 1;
				PositionAnimation = (int)DateTime.Now.TimeOfDay.TotalMilliseconds;
			}

			// Walking cycles frames 1 to 10; frame 0 is the standing pose.
			if (SpriteIndex > 10) SpriteIndex = 0;

			switch (Dir)
			{
				case LinkDirection.Haut:
					SpriteDirection = 0;
					Position.Y -= CanMove(Speed, Dir);
					moved = true;
					break;
				case LinkDirection.Bas:
					SpriteDirection = 1;
					Position.Y += CanMove(Speed, Dir);
					moved = true;
					break;
				case LinkDirection.Gauche:
					SpriteDirection = 2;
					Position.X -= CanMove(Speed, Dir);
					moved = true;
					break;
				case LinkDirection.Droite:
					SpriteDirection = 3;
					Position.X += CanMove(Speed, Dir);
					moved = true;
					break;
				case LinkDirection.Aucun:
					SpriteIndex = 0;
					break;
			}

			// The state is read once, so the water and goal checks use the tile before any
			// teleport.
			byte state = Levels.GetStateFromPosition(Position);
			if (state == 3)
			{
				Position = Levels.DoTeleport(Position);
			}
			else
			{
				// Any tile other than 3 clears LastTeleport to (-1,-1).
				Levels.LastTeleport.X = -1;
				Levels.LastTeleport.Y = -1;
			}
			if (state == (byte)TileState.Water)
			{
				if (RadeauCourant == null)
				{
					game.DoLose();
				}
				else
				{
					// The raft carries Link by its own speed along its direction, as long as it is
					// not waiting, once a frame.
					if (!RadeauCourant.isWaiting() && !Carried)
					{
						Carried = true;
						// Raft direction 0 is left, 1 right, 2 up, 3 down; this shift skips
						// CanMove.
						switch (RadeauCourant.GetDirection())
						{
							case 0:
								Position.X -= RadeauCourant.GetSpeed();
								break;
							case 1:
								Position.X += RadeauCourant.GetSpeed();
								break;
							case 2:
								Position.Y -= RadeauCourant.GetSpeed();
								break;
							case 3:
								Position.Y += RadeauCourant.GetSpeed();
								break;
						}
					}
				}
			}
			else if (state == 5 && game.inMenu == 0) // Only the first move onto the goal in a frame wins.
			{
				game.DoWin();
			}

			return moved;
		}

		/// <summary>
		/// No partial steps: with sp 2 and a wall one pixel away, the result is 0.
		/// </summary>
		public int CanMove(int sp, LinkDirection Dir)
		{
			if (game.GetCurrentMap().PositionCollides(GetRect(true, Dir, sp), false)) return 0;
			return sp;

		}

		public Point GetPosition()
		{
			return Position;
		}

		/// <summary>
		/// The hitbox is 10 by 12 around Position, shifted sp pixels toward Dir when moving; Aucun
		/// gets no shift.
		/// </summary>
		public Rectangle GetRect(bool isMoving, LinkDirection Dir, int sp)
		{
			if (!isMoving) return new Rectangle(Position.X - 5, Position.Y - 6, 10, 12);
			switch (Dir)
			{
				case LinkDirection.Haut:
					return new Rectangle(Position.X - 5, Position.Y - 6 - sp, 10, 12);
				case LinkDirection.Bas:
					return new Rectangle(Position.X - 5, Position.Y - 6 + sp, 10, 12);
				case LinkDirection.Gauche:
					return new Rectangle(Position.X - 5 - sp, Position.Y - 6, 10, 12);
				case LinkDirection.Droite:
					return new Rectangle(Position.X - 5 + sp, Position.Y - 6, 10, 12);
			}
			return new Rectangle(Position.X - 5, Position.Y - 6, 10, 12);
		}
		/// <summary>
		/// Passing null clears the raft.
		/// </summary>
		public void GetOnBoard(Radeau rad)
		{
			this.RadeauCourant = rad;
		}
	} // Link
}
