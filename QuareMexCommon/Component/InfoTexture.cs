/*
 * Holds a texture with a size in world units, an origin in texture pixels and a colour, and draws
 * it through the shared SpriteBatch. The constructors load the texture when none is given and
 * default the origin to its centre. Each Draw overload funnels into the seven-argument Draw. That
 * method turns the world size into a SpriteBatch scale and the world position into screen
 * coordinates. It also adds a fixed extra rotation to every call.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using QuareMex.Common;
using QuareMex.Support;

namespace QuareMex.Component
{
    #region InfoTexture
    /// <summary>
    /// Una texture disegnata nel mondo alla misura data in unità del mondo.
    /// </summary>
    public class InfoTexture
    {
        #region Membri
        public Color Color;
        /// <summary>
        /// Stored in radians, this is added to the rotation of every world Draw, so the image is
        /// always turned by this fixed amount. Only InitializeGradoRealeDiRotazione sets it.
        /// </summary>
        float gradoRealeDiRotazione;
        #endregion

        #region Costruttori
        /// <summary>
        /// The chained constructor passes size 0×0, then SetScala replaces it. The result is 1
        /// world unit wide, with the height following the texture's aspect ratio.
        /// </summary>
        public InfoTexture(string textureName)
            : this(textureName, null, null, 0, 0, null)
        {
            SetScala(1f);
        }

        /// <summary>
        /// Una texture alta scala unità del mondo.
        /// </summary>
        public InfoTexture(string textureName, float scala)
            : this(textureName)
        {
            // SetScala runs twice on this path: first with 1 inside the chained constructor, then
            // with scala.
            SetScala(scala);
        }

        public InfoTexture(string textureName, Texture2D texture, Vector2? origin, float width, float height)
            : this(textureName, texture, origin, width, height, null)
        {
        }

        /// <param name="origin">L'origine in pixel della texture; se manca è il centro.</param>
        public InfoTexture(string textureName, Texture2D texture, Vector2? origin, float width, float height, Vector2? position)
        {
            // A texture passed in wins. textureName is loaded through the content manager only
            // when texture is null.
            Texture = texture ?? GameManager2D.Instance.Content.Load<Texture2D>(textureName);
            // The origin is in texture pixels. It is both the rotation pivot and the point placed
            // at the position; a 64×32 texture defaults to (32, 16).
            Origin = origin ?? new Vector2(Texture.Width / 2f, Texture.Height / 2f);
            WorldMeasure = new Vector2(width, height);
            Position = position ?? Vector2.Zero;
            Color = Color.White;
        }
        #endregion

        #region Proprietà
        public Texture2D Texture { get; private set; }
        public Vector2 Origin { get; private set; }
        public Vector2 WorldMeasure { get; private set; }
        public Vector2 Position { get; set; }
        #endregion

        #region Metodi
        public void SetScala(float scala)
        {
            // The width becomes scala and the height keeps the aspect ratio: a 64×32 texture with
            // scala 2 measures (2, 1).
            WorldMeasure = new Vector2(scala, scala * Texture.Height / Texture.Width);
        }

        public void InitializeGradoRealeDiRotazione(float degrees)
        {
            gradoRealeDiRotazione = MathHelper.ToRadians(degrees);
        }

        public void Draw(GameTime gameTime)
        {
            Draw(gameTime, Position);
        }

        public void Draw(GameTime gameTime, Vector2 position)
        {
            Draw(gameTime, position, 0f);
        }

        public void Draw(GameTime gameTime, Vector2 position, float rotation)
        {
            Draw(gameTime, position, Color, rotation, WorldMeasure.X, WorldMeasure.Y, 0f);
        }

        public void Draw(GameTime gameTime, Vector2 position, float rotation, float scala, bool applyScala)
        {
            // When applyScala is false, scala is ignored and the stored measure is drawn as is.
            float factor = applyScala ? scala : 1f;
            Draw(gameTime, position, Color, rotation, WorldMeasure.X * factor, WorldMeasure.Y * factor, 0f);
        }

        public void Draw(GameTime gameTime, Vector2 position, float rotation, float width, float height, float layerDepth)
        {
            Draw(gameTime, position, Color, rotation, width, height, layerDepth);
        }

        public void Draw(GameTime gameTime, Vector2 position, Color color, float rotation, float width, float height, float layerDepth)
        {
            float pixels = Utility.GetScalaScreen();
            // Each axis maps world size to a SpriteBatch scale factor. With width 2,
            // GetScalaScreen 50 and a 64-pixel-wide texture, that is 100/64 ≈ 1.56.
            Vector2 scale = new Vector2(width * pixels / Texture.Width, height * pixels / Texture.Height);
            GameManager2D.Instance.SpriteBatch.Draw(Texture, Utility.ToScreenCoordinates(position), null, color,
                rotation + gradoRealeDiRotazione, Origin, scale, SpriteEffects.None, layerDepth);
        }

        /// <summary>
        /// Draws in raw screen pixels, stretched to the rectangle. There is no world conversion,
        /// rotation or origin here.
        /// </summary>
        public void DrawScreen(GameTime gameTime, Rectangle rectangle)
        {
            GameManager2D.Instance.SpriteBatch.Draw(Texture, rectangle, Color);
        }
        #endregion
    }
    #endregion
}
