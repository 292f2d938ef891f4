/*
 * Circle model whose constructor at once builds a circular physics body in the shared physics
 * world of GameManager2D at the given position. It then makes the body static or dynamic and
 * enables or disables it. The shorter constructors default to density 1, a dynamic body and
 * enabled.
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
    public partial class ModelBaseCircleNew : ModelBaseNew
    {
        public float Radius { get; protected set; }

        public ModelBaseCircleNew(Vector2 position, float radius)
            : this(position, radius, 1.0f, false, true)
        { }        

        public ModelBaseCircleNew(Vector2 position, float radius, float density)
            : this(position, radius, density, false, true)
        { }

        public ModelBaseCircleNew(Vector2 position, float radius, float density, bool isStatic, bool isEnable)
        {
            this.Radius = radius;
            // The body joins the world as soon as the model is constructed, so GameManager2D's
            // PhysicsManager must already exist.
            this.Body = BodyFactory.CreateCircle(QuareMex.Support.GameManager2D.Instance.PhysicsManager.World, radius, density, position);
            this.Body.BodyType = isStatic ? BodyType.Static : BodyType.Dynamic;
            this.Body.Enabled = isEnable;
        }
    }
}
