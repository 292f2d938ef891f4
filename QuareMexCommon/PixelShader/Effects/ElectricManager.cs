/*
 * Manages Electric instances of the Effect\Electric shader, built with the ListInstanceEffect mode
 * and the numbers 10, 10 and 0 passed to its base. For each instance, UpdateSub advances a time
 * value and copies color, height and time into that instance's effect parameters.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using QuareMex.Common;
using QuareMex.PixelShader.Base;

namespace QuareMex.PixelShader.Effects
{    
    public class ElectricManager : PixelShaderBaseNew<Electric>
    {
        private Texture3D texNoise;

        public ElectricManager()
            : base(TypePixelShaderBase.ListInstanceEffect, @"Effect\Electric", true, 10, 10, 0)
        { }

        /// <summary>
        /// Il primo ciclo è il colore della scarica, il secondo la sua altezza.
        /// </summary>
        protected override void UpdateSub(GameTime gameTime, int index, Electric item)
        {
            // Time grows by elapsed seconds on every update, so the shader receives a steadily
            // increasing value.
            item.Time_0_X.Value += (float)gameTime.ElapsedGameTime.TotalSeconds;
            item.GetEffect().Parameters["color"].SetValue(item.GetFirst().CurrentFinalValue);
            // Only the X component of the second cycle's current value is used as the height.
            item.GetEffect().Parameters["height"].SetValue(item.GetSecond().CurrentFinalValue.X);
            item.GetEffect().Parameters["time_0_X"].SetValue(item.Time_0_X.Value);
        }
    }

    #region Class Electric

    /// <summary>
    /// Per-instance shader values; of these, UpdateSub itself writes only Time_0_X.
    /// </summary>
    public class Electric : InstanceBase
    {
        public ValueChanged<float> AmbientGlow;
        public ValueChanged<float> AmbientGlowHeightScale;
        public ValueChanged<float> GlowFallOff;
        public ValueChanged<float> GlowStrength;
        public ValueChanged<float> Height;
        public ValueChanged<float> SampleDist;
        public ValueChanged<float> VertNoise;
        public ValueChanged<float> Speed;
        public ValueChanged<float> Time_0_X;
    }

    #endregion Class
}
