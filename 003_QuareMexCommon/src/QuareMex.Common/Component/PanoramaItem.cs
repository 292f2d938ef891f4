using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using QuareMex.Support;

namespace QuareMex.Component
{
    #region Panoramaitem
    public class PanoramaItem
    {
        public InfoTexture InfoTex;
        public bool LockAsseX;
        public bool LockAsseY;
        public int ReplyAsseX { get; private set; }
        public int ReplyAsseY { get; private set; }
  
    }
    #endregion
}
