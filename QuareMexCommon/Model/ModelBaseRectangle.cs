/*
 * Older rectangle model whose shorter constructors fill in defaults and forward to longer ones.
 * When not given, the body is dynamic (isStatic false) and enabled with density 1, and the last
 * four parameters are false followed by three zeros.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using QuareMex.Common;
using QuareMex.Config;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Factories;
using System.Xml.Serialization;
using FarseerPhysics.DebugViews;
using QuareMex.Component;
using QuareMex.Camera2D;

namespace QuareMex.Model
{
    [Obsolete]
    public partial class ModelBaseRectangle : ModelBase
    {
        public ModelBaseRectangle(Vector2 position, String textureName, float width, float height)
            : this(position, textureName, width, height, false, true, 1.0f)
        { }

        public ModelBaseRectangle(Vector2 position, String textureName, float width, float height, bool isStatic, bool isEnable)
            : this(position, textureName, width, height, isStatic, isEnable, 1.0f)
        { }

        /// <summary>
        /// Passes false and three zeros for the four trailing parameters of the longest
        /// constructor.
        /// </summary>
        public ModelBaseRectangle(Vector2 position, String textureName, float width, float height, bool isStatic, bool isEnable, float density)
            : this(position, textureName, width, height, isStatic, isEnable, density, false, 0, 0, 0)
        { }
    }
}
