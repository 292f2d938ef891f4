/*
 * Rectangle model whose constructor at once creates a rectangular physics body of the given width
 * and height, at the given position, in the shared physics world of GameManager2D. It then sets
 * the body static or dynamic and enabled or disabled. The shorter constructors default to dynamic,
 * enabled and density 1, and pass false and zeros for the rounded-corner arguments.
 */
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
    public partial class ModelBaseRectangleNew : ModelBaseNew
    {
        /// <summary>
        /// These are the same size values given to the physics body, kept for subclasses.
        /// </summary>
        protected float Width;
        protected float Height;

        public ModelBaseRectangleNew(Vector2 position, float width, float height)
            : this(position, width, height, false, true, 1.0f)
        { }

        public ModelBaseRectangleNew(Vector2 position, float width, float height, bool isStatic, bool isEnable)
            : this(position, width, height, isStatic, isEnable, 1.0f)
        { }

        public ModelBaseRectangleNew(Vector2 position, float width, float height, bool isStatic, bool isEnable, float density)
            : this(position, width, height, isStatic, isEnable, density, false, 0, 0, 0)
        { }                

        /// <summary>
        /// Gli ultimi parametri sono quelli del rettangolo con gli angoli arrotondati, qui ignorati.
        /// </summary>
        public ModelBaseRectangleNew(Vector2 position, float width, float height, bool isStatic, bool isEnable, float density, bool roundedCorners, float xRadius, float yRadius, float segments)
        {
            this.Width = width;
            this.Height = height;
            this.Body = BodyFactory.CreateRectangle(QuareMex.Support.GameManager2D.Instance.PhysicsManager.World, width, height, density, position);
            // The body type and enabled state are set after creation, so the body briefly exists
            // with the factory's defaults.
            this.Body.BodyType = isStatic ? BodyType.Static : BodyType.Dynamic;
            this.Body.Enabled = isEnable;
        }
    }
}
