/*
 * Counts down a trial play period. When it runs out while the game is still in trial mode, it
 * covers the screen with an overlay that has Buy and Exit buttons. Update runs the countdown and
 * the overlay's input, and Draw shows the overlay only after the countdown has expired. Pressing
 * Buy sets a flag that makes Update re-query the trial state each frame until it reports a
 * purchase, and then the overlay stops drawing.
 */
using System;
using QuareMex.Support;
using Microsoft.Xna.Framework;
using QuareMex.Common;
using Microsoft.Xna.Framework.GamerServices;
using QuareMex.Controls;

namespace Atom.Components
{
    public class TimeTrial : GameComponentBaseNew
    {
        /// <summary>
        /// Countdown built with the parts 2, 30, 0. It is disposed and set to null on the first
        /// frame after it expires, so later code must not touch it.
        /// </summary>
        Timer timeTrial;

        /// <summary>
        /// Set when the countdown reaches zero and never cleared. Together with IsTrial it gates
        /// overlay input and drawing.
        /// </summary>
        bool activeTrial;

        /// <summary>
        /// Set by the Buy handler after a Guide call returns. It is cleared only once IsTrial reads
        /// false.
        /// </summary>
        bool canRefreshIsTrial;

        Texture2dCompositeNew layer;

        public TimeTrial(Game game)
            :base(game)
        {
            timeTrial = new Timer(2, 30, 0);

            layer = new Texture2dCompositeNew(true);

            // A 1x1 black texture stretched to full screen size forms the overlay background.
            layer.ListTexture2d.Add(new Texture2dBaseNew(null, Utility.CreateRectangle(Color.Black, 1, 1), new Rectangle(0, 0, Utility.GetWidthScreen(), Utility.GetHeightScreen()), true));

            layer.ListFont.Add(new QuareMex.Component.FontInScreen(QuareMex.Component.TypeFontInX.TypeFont1, "tex\\menu\\menu_L", Color.Gray, Color.Gold, Utility.ToScreenCoordinates(new Vector2(0, 20)), "Trial expired", QuareMex.Component.TypeAlignmentText.Center));

            layer.ListButton.Add(new ButtonForPad(null, null,
                 new QuareMex.Component.FontInScreen(QuareMex.Component.TypeFontInX.TypeFont1, "tex\\menu\\menu_L", Color.Black, Color.Gray,
                     Utility.ToScreenCoordinates(new Vector2()), "Buy", QuareMex.Component.TypeAlignmentText.Center),

                 new QuareMex.Component.FontInScreen(QuareMex.Component.TypeFontInX.TypeFont1, "tex\\menu\\menu_L", Color.Black, Color.Orange,
                     Utility.ToScreenCoordinates(new Vector2()), "Buy", QuareMex.Component.TypeAlignmentText.Center)));

            layer.ListButton.Add(new ButtonForPad(null, null,
                 new QuareMex.Component.FontInScreen(QuareMex.Component.TypeFontInX.TypeFont1, "tex\\menu\\menu_L", Color.Black, Color.Gray,
                    Utility.ToScreenCoordinates(new Vector2(0, -20)), "Exit", QuareMex.Component.TypeAlignmentText.Center),

                 new QuareMex.Component.FontInScreen(QuareMex.Component.TypeFontInX.TypeFont1, "tex\\menu\\menu_L", Color.Black, Color.Orange,
                     Utility.ToScreenCoordinates(new Vector2(0, -20)), "Exit", QuareMex.Component.TypeAlignmentText.Center)));

            // Handlers are wired by list index, so Buy must stay at index 0 and Exit at index 1.
            layer.ListButton[0].Click += new EventHandler<ButtonEventArgs>(buy_Click);
            layer.ListButton[1].Click += new EventHandler<ButtonEventArgs>(exit_Click);

            layer.SetFocusButton(0);
        }

        void buy_Click(object sender, ButtonEventArgs e)
        {
            try
            {
                // With no gamer signed in on the pressing controller, the sign-in guide opens with
                // one pane and without requiring online profiles; otherwise the marketplace opens
                // for that controller. An exception from either call is shown in an error box and
                // leaves the refresh flag unset.
                SignedInGamer user = Gamer.SignedInGamers[e.PlayerIndex];
                if(user == null)
                {
                    Guide.ShowSignIn(1, false);
                }
                else
                {
                    Guide.ShowMarketplace(e.PlayerIndex);
                }
                canRefreshIsTrial = true;
            }
            catch (Exception ex)
            {
                Utility.ShowMessageOk("Attention!", ex.Message, MessageBoxIcon.Error);
            }
        }

        void exit_Click(object sender, ButtonEventArgs e)
        {
            this.Game.Exit();
        }

        public override void Update(GameTime gameTime)
        {
            if (canRefreshIsTrial)
            {
                GameManager2D.Instance.RefreshPropertyIsTrial();
            }
            if (GameManager2D.Instance.IsTrial)
            {
                if (activeTrial == false)
                {
                    timeTrial.Update(gameTime);
                    if (timeTrial.IsZero())
                    {
                        activeTrial = true;
                        // Returning skips the overlay update on the expiry frame, so the overlay
                        // takes input from the next frame on.
                        return;
                    }
                }
                else
                {
                    if (timeTrial != null)
                    {
                        timeTrial.Dispose();
                        timeTrial = null;
                    }
                    layer.Update(gameTime);
                }
            }
            else
            {
                canRefreshIsTrial = false;
            }
        }
        public override void Draw(GameTime gameTime)
        {
            if (GameManager2D.Instance.IsTrial && activeTrial)
            {
                GameManager2D.Instance.BeginSpriteBatchScreen();
                layer.Draw(gameTime);
                GameManager2D.Instance.EndSpriteBatch();
            }
        }
    }
}
