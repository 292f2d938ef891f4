using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;
using QuareMex;
using QuareMex.Model;
using QuareMex.Support;
using QuareMex.Controls;
using QuareMex.Component;
using QuareMex.Sounds;
using QuareMex.Common;
using QuareMex.Config;
using QuareMex.PlayerManager;
using Atom.Models;
using Atom.Config;

namespace Atom.Components.ComponentGame
{
    /// <summary>
    /// Rappresenta en hub di gioco dove vengono visulizzati 
    /// le informazioni base del gioco
    /// utilizza anche un layout di menu di gioco
    /// </summary>
    public class Hub : GameComponentBaseNew
    {
        #region --Variabili--

        //  riferimento al player
        private Player Player;

        /// <summary>
        /// Riferimento al AreaGame
        /// </summary>
        private AreaGame Area;

        //  Variabili per il disegno delle props del player
        private InfoTexture lifeTex;
        private InfoTexture bombTex;

        // dichiarazioni per le informazioni del comppnente
        // codice del punteggio
        private FontInScreen fScore;
        // calcolo del margin sulla x per disegnare la vita
        private int marginXLife;
        // calcolo del margin sulla x per disegnare la bomba
        private int marginXBomb;
        // codice del margin da applicare
        private float marginX;
        // codice del margin da applicare
        private float marginY;

        // rettangolo per disegnare la vita
        private RectangleCustom rlife;
        // rettangolo per disegnare la vita
        private Rectangle rlifeScreen;
        // rettangolo per disegnare la bomba
        private RectangleCustom rbomb;
        // rettangolo per disegnare la bomba
        private Rectangle rbombScreen;
        // posizione dove disegnare il punteggio
        private Vector2 posScore;

        // layout di gioco da visualizzare quando il gioco e' in pausa oppure
        // il gioco e' terminato
        // layout delle informazioni di pausa e game over per un giocatore singolo
        // elementi per la costruzione dei layout di gioco
        private Texture2dCompositeNew layout;
        private List<MyTuple<bool, Vector2>> infoPause;
        private List<MyTuple<bool, Vector2>> infoGameOver;
        private int indexPauseFocus;
        private int indexGameOverFocus;

        #endregion

        #region --Constructor--

