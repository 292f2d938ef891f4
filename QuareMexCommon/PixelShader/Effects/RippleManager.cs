/*
 * Manages Ripple instances of the Effect\Ripples shader, built with the ListInstance mode and the
 * numbers 1, 1 and 0 passed to its base. Each Ripple carries amplitude, frequency, phase and
 * falloff values.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using QuareMex.Common;
using QuareMex.PixelShader.Base;

namespace QuareMex.PixelShader.Effects
{    
    public class RippleManager : PixelShaderBaseNew<Ripple>
    {
        public RippleManager()
            : base(TypePixelShaderBase.ListInstance, @"Effect\Ripples", true, 1, 1, 0)
        { }
    }

    #region Class Ripple
    
    public class Ripple : InstanceBase
    {
        public ValueChanged<float> Amplitude;
        public ValueChanged<float> Frequency;
        public ValueChanged<float> Phase;
        public ValueChanged<float> FalloffMultiplier;
    }

    #endregion Class
}
