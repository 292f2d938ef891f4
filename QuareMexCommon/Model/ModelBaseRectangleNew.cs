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
        protected float Width;
        protected float Height;

        public ModelBaseRectangleNew(Vector2 position, float width, float heigth)
            : this(position, width, heigth, false, true, 1.0f)
        { }

        public ModelBaseRectangleNew(Vector2 position, float width, float heigth, bool isStatic, bool isEnable)
            : this(position, width, heigth, isStatic, isEnable, 1.0f)
        { }

        public ModelBaseRectangleNew(Vector2 position, float width, float heigth, bool isStatic, bool isEnable, float density)
            : this(position, width, heigth, isStatic, isEnable, density, false, 0, 0, 0)
        { }                

        /// <summary>
        /// Gli ultimi parametri sono quelli del rettangolo con gli angoli arrotondati, che nessuno chiede.
        /// </summary>
        public ModelBaseRectangleNew(Vector2 position, float width, float heigth, bool isStatic, bool isEnable, float density, bool roundedCorners, float xRadius, float yRadius, float segments)
        {
            this.Width = width;
            this.Height = heigth;
            this.Body = BodyFactory.CreateRectangle(QuareMex.Support.GameManager2D.Instance.PhysicsManager.World, width, heigth, density, position);
            this.Body.BodyType = isStatic ? BodyType.Static : BodyType.Dynamic;
            this.Body.Enabled = isEnable;
        }
    }
}
