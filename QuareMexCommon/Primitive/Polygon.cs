/*
 * A set of line segments in ListLine with a transformed copy in PolyDest. ApplyTransform moves
 * each point so the origin is at zero, scales it, rotates it around Z by RotationZ degrees and
 * moves it back, writing the result into PolyDest. The ConvertForPixelShader variants convert
 * world points to pixel-shader coordinates before storing them.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using QuareMex.Common;

namespace QuareMex.Primitive
{
    /// <summary>
    /// Un poligono di linee nelle coordinate dei pixel shader; PolyDest è la sua copia ruotata (RotationZ, in gradi)
    /// e scalata attorno all'origine.
    /// </summary>
    public partial class Polygon : PolygonBase, IDisposable
    {
        /// <summary>
        /// Only RotationZ is used by ApplyTransform.
        /// </summary>
        public float RotationX, RotationY, RotationZ;
        public float Scala = 1f;

        public Polygon()
        {
            PolyDest = new PolygonBase();
        }

        public PolygonBase PolyDest { get; private set; }

        public void AddLine(Vector2 start, Vector2 end)
        {
            ListLine.Add(new LineBase(start, end));
        }

        public void RefreshLine(int index, Vector2 start, Vector2 end)
        {
            ListLine[index].Start.Value = start;
            ListLine[index].End.Value = end;
        }

        /// <summary>
        /// Una linea orizzontale lunga length dal punto start.
        /// </summary>
        public void AddLineConvertForPixelShader(Vector2 start, float length)
        {
            // The length is added in world units before conversion, so the line is horizontal in
            // world space.
            AddLineConvertForPixelShader(start, start + new Vector2(length, 0));
        }

        public void RefreshLineConvertForPixelShader(int index, Vector2 start, float length)
        {
            RefreshLineConvertForPixelShader(index, start, start + new Vector2(length, 0));
        }

        public void ApplyTransform()
        {
            // For example, origin (100,100), point (110,100), Scala 2 and RotationZ 90 give
            // (10,0), then (20,0), then (0,20), then (100,120).
            Matrix transform = Matrix.CreateTranslation(-Origin.X, -Origin.Y, 0) * Matrix.CreateScale(Scala) *
                Matrix.CreateRotationZ(MathHelper.ToRadians(RotationZ)) * Matrix.CreateTranslation(Origin.X, Origin.Y, 0);
            PolyDest.Origin = Origin;
            for (int i = 0; i < ListLine.Count; i++)
            {
                Vector2 start = Vector2.Transform(ListLine[i].Start.Value, transform);
                Vector2 end = Vector2.Transform(ListLine[i].End.Value, transform);
                // Existing destination lines are overwritten in place and new ones appended, so
                // PolyDest keeps up as ListLine grows.
                if (i < PolyDest.ListLine.Count)
                {
                    PolyDest.ListLine[i].Start.Value = start;
                    PolyDest.ListLine[i].End.Value = end;
                }
                else
                {
                    PolyDest.ListLine.Add(new LineBase(start, end));
                }
            }
        }

        public void AddLineConvertForPixelShader(Vector2 start, Vector2 end)
        {
            start = World2DExtend.GetPositionFromWorldToPixelShader(start);
            end = World2DExtend.GetPositionFromWorldToPixelShader(end);
            AddLine(start, end);
        }

        public void RefreshLineConvertForPixelShader(int index, Vector2 start, Vector2 end)
        {
            start = World2DExtend.GetPositionFromWorldToPixelShader(start);
            end = World2DExtend.GetPositionFromWorldToPixelShader(end);
            RefreshLine(index, start, end);
        }
      
    }
}
