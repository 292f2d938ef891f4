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
    #region Colormultiple
    public class ColorMultiple : PixelShaderBase
    {
        CustomCycle MultipleColor = new CustomCycle();
        public ColorMultiple()
            : base("Effect\\ColorMultiple",true)
        {
        }
    }
    #endregion
}
