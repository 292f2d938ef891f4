using Microsoft.Xna.Framework;
using QuareMex.Common;

namespace QuareMex.Support
{
    #region GameComponentTime
    public partial class GameComponentTime : GameComponent
    {
       
        
        public bool Pausa
        {

            get { return pausa; }
            set { if (this.CanPausaAndGameOver) { pausa = value; } }
        }

        public bool GameOver
        {

            get { return gameOver; }
            set { if (this.CanPausaAndGameOver) { gameOver = value; } }
        }
        #endregion
    }
}