        /// <summary>
        /// costruttore del componente Hub di gioco
        /// </summary>
        /// <param name="game">Istanza di gioco</param>
        /// <param name="player">Riferimento al player</param>
        /// <param name="area">Riferimento all'area di gioco</param>
        public Hub(Game game, Player player, AreaGame area)
            : base(game)
        {
            // data dell'area di gioco
            Area = area;

            // assegnazione del player
            Player = player;

            // calcolo dei margin in screen
            marginXLife = Utility.ToScreenMeasure(4.5f);
            // Life and bomb icons are 3 units wide and spaced 4.5 units apart in world measure,
            // leaving a 1.5 unit gap.
            marginXBomb = Utility.ToScreenMeasure(4.5f);

            // margini
            marginX = 4f;
            // Rows sit below the title-safe top: lives at 4 units, bombs at 8, score at 12.
            marginY = 4f;
            rlife = new RectangleCustom();
            rlife.Position = new Vector2(Utility.CurrentLeftViewportWorld() + marginX + Utility.GetTitleSafeArea_MarginX_World(),
                Utility.CurrentUpViewportWorld() - marginY - Utility.GetTitleSafeArea_MarginY_World());
            rlife.Width = 3f;
            rlife.Height = 3f;
            // The screen rectangles are computed once from the current viewport. They rely on the
            // camera reset (zoom 1, position 0) that ComponentManager performs before building the
            // Hub.
            rlifeScreen = rlife.ConvertToRectangleScreen();

            rbomb = new RectangleCustom();
            rbomb.Position = new Vector2(Utility.CurrentLeftViewportWorld() + marginX + Utility.GetTitleSafeArea_MarginX_World(),
                Utility.CurrentUpViewportWorld() - Utility.GetTitleSafeArea_MarginY_World() - marginY * 2f);
            rbomb.Width = 3f;
            rbomb.Height = 3f;
            rbombScreen = rbomb.ConvertToRectangleScreen();

            // posizione del punteggio
            posScore = new Vector2(Utility.CurrentLeftViewportWorld() + marginX + Utility.GetTitleSafeArea_MarginX_World(),
                Utility.CurrentUpViewportWorld() - Utility.GetTitleSafeArea_MarginY_World() - marginY * 3f);

            posScore = Utility.ToScreenCoordinates(posScore);


            lifeTex = new InfoTexture(@"TEX\HUB\LIFE");
            bombTex = new InfoTexture(@"TEX\HUB\BOMB");

            // The initial text is replaced on every Draw.
            fScore = new FontInScreen(@"TEX\HUB\score_L", Color.Gold, posScore, @"score: 1000000", TypeAlignmentText.Right);

            string pathFont = @"TEX\HUB\" + @"menu_L";

            layout = new Texture2dCompositeNew(false);
            // aggiunge un texture di descrizione
            layout.ListTexture2d.Add(new Texture2dBaseNew(null, Utility.CreateRectangle(new Color(50, 50, 50, 200), Utility.GetWidthScreen(), Utility.GetHeightScreen()), true));

            layout.TypeNavigazionePad = TypeNavigazionePad.VerticaleNext;

            // aggiunge un font alla collezione
            layout.ListFont.Add(new FontInScreen(TypeFontInX.FontLarge_1, pathFont
                , Color.Black, Color.Orange, Utility.ToScreenCoordinates(0, 15f), "title", TypeAlignmentText.Center));

            // aggiunge un pulsante con il font01 di pressed e il font02 di focus
            layout.ListButton.Add(new ButtonForPad(null, null,
                new FontInScreen(TypeFontInX.FontLarge_1, pathFont
                , Color.Black, Color.Gray, Vector2.Zero, "Submit score", TypeAlignmentText.Center),
                new FontInScreen(TypeFontInX.FontLarge_1, pathFont
                , Color.Black, Color.Orange, Vector2.Zero, "Submit score", TypeAlignmentText.Center)));

            // aggiunge un pulsante con il font01 di pressed e il font02 di focus
            layout.ListButton.Add(new ButtonForPad(null, null,
                new FontInScreen(TypeFontInX.FontLarge_1, pathFont
                , Color.Black, Color.Gray, Vector2.Zero, "Continue", TypeAlignmentText.Center),
                new FontInScreen(TypeFontInX.FontLarge_1, pathFont
                , Color.Black, Color.Orange, Vector2.Zero, "Continue", TypeAlignmentText.Center)));

            // aggiunge un pulsante con il font01 di pressed e il font02 di focus
            layout.ListButton.Add(new ButtonForPad(null, null,
                new FontInScreen(TypeFontInX.FontLarge_1, pathFont
                , Color.Black, Color.Gray, Vector2.Zero, "Exit", TypeAlignmentText.Center),
                new FontInScreen(TypeFontInX.FontLarge_1, pathFont
                , Color.Black, Color.Orange, Vector2.Zero, "Exit", TypeAlignmentText.Center)));


            // assegnazione dei gestori di eventi per il layout dei comandi
            layout.ListButton[0].Click += new EventHandler<ButtonEventArgs>(submit_Click);
            // Button indices are 0 Submit, 1 Continue, 2 Exit. infoPause, infoGameOver and both
            // focus indices refer to these positions.
            layout.ListButton[1].Click += new EventHandler<ButtonEventArgs>(continue_Click);
            layout.ListButton[2].Click += new EventHandler<ButtonEventArgs>(exit_Click);

            // definizione per le informazioni da visualizzare durante la pausa di gioco
            infoPause = new List<MyTuple<bool, Vector2>>();
            infoGameOver = new List<MyTuple<bool, Vector2>>();
            // In pause, Submit is hidden, Continue sits at -5 and Exit at -10, and focus starts on
            // Continue.
            indexPauseFocus = 1;
            int delta = 5;
            infoPause.Add(new MyTuple<bool, Vector2>(false, Vector2.Zero));
            infoPause.Add(new MyTuple<bool, Vector2>(true, Utility.ToScreenCoordinates(0, -delta)));
            infoPause.Add(new MyTuple<bool, Vector2>(true, Utility.ToScreenCoordinates(0, -(delta * 2))));

            // At game over, Submit sits at -5, Continue is hidden, Exit is at -10, and focus
            // starts on Submit.
            indexGameOverFocus = 0;
            infoGameOver.Add(new MyTuple<bool, Vector2>(true, Utility.ToScreenCoordinates(0, -delta)));
            infoGameOver.Add(new MyTuple<bool, Vector2>(false, Vector2.Zero));
            infoGameOver.Add(new MyTuple<bool, Vector2>(true, Utility.ToScreenCoordinates(0, -(delta * 2))));
        }

