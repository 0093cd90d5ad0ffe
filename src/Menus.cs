using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Phrogger
{
    /// <summary>
    /// The start screen (inMenu = 1) and the win screen (inMenu = 3).
    /// </summary>
    public class Menus
    {
        private Game1 game;
        private Texture2D txStart;
        private Texture2D txWin;

        // Enter only counts once it has been released, so a press from the screen before is ignored.
        private bool EnterWasDown = true;

        public Menus(Game1 game)
        {
            this.game = game;
            txStart = game.Content.Load<Texture2D>("start_screen");
            txWin = game.Content.Load<Texture2D>("win_screen");
        }

        public void Update(GameTime gameTime)
        {
            // Show the time of the level we just finished.
            if (game.inMenu == 3)
                game.SetTitle("Level time : " + (Levels.LevelEndTime - Levels.LevelStartTime).ToString(@"mm\:ss\.ff"));

            bool EnterDown = Keyboard.GetState().IsKeyDown(Keys.Enter);
            if (EnterDown && !EnterWasDown)
            {
                if (Levels.CurrentLevel > Levels.LevelCount())
                {
                    // That was the last level, back to the start screen.
                    Levels.CurrentLevel = 1;
                    game.inMenu = 1;
                }
                else
                {
                    game.StartLevel();
                    game.inMenu = 0;
                }
            }
            EnterWasDown = EnterDown;
        }

        public void Draw(SpriteBatch SB)
        {
            SB.Draw(game.inMenu == 3 ? txWin : txStart, new Rectangle(0, 0, 800, 600), Color.White);
        }
    }
}
