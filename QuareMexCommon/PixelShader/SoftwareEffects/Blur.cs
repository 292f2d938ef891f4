/*
 * Blur effect with no shader asset (a null name and a false flag passed to the base). It holds a
 * color and a CustomCycle named PixelXMove, and its Update returns the base result unchanged.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using QuareMex.Common;
using QuareMex.PixelShader.Base;

namespace QuareMex.PixelShader.SoftwareEffects
{    
    public class Blur : PixelShaderBase
    {
        // PROPRIETA' //
        private Color _color;
        CustomCycle PixelXMove = new CustomCycle();
                        
        // COSTRUTTORE //
        public Blur() : base(null, false) { }

        //Method //
        public override bool Update(GameTime gameTime)
        {            
            return base.Update(gameTime);
        }
    }
}
