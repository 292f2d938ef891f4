/*
 * A parallax background layer: a grid of tiles of one texture, anchored at Position. Update shifts
 * the layer by part of the camera's last movement on each unlocked axis, and Draw lays the tiles
 * out to the right and downward in world space, where Y points up.
 */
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
        public Vector2 Position;
        public Vector2 Speed;

        /// <summary>
        /// Un livello di tasselli size, ripetuti replyAsseX × replyAsseY dall'angolo in alto a sinistra position;
        /// speed è la parallasse: con 1 il livello resta fermo nel mondo.
        /// </summary>
        public PanoramaItem(string textureName, Vector2 size, Vector2 position, int replyAsseX, int replyAsseY, Vector2 speed, bool lockAsseX, bool lockAsseY)
        {
            InfoTex = new InfoTexture(textureName, null, null, size.X, size.Y, null);
            Position = position;
            ReplyAsseX = replyAsseX;
            ReplyAsseY = replyAsseY;
            Speed = speed;
            LockAsseX = lockAsseX;
            LockAsseY = lockAsseY;
        }

        public void Update(Vector2 lastMove)
        {
            // With lastMove.X = 10 and Speed.X = 0.5 the layer moves 5 units, so it drifts at half
            // the camera's rate; with 0 it moves with the camera and stays fixed on screen.
            if (!LockAsseX)
                Position.X += lastMove.X * (1 - Speed.X);
            if (!LockAsseY)
                Position.Y += lastMove.Y * (1 - Speed.Y);
        }

        public void Draw(GameTime gameTime)
        {
            Vector2 size = InfoTex.WorldMeasure;
            for (int x = 0; x < ReplyAsseX; x++)
                for (int y = 0; y < ReplyAsseY; y++)
                    InfoTex.Draw(gameTime, Position + new Vector2(size.X * (x + 0.5f), -size.Y * (y + 0.5f)));
        }
    }
    #endregion
}
