/*
 * A polygon kept as a list of LineBase segments with an origin; Dispose only empties the list.
 * LineBase stores its start and end points in ValueChanged wrappers. DistanceLine returns the
 * straight-line length between them; for example, (0, 0) to (3, 4) gives 5.
 */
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
        private Vector2 _origin;

        public PolygonBase()
        {
            ListLine = new List<LineBase>();
        }

        // PROPRIETA' //
        public List<LineBase> ListLine {get; private set;}

        public Vector2 Origin
        {
            get { return _origin; }
            set { _origin = value; }            
        }

        public void Dispose()
        {
            ListLine.Clear();
        }
    }

    public class LineBase
    {
        public ValueChanged<Vector2> Start;
        public ValueChanged<Vector2> End;

        public LineBase(Vector2 start, Vector2 end)
        {
            Start.Value = start;
            End.Value = end;
        }

        public float DistanceLine()
        {
            return Vector2.Distance(Start.Value, End.Value);
        }
    }
}
