/*
 * Builds the main menu in its constructor. It clears pause and game over, refreshes the trial
 * status, starts the menu song if nothing is playing, and lays out a title plus buttons for Play,
 * Highscores, How to play, Buy in trial only, and Exit. Click handlers are attached by list index,
 * so the Add order matters, and the trial branch moves Exit from index 3 to 4. The handlers raise
 * state changes, open the marketplace or sign-in guide, or exit the game. Update and Draw follow
 * MenuHowTo: background, animation, layout, then a tinted overlay.
 */
#region Using Statements
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;

using QuareMex;
using QuareMex.Support;
using QuareMex.Controls;
using QuareMex.Component;
using QuareMex.Common;
using QuareMex.StateManager;
using QuareMex.Sounds;
using QuareMex.Input;
using QuareMex.PlayerManager;

using Atom.Models;
using Atom.Common;
#endregion

namespace Atom.Components.ComponentMenu
{
    public class MenuStart : GameComponentBaseNew
    {
        private AnimationMenu animationMenu;
        
        private Texture2dCompositeNew layout;
        
        private Texture2dBaseNew background;
        
        private ColorExtension color;
        #region Constructor And Dispose

        public MenuStart(Game game)
            : base(game)
        {
            // ComponentManager sets Pausa and GameOver during play, so both are cleared whenever
            // the menu is built.
            GameManager2D.Instance.Pausa = false;

            GameManager2D.Instance.GameOver = false;

            // Refreshed first because the button set built below depends on IsTrial.
            GameManager2D.Instance.RefreshPropertyIsTrial();
             
            background = new Texture2dBaseNew(null,
                        Utility.CreateRectangle(Color.Black, 1, 1),
                        new Rectangle(0, 0, Utility.GetWidthScreen(), Utility.GetHeightScreen()), true);

            layout = new Texture2dCompositeNew(true);

            color = new ColorExtension(Color.White, 2000, TypeIncrement.Incremented, TypeDissolvenza.Out, TypeLoop.Single);

            AudioManagerBase audio = ServiceManager.Mng.GetService<AudioManagerBase>();

            // The menu song starts only when the media player is stopped, so a song that is
            // already playing keeps going.
            if (audio.GetStateMediaPlayer() == Microsoft.Xna.Framework.Media.MediaState.Stopped)
            {
                audio.PlaySong("inMenu", true, 0.5f);
            }

            animationMenu = new AnimationMenu();

            layout.ListFont.Add(new FontInScreen(TypeFontInX.Font_L,
                     "tex\\menu\\menu_VL",
                     Color.Black,
                     Color.Orange,
                     Utility.ToScreenCoordinates(new Vector2(0f, 30f)),
                     "Atom",
                     TypeAlignmentText.Center));

            // Each button gets two FontInScreen with the same text and position that differ only
            // in the second colour, gray or orange. Buttons step down by 7.5: 0, -7.5, -15 and so
            // on.
            layout.ListButton.Add(new ButtonForPad(null, null,
                     new FontInScreen(TypeFontInX.Font_L,
                         "tex\\menu\\menu_L",
                         Color.Black,
                         Color.Gray,
                         Utility.ToScreenCoordinates(new Vector2(0f, 0f)),
                         "Play",
                         TypeAlignmentText.Center),
                     new FontInScreen(TypeFontInX.Font_L,
                         "tex\\menu\\menu_L",
                         Color.Black,
                         Color.Orange,
                         Utility.ToScreenCoordinates(new Vector2(0f, 0f)),
                         "Play",
                         TypeAlignmentText.Center)
                     ));

            layout.ListButton.Add(new ButtonForPad(null, null,
                      new FontInScreen(TypeFontInX.Font_L,
                          "tex\\menu\\menu_L",
                          Color.Black,
                          Color.Gray,
                          Utility.ToScreenCoordinates(new Vector2(0f, -7.5f)),
                          "Highscores",
                          TypeAlignmentText.Center),
                      new FontInScreen(TypeFontInX.Font_L,
                          "tex\\menu\\menu_L",
                          Color.Black,
                          Color.Orange,
                          Utility.ToScreenCoordinates(new Vector2(0f, -7.5f)),
                          "Highscores",
                          TypeAlignmentText.Center)
                      ));

            layout.ListButton.Add(new ButtonForPad(null, null,
                      new FontInScreen(TypeFontInX.Font_L,
                          "tex\\menu\\menu_L",
                          Color.Black,
                          Color.Gray,
                          Utility.ToScreenCoordinates(new Vector2(0f, -15f)),
                          "How to play",
                          TypeAlignmentText.Center),
                      new FontInScreen(TypeFontInX.Font_L,
                          "tex\\menu\\menu_L",
                          Color.Black,
                          Color.Orange,
                          Utility.ToScreenCoordinates(new Vector2(0f, -15f)),
                          "How to play",
                          TypeAlignmentText.Center)
                      ));

            // In trial Buy takes -22.5 and Exit moves to -30; otherwise Exit sits at -22.5.
            if (GameManager2D.Instance.IsTrial)
            {
                layout.ListButton.Add(new ButtonForPad(null, null,
                         new FontInScreen(TypeFontInX.Font_L,
                             "tex\\menu\\menu_L",
                             Color.Black,
                             Color.Gray,
                             Utility.ToScreenCoordinates(new Vector2(0f, -22.5f)),
                             "Buy",
                             TypeAlignmentText.Center),
                         new FontInScreen(TypeFontInX.Font_L,
                             "tex\\menu\\menu_L",
                             Color.Black,
                             Color.Orange,
                             Utility.ToScreenCoordinates(new Vector2(0f, -22.5f)),
                             "Buy",
                             TypeAlignmentText.Center)
                         ));

                layout.ListButton.Add(new ButtonForPad(null, null,
                          new FontInScreen(TypeFontInX.Font_L,
                              "tex\\menu\\menu_L",
                              Color.Black,
                              Color.Gray,
                              Utility.ToScreenCoordinates(new Vector2(0f, -30f)),
                              "Exit",
                              TypeAlignmentText.Center),
                          new FontInScreen(TypeFontInX.Font_L,
                              "tex\\menu\\menu_L",
                              Color.Black,
                              Color.Orange,
                              Utility.ToScreenCoordinates(new Vector2(0f, -30f)),
                              "Exit",
                              TypeAlignmentText.Center)
                          ));
            }
            else
            {
                layout.ListButton.Add(new ButtonForPad(null, null,
                          new FontInScreen(TypeFontInX.Font_L,
                              "tex\\menu\\menu_L",
                              Color.Black,
                              Color.Gray,
                              Utility.ToScreenCoordinates(new Vector2(0f, -22.5f)),
                              "Exit",
                              TypeAlignmentText.Center),
                          new FontInScreen(TypeFontInX.Font_L,
                              "tex\\menu\\menu_L",
                              Color.Black,
                              Color.Orange,
                              Utility.ToScreenCoordinates(new Vector2(0f, -22.5f)),
                              "Exit",
                              TypeAlignmentText.Center)
                          ));
            }

            // These indices must match the Add order above: 0 Play, 1 Highscores, 2 How to play.
            layout.ListButton[0].Click += new EventHandler<ButtonEventArgs>(play_Click);

            layout.ListButton[1].Click += new EventHandler<ButtonEventArgs>(score_Click);

            layout.ListButton[2].Click += new EventHandler<ButtonEventArgs>(howto_Click);
            
            // This repeats the IsTrial test from the layout, so index 3 is bound to Buy only when
            // a Buy button was added.
            if (GameManager2D.Instance.IsTrial)
            {
                layout.ListButton[3].Click += new EventHandler<ButtonEventArgs>(buy_Click);
                layout.ListButton[4].Click += new EventHandler<ButtonEventArgs>(exit_Click);
            }
            else
            {
                layout.ListButton[3].Click += new EventHandler<ButtonEventArgs>(exit_Click);
            }
                       
            // Focus starts on Play, index 0.
            layout.SetFocusButton(0);
        }


