/*
 * Shows the help screen. The screen is a full-screen black rectangle, the menu animation and the
 * helper texture, with the black rectangle drawn again on top and tinted by a ColorExtension.
 * Update advances the animation, the colour and the layout. Any pad pressing A raises a return to
 * the previous state.
 */
#region Using Statements
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;

using QuareMex.Controls;
using QuareMex.Support;
using QuareMex.Component;
using QuareMex.Common;
using QuareMex.StateManager;
using QuareMex.Sounds;
using QuareMex.Input.GamePad;
using QuareMex.Input;

using Atom.Models;

using Atom.Common;
using QuareMex.PlayerManager;
#endregion

namespace Atom.Components.ComponentMenu
{
    public class MenuHowTo : GameComponentBaseNew
    {
        private AnimationMenu animationMenu;

        private Texture2dCompositeNew layout;
        
        private Texture2dBaseNew background;
               
        private ColorExtension color;
        #region Constructor And Dispose

        public MenuHowTo(Game game)
            : base(game)
        {
            // A 1x1 black texture stretched over the whole screen.
            background = new Texture2dBaseNew(null,
                        Utility.CreateRectangle(Color.Black, 1, 1),
                        new Rectangle(0, 0, Utility.GetWidthScreen(), Utility.GetHeightScreen()), true);

            layout = new Texture2dCompositeNew(true);

            // Its current colour tints the second black overlay in Draw.
            color = new ColorExtension(Color.White, 2000, TypeIncrement.Incremented, TypeDissolvenza.Out, TypeLoop.Single);

            animationMenu = new AnimationMenu();

            layout.ListTexture2d.Add(new Texture2dBaseNew("tex\\menu\\helper"));
        }
        #endregion

        #region Private Method

        private void buttonForBack_Click(object sender, ButtonEventArgs e)
        {
            RaiseStateGameAction(StateGameTypeAction.PreviousGameState);
        }

        #endregion

        #region Overridable Method

        public override void Update(Microsoft.Xna.Framework.GameTime gameTime)
        {
            animationMenu.Update(gameTime);

            color.Update(gameTime);

            layout.Update(gameTime);

            // This checks the Pressed state and not a press edge, so it is true on every frame
            // that A is held.
            if (GamePadHelper.GamePadManager.AnyOneButton(ListButtons.A, ButtonState.Pressed))
            {
                RaiseStateGameAction(StateGameTypeAction.PreviousGameState);
            }
        }

        public override void Draw(Microsoft.Xna.Framework.GameTime gameTime)
        {
            GameManager2D.Instance.BeginSpriteBatchScreen();

            background.Draw(gameTime);

            GameManager2D.Instance.EndSpriteBatch();

            // The animation draws between the two batches this method opens, outside both of them.
            animationMenu.Draw(gameTime);

            GameManager2D.Instance.BeginSpriteBatchScreen();
            
            layout.Draw(gameTime);
            
            // The black overlay is drawn last, over the layout, tinted by the current colour.
            background.Draw(gameTime, color.getColor());
            
            GameManager2D.Instance.EndSpriteBatch();
        }

        protected override void Dispose(bool disposing)
        {
            // The animation is created in the constructor, so it is disposed here with the
            // component.
            animationMenu.Dispose();

            base.Dispose(disposing);
        }
        #endregion
    }
}
