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
        public float Radious { get; protected set; }

        public ModelBaseCircleNew(Vector2 position, float radious)
            : this(position, radious, 1.0f, false, true)
        { }        

        public ModelBaseCircleNew(Vector2 position, float radious, float density)
            : this(position, radious, density, false, true)
        { }

        public ModelBaseCircleNew(Vector2 position, float radious, float density, bool isStatic, bool isEnable)
        {
            this.Radious = radious;
            this.Body = BodyFactory.CreateCircle(QuareMex.Support.GameManager2D.Instance.PhysicsManager.World, radious, density, position);
            this.Body.BodyType = isStatic ? BodyType.Static : BodyType.Dynamic;
            this.Body.Enabled = isEnable;
        }
    }
}
