/*
 * Shows a logo over a black screen while a timed colour tint plays, then pops itself off the state
 * stack. Update advances the tint, and Draw uses the current tint colour for the logo.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using QuareMex.Support;
using QuareMex.StateManager;
using QuareMex.Controls;
using QuareMex.Common;

namespace Atom.Components.ComponentMenu
{
    public class MenuSplashScreen : GameComponentBaseNew
    {
        private Texture2dBaseNew background;
        private Texture2dBaseNew logo;
        /// <summary>
        /// Its current colour tints the logo, and its completion ends the splash screen.
        /// </summary>
        private ColorExtension logoColor;

        public MenuSplashScreen(Game game)
            : base(game)
        {
            background = new Texture2dBaseNew(null, Utility.CreateRectangle(Color.Black, 1, 1),
                new Rectangle(0, 0, Utility.GetWidthScreen(), Utility.GetHeightScreen()), true);

            logo = new Texture2dBaseNew(@"tex\menu\Talnenor", null, new Rectangle(0, 0, Utility.GetWidthScreen(), Utility.GetHeightScreen()), true);
            logoColor = new ColorExtension(Color.White, 3000, TypeIncrement.InOut);

        }

        public override void Update(GameTime gameTime)
        {
            logoColor.Update(gameTime);
            // This is checked on every Update, so Pop is raised on each frame from the first one
            // where the tint reports it has completed.
            if (logoColor.IsCompleted)
                RaiseStateGameAction(StateGameTypeAction.Pop);
        }

        public override void Draw(GameTime gameTime)
        {
            GameManager2D.Instance.BeginSpriteBatchScreen();

            // The background is drawn first so that the logo, drawn after it, appears on top.
            background.Draw(gameTime);

            logo.Draw(gameTime, logoColor.getColor());

            GameManager2D.Instance.EndSpriteBatch();
        }


    }
}
