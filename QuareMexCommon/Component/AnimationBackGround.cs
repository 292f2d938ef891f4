/*
 * Draws the current frame of an animated sprite, stretched into a target rectangle, through the
 * shared SpriteBatch of GameManager2D. The base AnimationSprite supplies frame timing and loading,
 * and SetPosition moves the rectangle.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using QuareMex.Support;
using QuareMex.Common;

namespace QuareMex.Component
{
    public class AnimationBackGround : AnimationSprite
    {
        private Rectangle _rectTexture;
        public AnimationBackGround(Rectangle rectTexture, String basenameTexture, Int32 startFrame, Int32 endFrame, Double frameEachMillisecond)
            : base(basenameTexture, startFrame, endFrame, frameEachMillisecond, true, true)
        {
            this._rectTexture = rectTexture;
        }

        public void SetPosition(Int32 x, Int32 y)
        {
            // Only the corner moves; width and height stay those given to the constructor.
            this._rectTexture = new Rectangle(x, y, this._rectTexture.Width, this._rectTexture.Height);
        }

        public override void Draw(GameTime gameTime)
        {
            // Nothing is drawn until the base sprite is loaded, and a null frame is skipped.
            if (!this._loaded) return;

            var currentFrame = this.GetCurrentFrame();
            if (currentFrame != null)
            {
                GameManager2D.Instance.SpriteBatch.Draw(currentFrame, this._rectTexture, Color.White);
            }
        }
    }
}
