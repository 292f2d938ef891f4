/*
 * A pixel-shader class that passes its path string and true to PixelShaderBase and owns one
 * CustomCycle.
 */
using QuareMex.PixelShader.Base;
using Microsoft.Xna.Framework;
using QuareMex.Common;

namespace QuareMex.PixelShader.Effects
{
    #region ColorKeyAlphaEffect
    public class ColorKeyAlphaEffect : PixelShaderBase
    {
        CustomCycle colorkey =new CustomCycle();
        public ColorKeyAlphaEffect()
            : base("Effect\\ColorKeyAlphaEffect",true)
        {
        }
    }
    #endregion
}
