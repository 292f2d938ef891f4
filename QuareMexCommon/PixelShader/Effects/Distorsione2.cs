/*
 * A PixelShaderBaseNew subclass whose effect initialisation is empty.
 */
using QuareMex.PixelShader.Base;

namespace QuareMex.PixelShader.Effects
{
    public class Distorsione2 : PixelShaderBaseNew<InstanceBase>
    {
        protected override void InitializeEffect()
        {
        }
    }
}
