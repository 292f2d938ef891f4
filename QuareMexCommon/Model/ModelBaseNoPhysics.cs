/*
 * Model without a physics body, sized either by width and height or by radius; both constructors
 * first run the position constructor. Update and Draw are empty hooks, and Dispose drops the
 * texture info and marks the model disposed.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using QuareMex.Component;
using QuareMex.Camera2D;

namespace QuareMex.Model
{
    public partial class ModelBaseNoPhysics : ModelBaseCommon, IModelBaseCommon, IDisposable
    {
        public float Radius;
        public float Width;
        public float Height;
        public InfoTexture InfoTex;

        public ModelBaseNoPhysics(Vector2 pos, float w, float h)
            : this(pos)
        {
            this.Width = w;
            this.Height = h;
        }

        public ModelBaseNoPhysics(Vector2 pos, float radius)
            : this(pos)
        {
            this.Radius = radius;
        }

        public virtual void Update(GameTime gameTime)
        { }
       
        public virtual void Draw(GameTime gameTime)
        { }

        public virtual void Dispose()
        {
            // A second call returns here and changes nothing.
            if (base.IsDisposed) { return; }
            this.InfoTex = null;
            base.IsDisposed = true;
        }
    }
}