        /// <summary>
        /// salvataggio del punteggio in configuration
        /// </summary>
        /// <param name="sender">evento</param>
        /// <param name="e">evento</param>
        private void submit_Click(object sender, ButtonEventArgs e)
        {
            string gameTag = string.Empty;
            Atom.Config.Configuration config = ConfigManager.Instance.GetConfig<Atom.Config.Configuration>();

            // Any exception while reading the first player's gamertag falls back to "user".
            try
            {
                gameTag = PlayerManager.Instance.InfoPlayers[0].GetSignedInGamer().Gamertag;
            }
            catch (global::System.Exception)
            {
                gameTag = "user";
            }

            config.Scores.Add(new InfoScore { Score = (int)Player.Score, GameTag = gameTag});
            ConfigManager.Instance.SetConfig<Atom.Config.Configuration>(config);

            // Exit is only requested here. ComponentManager stops audio and unloads on its next
            // Update.
            GameManager2D.Instance.RequestExit = true;
        }

        /// <summary>
        /// riattiva il gioco dalla pausa
        /// </summary>
        /// <param name="sender">evento</param>
        /// <param name="e">evento</param>
        private void continue_Click(object sender, ButtonEventArgs e)
        {
            // This sets Pausa directly, resuming audio like the unpause branch in
            // ComponentManager.Update.
            GameManager2D.Instance.Pausa = false;
            AudioManagerBase audio = ServiceManager.Mng.GetService<AudioManagerBase>();
            audio.PlayAllSoundPaused();
            audio.ResumeMediaPlayer();
        }

        /// <summary>
        /// uscita dal gioco
        /// </summary>
        /// <param name="sender">evento</param>
        /// <param name="e">evento</param>
        private void exit_Click(object sender, ButtonEventArgs e)
        {
            GameManager2D.Instance.RequestExit = true;
        }

        #endregion

