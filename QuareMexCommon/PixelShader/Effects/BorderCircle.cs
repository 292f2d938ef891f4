/*
 * A pixel-shader class that passes its path string and true to PixelShaderBase and owns one
 * CustomCycle instance.
 */
using QuareMex.PixelShader.Base;
using Microsoft.Xna.Framework;
using QuareMex.Common;
using QuareMex.Support;
using Microsoft.Xna.Framework.Graphics;

namespace QuareMex.PixelShader.Effects
{
    #region BorderCircle
    public class BorderCircle : PixelShaderBase
    {
        CustomCycle Radius = new CustomCycle();
        public BorderCircle()
            : base("Effect\\BorderCircle",true)
        {
        }
    }
    #endregion
}
