/*
 * Older model base that pairs an optional texture with an optional physics body and keeps drawing
 * state: visibility, color, optional width and height, and a scale. Setting Scala also recomputes
 * ScalaVector2 through World2DExtend.GetScalaWorld, but only when a texture is present. Update and
 * Draw are empty hooks for subclasses, and Dispose disposes the body and marks the model disposed.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using QuareMex.Common;
using QuareMex.Config;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Factories;
using System.Xml.Serialization;
using QuareMex.Component;
using QuareMex.Camera2D;

namespace QuareMex.Model
{
    [Obsolete]
    public partial class ModelBase : ModelBaseCommon, IModelBaseCommon, IDisposable
    {      
        private float _scala;   
        private bool _vis;
        /// <summary>
        /// Null means no size was given.
        /// </summary>
        private float? _width;
        private float? _height;
        private Color _color;

        public ModelBase(Body body)
            : this(null, body)
        { }

        public ModelBase(Texture2D tex)
            : this(tex, null)
        { }

        public ModelBase()
            : this(null, null)
        { }

        public ModelBase(Texture2D tex, Body body)
        {
            // The texture is assigned before Scala so that setting Scala = 1 below can compute
            // ScalaVector2 from it.
            this.Texture = tex;
            this.Body = body;
            this.Visible = true;
            this.Color = Color.White;
            // Without a texture, ScalaVector2 keeps its zero default unless a subclass sets it.
            this.Scala = 1f;
        }

        public Texture2D Texture { get; private set; }
        public Vector2 ScalaVector2 { get; protected set; }

        public float Scala
        {
            get { return _scala; }
            protected set
            {
                _scala = value;
                if (this.Texture != null)
                {
                    this.ScalaVector2 = World2DExtend.GetScalaWorld(this.Texture, _scala);
                }
            }
        }

        public bool Visible
        {
            get { return _vis; }
            set { _vis = value; }
        }

        public float? Width
        {
            get { return _width; }
            set { _width = value; }
        }

        public float? Height
        {
            get { return _height; }
            set { _height = value; }
        }

        public Color Color
        {
            get { return _color; }
            set { _color = value; }
        }

        public Body Body { get; set; }
        
        public virtual void Update(GameTime gameTime)
        { }
       
        public virtual void Draw(GameTime gameTime)
        { }

        public virtual void Dispose()
        {
            // Once the model is disposed, a further call returns here, so the body is disposed
            // only once.
            if (base.IsDisposed) { return; }
            if (base.IsDisposed) { return; }
            // The body is disposed before the model is flagged as disposed.
            if (this.Body != null) { this.Body.Dispose(); }
            base.IsDisposed = true;
        }
    }
}
