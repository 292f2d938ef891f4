/*
 * Shows a black screen while it makes the controller stored in Tag the live player, then asks the
 * state manager to push the next state. The constructor clears the player info, and Update reads
 * the live-player count to choose between registering and moving on.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.GamerServices;
using QuareMex.Support;
using QuareMex.Common;
using QuareMex.PlayerManager;
using QuareMex.StateManager;
using QuareMex.Controls;
using QuareMex.Component;

namespace Atom.Components.ComponentMenu
{
    public class MenuSelectPlayer : GameComponentBaseNew
    {
        private Texture2dBaseNew backGround;

        public MenuSelectPlayer(Game game)
            : base(game)
        {
            // This runs before any Update, so the live-player check in Update sees the state this
            // reset leaves, not one from an earlier session.
            PlayerManager.Instance.ResetInfoPlayers();

            // A 1x1 black texture is stretched over the whole screen rectangle as the backdrop.
            backGround = new Texture2dBaseNew(null, Utility.CreateRectangle(Color.Black, 1, 1),
                new Rectangle(0, 0, Utility.GetWidthScreen(), Utility.GetHeightScreen()), true);
        }

        /// <summary>
        /// This takes two passes. While no player is live, Tag, cast to PlayerIndex, is registered
        /// with 1; on a later frame the count is nonzero, so the Push action is raised. Tag must
        /// hold a value castable to PlayerIndex.
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            // in questo player si decide quale utente principale giochera'
            // il gioco attuale prevede il possibile inserimento di piu' utenti per la partita

            if (PlayerManager.Instance.PlayerActiveLive() == 0)
                PlayerManager.Instance.SetInfoPlayerLive((PlayerIndex)Tag, 1);
            else
                RaiseStateGameAction(StateGameTypeAction.Push, 0, null);

            base.Update(gameTime);
        }

        public override void Draw(GameTime gameTime)
        {
            GameManager2D.Instance.BeginSpriteBatchScreen();

            backGround.Draw(gameTime);

            GameManager2D.Instance.EndSpriteBatch();
        }

    }
}
