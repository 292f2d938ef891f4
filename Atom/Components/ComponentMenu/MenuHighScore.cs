/*
 * Shows the high-score screen: a black full-screen backdrop, a menu animation, a "Highscores"
 * title and up to ten entries from the configuration's Scores list, ranked by score. LoadContent
 * fetches the configuration that Draw reads each frame. Update advances the animation and colour
 * and goes back when Start is pressed. Draw layers everything in two screen sprite batches, with
 * positions worked out in world units and converted to screen coordinates just before drawing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuareMex.Support;
using Microsoft.Xna.Framework;
using QuareMex.Common;
using QuareMex.Input;
using QuareMex.Input.GamePad;
using Microsoft.Xna.Framework.Input;
using QuareMex.StateManager;
using QuareMex.Controls;
using QuareMex.Component;
using Microsoft.Xna.Framework.Graphics;
using Atom.Models;

namespace Atom.Components.ComponentMenu
{
    public class MenuHighScore : GameComponentBaseNew
    {
        private Config.Configuration conf;
        private AnimationMenu animationMenu;
        private GamePadHelper _padhelper;
        private Texture2dCompositeNew _menu;
        private Texture2dBaseNew _logoBackGround;
        /// <summary>
        /// Orange fonts draw the column headers and the B variants draw the rows in gray; position
        /// and score columns are right-aligned within a width of 20 converted to screen units.
        /// </summary>
        private FontInScreen fontPosition, fontName, fontScore;
        private FontInScreen fontPositionB, fontNameB, fontScoreB;
        private Texture2D line;
        private ColorExtension color;

        public MenuHighScore(Game game) : base(game)
        {
            animationMenu = new AnimationMenu();
            _padhelper = QuareMex.Input.GamePad.GamePadHelper.GamePadManager;
            _menu = new Texture2dCompositeNew(true);

            float my = 0, mx = 0, m = 5;
            my = Utility.CurrentUpViewportWorld() - Utility.GetTitleSafeArea_MarginY_World() - m;
            mx = Utility.CurrentLeftViewportWorld() + Utility.GetTitleSafeArea_MarginX_World() + m;
            _menu.ListFont.Add(new FontInScreen(TypeFontInX.LetterBitMap, "TEX\\MENU\\MENU_L", Color.Black, Color.Orange, Utility.ToScreenCoordinates(mx,my), "Highscores"));

            // A 1x1 black texture stretched to the full screen; Draw uses it twice, as the
            // backdrop and as the last, tinted layer.
            _logoBackGround = new Texture2dBaseNew(null, Utility.CreateRectangle(Color.Black, 1, 1), new Rectangle(0, 0, Utility.GetWidthScreen(), Utility.GetHeightScreen()), true);

            color = new ColorExtension(Color.White, 2000, TypeIncrement.Asc, TypeDissolvenza.No, TypeLoop.No);

            fontPosition = new FontInScreen(TypeFontInX.LetterBitMap, "TEX\\MENU\\MENU_M", Color.Black, Color.Orange, Vector2.Zero, String.Empty, TypeAlignmentText.Right)
            {
                WidthForRightAlignment = Utility.ToScreenMeasure(20)
            };

            fontName = new FontInScreen(TypeFontInX.LetterBitMap, "TEX\\MENU\\MENU_M", Color.Black, Color.Orange, Vector2.Zero);
            fontScore = new FontInScreen(TypeFontInX.LetterBitMap, "TEX\\MENU\\MENU_M", Color.Black, Color.Orange, Vector2.Zero, String.Empty, TypeAlignmentText.Right)
            {
                WidthForRightAlignment = Utility.ToScreenMeasure(20)
            };

            fontPositionB = new FontInScreen(TypeFontInX.LetterBitMap, "TEX\\MENU\\MENU_M", Color.Black, Color.Gray, Vector2.Zero, String.Empty, TypeAlignmentText.Right)
            {
                WidthForRightAlignment = Utility.ToScreenMeasure(20)
            };

            fontNameB = new FontInScreen(TypeFontInX.LetterBitMap, "TEX\\MENU\\MENU_M", Color.Black, Color.Gray, Vector2.Zero);
            fontScoreB = new FontInScreen(TypeFontInX.LetterBitMap, "TEX\\MENU\\MENU_M", Color.Black, Color.Gray, Vector2.Zero, String.Empty, TypeAlignmentText.Right)
            {
                WidthForRightAlignment = Utility.ToScreenMeasure(20)
            };
        }

        protected override void LoadContent()
        {
            // Draw reads conf.Scores without a null check, so this must run before the first
            // visible Draw.
            conf = QuareMex.Config.ConfigManager.Instance.GetConfig<Atom.Config.Configuration>();
            base.LoadContent();
        }

        private void DrawScores(GameTime gametime, List<Config.InfoScore> lst)
        {
            float m = 5, z = 30;
            // The header row sits 3m (15 world units) below the top safe margin, p2 is 2z (60)
            // right of p1, and p3 is z (30) in from the right safe margin to leave room for
            // right-aligned scores.
            Vector2 p1 = new Vector2(Utility.CurrentLeftViewportWorld() + Utility.GetTitleSafeArea_MarginX_World() + m,
                    Utility.CurrentUpViewportWorld() - Utility.GetTitleSafeArea_MarginY_World() - m * 3f);
            Vector2 p2 = p1; p2.X += z * 2f;
            Vector2 p3 = new Vector2(Utility.CurrentRightViewportWorld() - Utility.GetTitleSafeArea_MarginX_World() - m - z,
                    Utility.CurrentUpViewportWorld() - Utility.GetTitleSafeArea_MarginY_World() - m * 3f);

            Vector2 p4 = p1; p4.Y -= m;
            fontPosition.Draw(gametime, "Position", Utility.ToScreenCoordinates(p1));
            fontName.Draw(gametime, "User name", Utility.ToScreenCoordinates(p2));
            fontScore.Draw(gametime, "Score", Utility.ToScreenCoordinates(p3));

            // Built once on first draw and then cached: title-safe width minus 2m in screen units,
            // 1 pixel tall.
            if (line == null)
                line = Utility.CreateRectangle(Color.Orange, Utility.GetTitleSafeArea_Width_Screen() - Utility.ToScreenMeasure(m) * 2, 1);

            GameManager2D.Instance.SpriteBatch.Draw(line, Utility.ToScreenCoordinates(p4), Color.White);

            // Sorted view, highest score first, recomputed every frame; lst itself is not
            // reordered, and equal scores keep their list order because OrderBy is stable.
            var listOrder = from s in lst orderby s.Score descending select s;
              int i=0;

            foreach (var item in listOrder)
            {
                // Incremented before drawing so ranks start at 1; each row is m lower than the one
                // before.
                i++;
                p1.Y -= m;p2.Y -= m;p3.Y -= m;

                // The custom format "0,0" pads to at least two digits and adds the culture's group
                // separator: rank 1 prints "01", and 12345 prints "12,345" where the separator is
                // a comma.
                fontPositionB.Draw(gametime, String.Format("{0:0,0}", i), Utility.ToScreenCoordinates(p1));
                fontNameB.Draw(gametime, item.GameTag, Utility.ToScreenCoordinates(p2));
                fontScoreB.Draw(gametime, String.Format("{0:0,0}", item.Score), Utility.ToScreenCoordinates(p3));

                // Stops after the tenth row; a shorter list draws fewer rows, and an empty one
                // draws only the header and underline.
                if (i >= 10)
                { break; }


            }
        }

        public override void Update(GameTime gameTime)
        {
            if (IsDisposed) { return; }
            if (!Loaded) { return; }

            animationMenu.Update(gameTime);
            color.Update(gameTime);

            _menu.Update(gameTime);


            // Start on any pad raises a Back state action through the base class.
            if (_padhelper.AnyOneButton(ListButtons.Start, ButtonState.Pressed))
            {
                base.RaiseStateGameAction(StateGameTypeAction.Back);
            }

            base.Update(gameTime);
        }

        public override void Draw(GameTime gameTime)
        {
            if (IsDisposed) { return; }

            if (Visible)
            {
                // The backdrop gets its own batch so it is drawn before animationMenu, which draws
                // between the two batches.
                GameManager2D.Instance.BeginSpriteBatchScreen();
                _logoBackGround.Draw(gameTime);
                GameManager2D.Instance.EndSpriteBatch();

                animationMenu.Draw(gameTime);

                GameManager2D.Instance.BeginSpriteBatchScreen();
                _menu.Draw(gameTime);
                // DrawScores uses the shared SpriteBatch directly, so it must stay between Begin
                // and End.
                DrawScores(gameTime, conf.Scores);
                // Drawn last in the batch, the stretched black texture tinted by color's current
                // value lies over the title and scores.
                _logoBackGround.Draw(gameTime, color.getColor());
                GameManager2D.Instance.EndSpriteBatch();
            }
        }

        protected override void Dispose(bool disposing)
        {
            animationMenu.Dispose();
            animationMenu = null;

            base.Dispose(disposing);
        }
    }
}
