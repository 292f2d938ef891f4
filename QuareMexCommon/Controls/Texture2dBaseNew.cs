/*
 * A drawable texture stretched to fill Rectangle with the shared SpriteBatch. The constructor uses
 * the texture passed in or loads one by name, and Rectangle starts as the texture's bounds unless
 * a rectangle is passed.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using QuareMex.Primitive;
using QuareMex.Component;
using QuareMex.Support;

namespace QuareMex.Controls
{
    public partial class Texture2dBaseNew : BaseDrawable
    {
        Texture2D _tex;

        public Texture2dBaseNew(string textureName)
            : this(textureName, null, true)
        {
        }

        /// <summary>
        /// La texture alla sua misura, in alto a sinistra.
        /// </summary>
        public Texture2dBaseNew(string textureName, Texture2D texture, bool visible)
        {
            TextureName = textureName;
            // A texture that is passed in takes priority; only null triggers a content load, which
            // needs GameManager2D.Instance.
            Texture = texture ?? GameManager2D.Instance.Content.Load<Texture2D>(textureName);
            // The default size is the texture's own bounds; the four-argument constructor then
            // overwrites it.
            Rectangle = Texture.Bounds;
            Visible = visible;
        }

        public Texture2dBaseNew(string textureName, Texture2D texture, Rectangle rectangle, bool visible)
            : this(textureName, texture, visible)
        {
            Rectangle = rectangle;
        }

        public Dissolvenza Dissolvenza { get; set; }
        public string TextureName { get; private set; }
        bool OriginInCenterTexture { get; set; }

        public Texture2D Texture
        {
            get { return _tex; }
            set
            {
                _tex = value;
                // The origin is recomputed on a texture swap only while the centre flag is on.
                if (OriginInCenterTexture)
                    OriginTexture = CenterTexture();
            }
        }

        public bool Visible { get; set; }
        public Rectangle Rectangle { get; private set; }
        Vector2 OriginTexture { get; set; }

        Vector2 CenterTexture()
        {
            // For a 64×32 texture this gives (32,16), in texture pixels.
            return new Vector2(_tex.Width / 2f, _tex.Height / 2f);
        }

        public override void Draw(GameTime gameTime)
        {
            Draw(gameTime, Color.White);
        }

        public void Draw(GameTime gameTime, Color color)
        {
            // A hidden texture draws nothing, and the caller's SpriteBatch must already be begun.
            if (!Visible) { return; }
            GameManager2D.Instance.SpriteBatch.Draw(_tex, Rectangle, null, color, 0f, OriginTexture, SpriteEffects.None, 0f);
        }

        //x e y dell'angolo in alto a sinistra applicando la rotation
        public int GetX()
        {
            return Rectangle.X;
        }

        public int GetY()
        {
            return Rectangle.Y;
        }
     
    }
}
