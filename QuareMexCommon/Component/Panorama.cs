/*
 * Keeps a list of panorama layers and forwards each Update (with the camera's last move) and each
 * Draw to all of them, in list order.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace QuareMex.Component
{
    #region Panorama
    /// <summary>
    /// Lo sfondo a più livelli che scorrono in parallasse con la camera.
    /// </summary>
    public class Panorama
    {
        public Panorama()
        {
            PanoramaItems = new List<PanoramaItem>();
        }

        public List<PanoramaItem> PanoramaItems { get; private set; }

        public void Update(GameTime gameTime, Vector2 lastMove)
        {
            for (int i = 0; i < PanoramaItems.Count; i++)
                PanoramaItems[i].Update(lastMove);
        }

        public void Draw(GameTime gameTime)
        {
            for (int i = 0; i < PanoramaItems.Count; i++)
                PanoramaItems[i].Draw(gameTime);
        }
    }
    #endregion
}
