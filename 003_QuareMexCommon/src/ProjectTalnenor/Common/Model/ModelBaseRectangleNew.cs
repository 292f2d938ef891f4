using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using QuareMex.Common;
using QuareMex.Config;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Factories;
using System.Xml.Serialization;
using DebugViewXNA;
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
    }
}
