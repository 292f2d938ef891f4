using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using QuareMex.Common;
using FarseerPhysics.Dynamics.Joints;
using QuareMex.PixelShader.Effects;

namespace QuareMex.Primitive
{       
    public partial class PolygonBase : IDisposable
    {
        // PROPRIETA' //
        public List<LineBase> ListLine {get; private set;}

        public Vector2 Origin
        {
            get { return _origin; }
            set { _origin = value; }            
        }
    }
}