        #region --Update--
        /// <summary>
        /// aggiornamento dell'hub del gioco e del layout di gioco
        /// </summary>
        /// <param name="gameTime">tempo di gioco</param>
        public override void Update(GameTime gameTime)
        {
            // The layout is configured only on the frame it becomes visible, so later frames keep
            // the focus the user moved. If both flags are set, the pause layout wins.
            if (GameManager2D.Instance.Pausa || GameManager2D.Instance.GameOver)
            {
                layout.Update(gameTime);

                if (!layout.Visible && GameManager2D.Instance.Pausa)
                {
                    layout.ListFont[0].Text = "Pause";

                    layout.ListButton[0].Visible = infoPause[0].Item1;
                    layout.ListButton[0].Font01.Position = infoPause[0].Item2;
                    layout.ListButton[0].Font02.Position = infoPause[0].Item2;

                    layout.ListButton[1].Visible = infoPause[1].Item1;
                    layout.ListButton[1].Font01.Position = infoPause[1].Item2;
                    layout.ListButton[1].Font02.Position = infoPause[1].Item2;

                    layout.ListButton[2].Visible = infoPause[2].Item1;
                    layout.ListButton[2].Font01.Position = infoPause[2].Item2;
                    layout.ListButton[2].Font02.Position = infoPause[2].Item2;

                    layout.SetFocusButton(indexPauseFocus);

                }
                else if(!layout.Visible && GameManager2D.Instance.GameOver)
                {
                    layout.ListFont[0].Text = "Game Over";
                    // "0,0" groups thousands with the current culture's separator and always shows
                    // at least two digits. For example, 1234567 gives "1,234,567" and 0 gives
                    // "00".
                    layout.ListButton[0].Font01.Text = string.Format("Submit score {0:0,0}", Player.Score);
                    layout.ListButton[0].Font02.Text = string.Format("Submit score {0:0,0}", Player.Score);

                    layout.ListButton[0].Visible = infoGameOver[0].Item1;
                    layout.ListButton[0].Font01.Position = infoGameOver[0].Item2;
                    layout.ListButton[0].Font02.Position = infoGameOver[0].Item2;

                    layout.ListButton[1].Visible = infoGameOver[1].Item1;
                    layout.ListButton[1].Font01.Position = infoGameOver[1].Item2;
                    layout.ListButton[1].Font02.Position = infoGameOver[1].Item2;

                    layout.ListButton[2].Visible = infoGameOver[2].Item1;
                    layout.ListButton[2].Font01.Position = infoGameOver[2].Item2;
                    layout.ListButton[2].Font02.Position = infoGameOver[2].Item2;

                    layout.SetFocusButton(indexGameOverFocus);
                }

                layout.Visible = true;

            }
            else if (!GameManager2D.Instance.Pausa && !GameManager2D.Instance.GameOver && layout.Visible)
                layout.Visible = false;

            base.Update(gameTime);

        }

        #endregion

        #region --Draw--
        /// <summary>
        /// disegna le informazioni base del gioco e il layout di gioco
        /// </summary>
        /// <param name="gameTime">tempo di gioco</param>
        public override void Draw(GameTime gameTime)
        {
            GameManager2D.Instance.BeginSpriteBatchScreen();

            if (Player != null)
            {
                // disegna le vite rimanenti al player
                if (Player.NumberLife > 0)
                {
                    // The loop stops at NumberLife - 1, so 3 lives draw 2 icons, while bombs draw
                    // one icon each. Icon i is shifted (i - 1) spacings right of the first.
                    for (int i = 1; i < Player.NumberLife; i++)
                    {
                        Rectangle track = rlifeScreen;
                        if (i > 1)
                            track.X += marginXLife * (i - 1);

                        lifeTex.DrawScreen(gameTime, track);
                    }
                }

                // disegno delle bombe
                if (Player.Bombs > 0)
                {
                    for (int i = 1; i <= Player.Bombs; i++)
                    {
                        Rectangle track = rbombScreen;
                        if (i > 1)
                            track.X += marginXBomb * (i - 1);

                        bombTex.DrawScreen(gameTime, track);
                    }
                }

                fScore.Text = string.Format("Score: {0:0,0}", Player.Score);
                fScore.Draw(gameTime);
            }

            // The menu draws in the same batch after the HUD, so it appears on top.
            layout.Draw(gameTime);

            GameManager2D.Instance.EndSpriteBatch();

        }

        #endregion 

        #region --Dispose--
        /// <summary>
        /// Dispose delle variabili
        /// </summary>
        /// <param name="disposing">true or false</param>
        protected override void Dispose(bool disposing)
        {
            Player = null;
            base.Dispose(disposing);
            
        }
        #endregion
    }
}
