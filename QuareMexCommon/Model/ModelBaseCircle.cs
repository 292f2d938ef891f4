/*
 * Older circle model that keeps its radius in a public field. The short constructor forwards to a
 * longer one with false and true as its two trailing flags.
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
    public partial class ModelBaseCircle : ModelBase
    {                        
        public float Radius;
        
        public ModelBaseCircle(Vector2 position, String textureName, float radius, float density)
            : this(position, textureName, radius, density, false, true)
        { }        
    }
}
