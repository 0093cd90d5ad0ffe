using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Phrogger
{
    public class Game1 : Microsoft.Xna.Framework.Game
    {
        private GraphicsDeviceManager graphics;
        private SpriteBatch spriteBatch;

        // The map.
        private Map CurrentMap;

        // The player's character.
        private Link Player;

        // The ennemies.
        private List<Enemy> Ennemis;
        // The new ennemis of the update (they appear between the update and the draw).
        private List<Enemy> NewEnnemis;

        // All rafts.
        private List<Radeau> Radeaux;

        // If we lost.
        private bool GameOver = false;
        // Game Over time.
        private int GameOverTime;

        // Where we are currently.
        // 0 = Ingame.
        // 1 = Start screen.
        // 2 = Game over screen.
        // 3 = Win screen.
        public int inMenu = 0;

        // Game Over texture.
        private Texture2D txGameOver;

        // The menus.
        private Menus Menu;

        public Game1()
        {
            graphics = new GraphicsDeviceManager(this);
            graphics.PreferredBackBufferWidth = 800;
            graphics.PreferredBackBufferHeight = 600;
            Content.RootDirectory = "Content";

            // The game always begins at level 1 on the start screen (inMenu = 1), so gameplay only
            // starts after the menu sets inMenu to 0.
            Levels.CurrentLevel = 1;

            Levels.LastTeleport = new Point(-1, -1);

            inMenu = 1;
        }

        protected override void Initialize()
        {
            base.Initialize();
        }

        protected override void LoadContent()
        {
            spriteBatch = new SpriteBatch(GraphicsDevice);

            CurrentMap = new Map(this);

            Player = new Link(this);
            Player.Initialize();

            Ennemis = new List<Enemy>();
            NewEnnemis = new List<Enemy>();

            // Create all the enemies.
            // Each enemy takes five values :
            // First : Enemy type.
            // Then : Initial position.
            // Then : Initial direction.
            // Then : Speed.

            short[] enemies = Levels.getCurrentLevelEnemies();
            // Each enemy uses five consecutive shorts, so the i-th enemy starts at i * 5. Integer
            // division drops any trailing incomplete group, so 12 values give 2 enemies and the
            // last 2 values are ignored.
            int numEnemies = enemies.Length / 5;
            for (int i = 0; i < numEnemies; i++) Ennemis.Add(new Enemy(this, enemies[i * 5], new Point(enemies[i * 5 + 1], enemies[i * 5 + 2]), enemies[i * 5 + 3], enemies[i * 5 + 4]));

            // Create all the rafts (same deal as above).
            Radeaux = new List<Radeau>();

            short[] rafts = Levels.getCurrentLevelRadeaux();
            // Each raft uses four consecutive shorts: X, Y, then two constructor values. As with
            // enemies, a trailing incomplete group is ignored, so 10 values give 2 rafts.
            int numRafts = rafts.Length / 4;
            for (int i = 0; i < numRafts; i++)
                Radeaux.Add(new Radeau(this, new Point(rafts[i * 4], rafts[i * 4 + 1]), rafts[i * 4 + 2], rafts[i * 4 + 3]));

            // Load the game over texture.
            txGameOver = Content.Load<Texture2D>("game_over");

            Menu = new Menus(this);
        }

        /// <summary>
        /// UnloadContent will be called once per game and is the place to unload
        /// all content.
        /// </summary>
        protected override void UnloadContent()
        {
        }

        /// <summary>
        /// Allows the game to run logic such as updating the world,
        /// checking for collisions, gathering input, and playing audio.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Update(GameTime gameTime)
        {
            // Exit on escape.
            if (Microsoft.Xna.Framework.Input.Keyboard.GetState().IsKeyDown(Microsoft.Xna.Framework.Input.Keys.Escape))
                this.Exit();

            // We're ingame
            if (inMenu == 0)
            {
                if (!GameOver)
                {
                    // Update the player.
                    Player.Update(gameTime);

                    // Update the enemies, and do the collision detection.
                    foreach (Enemy e in Ennemis)
                    {
                        e.Update(gameTime);
                        // Collision is tested right after each enemy moves, against the player's
                        // position after the player's own update this frame.
                        if (e.CollidesWith(Player.GetRect(false, Link.LinkDirection.Aucun, 0)))
                            DoLose();
                    }

                    // Enemies created during this frame wait in NewEnnemis and are only merged
                    // here. Adding them straight to Ennemis inside the loop above would modify the
                    // list while foreach iterates it, which throws InvalidOperationException.
                    foreach (Enemy e in NewEnnemis)
                        Ennemis.Add(e);
                    NewEnnemis.Clear();

                    // Update the rafts.
                    bool IsOnRaft = false;
                    foreach (Radeau r in Radeaux)
                    {
                        r.Update(gameTime);
                        if (r.CollidesWith(Player.GetRect(false, Link.LinkDirection.Aucun, 0)))
                        {
                            // If the player overlaps several rafts, GetOnBoard runs once per raft.
                            // The last overlapping raft in list order is the one that stays
                            // assigned.
                            Player.GetOnBoard(r); // The player is on this raft, he now moves with it.
                            IsOnRaft = true;
                        }
                    }

                    // We don't touch any raft.
                    if (!IsOnRaft)
                        Player.GetOnBoard(null);
                }
                else
                {
                    // We're game over, in 1.5 seconds, we can restart the game with any button.
                    if ((GameOverTime + 1500) < DateTime.Now.TimeOfDay.TotalMilliseconds || GameOverTime > DateTime.Now.TimeOfDay.TotalMilliseconds)
                    {
                        // Restart is accepted only once 1500 ms have passed since GameOverTime, or
                        // once the time of day has wrapped at midnight.
                        // With GameOverTime = 60000, the first frame that can restart is after
                        // 61500. Any pressed key counts.
                        if (Keyboard.GetState().GetPressedKeys().GetLength(0) > 0)
                        {
                            GameOver = false;
                            // Only the player is reset. Enemies and rafts keep their current
                            // positions.
                            Player.Initialize();
                        }
                    }
                }
            }
            else
            {
                // Update the menu.
                Menu.Update(gameTime);
            }

            base.Update(gameTime);
        }

        /// <summary>
        /// This is called when the game should draw itself.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Draw(GameTime gameTime)
        {
            // We're in a menu.
            if (inMenu != 0)
            {
                // Draw a white background.
                graphics.GraphicsDevice.Clear(Color.White);

                // Draw the menu.
                spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend);

                Menu.Draw(spriteBatch);

                spriteBatch.End();

                // We left.
                base.Draw(gameTime);
            }
            else
            {
                if (GameOver)
                {
                    // Draw an orange background.
                    graphics.GraphicsDevice.Clear(new Color(224, 80, 0));

                    // Draw the death message.
                    spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend);
                    spriteBatch.Draw(txGameOver, new Vector2(272, 344), Color.White);
                    spriteBatch.End();

                    // We left.
                    base.Draw(gameTime);
                }
                else
                {
                    // Draw a ligh blue background.
                    graphics.GraphicsDevice.Clear(Color.CornflowerBlue);

                    // Items are drawn in this order: map, rafts, enemies, player. Later draws land
                    // on top, so the player is drawn above rafts and traffic.
                    spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend);

                    // Draw the map.
                    CurrentMap.Draw(spriteBatch);

                    // Draw the rafts.
                    foreach (Radeau r in Radeaux)
                        r.Draw(spriteBatch);

                    // Draw the enemies.
                    foreach (Enemy e in Ennemis)
                        e.Draw(spriteBatch);

                    // Draw the player.
                    Player.Draw(spriteBatch);

                    spriteBatch.End();

                    // We left.
                    base.Draw(gameTime);
                }
            }
        }

        /// <summary>
        /// Sets the title, can be useful to display global statistics, or stuff like that.
        /// </summary>
        public void SetTitle(String Title)
        {
            this.Window.Title = Title;
        }

        /// <summary>
        /// Returns the current map.
        /// </summary>
        public Map GetCurrentMap()
        {
            return CurrentMap;
        }

        /// <summary>
        /// Somebody died, the game is now over.
        /// </summary>
        public void DoLose()
        {
            // This busy-waits for one second on the game thread, so no Update or Draw runs during
            // that time and the screen stays frozen on the collision frame.
            int Now = (int)DateTime.Now.TimeOfDay.TotalMilliseconds;
            while ((Now + 1000) > DateTime.Now.TimeOfDay.TotalMilliseconds && Now <= DateTime.Now.TimeOfDay.TotalMilliseconds) ; // Wait for a second.

            // We're lost, game over.
            GameOverTime = (int)DateTime.Now.TimeOfDay.TotalMilliseconds;
            GameOver = true;
        }

        /// <summary>
        /// Somebody reached the end of the level, go on to the next one.
        /// </summary>
        public void DoWin()
        {
            // The end time is recorded before the one-second freeze, so the freeze is not included
            // in it.
            Levels.LevelEndTime = DateTime.Now;

            int Now = (int)DateTime.Now.TimeOfDay.TotalMilliseconds;
            while ((Now + 1000) > DateTime.Now.TimeOfDay.TotalMilliseconds && Now <= DateTime.Now.TimeOfDay.TotalMilliseconds) ; // Wait for a second.

            // We won.
            Levels.CurrentLevel++;
            inMenu = 3;
        }

        /// <summary>
        /// Add a new enemy, the Enemy will be actually created next frame.
        /// </summary>
        public Enemy NewEnemy(int EnemyType, Point InitialPosition, int InitialDirection, int Speed)
        {
            Enemy R = new Enemy(this, EnemyType, InitialPosition, InitialDirection, Speed);
            // The enemy is returned at once so the caller can keep a reference, but Update and
            // Draw only see it after the merge step in the next Update.
            NewEnnemis.Add(R);
            return R;
        }

        /// <summary>
        /// Start the current level.
        /// </summary>
        public void StartLevel()
        {
            Player.Initialize();
            spriteBatch.Dispose();
            // LoadContent rebuilds the map, player, enemy and raft lists from Levels.CurrentLevel,
            // replacing the objects of the previous level.
            LoadContent();
        }
    }
}
