/*
 * Blur effect built on PixelShaderBase from the Effect\Blur asset with the base's flag set to
 * true; it holds a CustomCycle named DiagonaleBlur.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using QuareMex.Common;
using QuareMex.PixelShader.Base;

namespace QuareMex.PixelShader.Effects
{    
    public class Blur : PixelShaderBase
    {
        // PROPRIETA' //
        CustomCycle DiagonaleBlur = new CustomCycle();
        
        // COSTRUTTORE //
        public Blur() : base(@"Effect\Blur", true) { }
    }
}