        #endregion

        #region Private Method

        private void play_Click(object sender, ButtonEventArgs e)
        {
            // Only Play passes the clicking player's index along with the target state.
            RaiseStateGameAction(StateGameTypeAction.ChangeGameState, (int)GameStateEnum.MenuGame, e.PlayerIndex);
        }

        private void score_Click(object sender, ButtonEventArgs e)
        {
            RaiseStateGameAction(StateGameTypeAction.ChangeGameState, (int)GameStateEnum.MenuScore);
        }

        private void buy_Click(object sender, ButtonEventArgs e)
        {
            try
            {
                // Trial status is checked again at click time rather than trusting the value read
                // when the menu was built.
                GameManager2D.Instance.RefreshPropertyIsTrial();

                if (!GameManager2D.Instance.IsTrial)
                {
                    Utility.ShowMessageOk("Attention!", "you've already paid this game", MessageBoxIcon.Alert);
                }
                else
                {
                    // The signed-in gamer is looked up by the pad that clicked. A null result
                    // means no profile, so the sign-in guide opens with one pane and without an
                    // online-only requirement.
                    SignedInGamer gamer = Gamer.SignedInGamers[e.PlayerIndex];

                    if (gamer == null)
                    {
                        Guide.ShowSignIn(1, false);
                    }
                    else
                    {
                        Guide.ShowMarketplace(e.PlayerIndex);
                    }
                }
            }
            catch (Exception exc)
            {
                // Any exception from the guide calls is shown in a message box instead of
                // propagating.
                Utility.ShowMessageOk("Attention!", exc.Message, MessageBoxIcon.Error);
            }
        }

        private void howto_Click(object sender, ButtonEventArgs e)
        {
            RaiseStateGameAction(StateGameTypeAction.ChangeGameState, (int)GameStateEnum.HowPlay);
        }

        private void exit_Click(object sender, ButtonEventArgs e)
        {
            Game.Exit();
        }
        
        #endregion

        #region Overridable Method

        public override void Update(GameTime gameTime)
        {
            // The animation, the overlay colour and the layout with its buttons all advance on
            // every frame.
            animationMenu.Update(gameTime);

            color.Update(gameTime);

            layout.Update(gameTime);
        }

        public override void Draw(GameTime gameTime)
        {
            GameManager2D.Instance.BeginSpriteBatchScreen();

            background.Draw(gameTime);

            GameManager2D.Instance.EndSpriteBatch();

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
