/*
 * Game component holding pause and game-over flags that change only while CanPausaAndGameOver is
 * true. Assignments made at other times are ignored. It also requests a pause when the game is
 * deactivated.
 */
using System;
using Microsoft.Xna.Framework;

namespace QuareMex.Support
{
    public class GameComponentTime : GameComponent
    {
        public bool CanPausaAndGameOver;
        private Boolean pausa;
        private Boolean gameOver;
        public GameComponentTime(Game game)
            : base(game)
        {
            Game.Deactivated += new EventHandler<EventArgs>(Game_Deactivated);
        }

        public Boolean Pausa
        {
            get
            {
                return pausa;
            }
            set
            {
                if (CanPausaAndGameOver)
                {
                    pausa = value;
                }
            }
        }
        public Boolean GameOver
        {
            get
            {
                return gameOver;
            }
            set
            {
                if (CanPausaAndGameOver)
                {
                    gameOver = value;
                }
                
            
            }
        }
        /// <summary>
        /// Goes through the guarded setter, so deactivation pauses the game only when
        /// CanPausaAndGameOver is true.
        /// </summary>
        void Game_Deactivated(object sender, EventArgs e)
        {
            Pausa = true;
        }
    }
}
