using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using QuareMex.Common;

namespace QuareMex.Primitive
{
    public partial class Polygon : IDisposable
    {
        public float RotationX, RotationY, RotationZ;
        public float Scala;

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
