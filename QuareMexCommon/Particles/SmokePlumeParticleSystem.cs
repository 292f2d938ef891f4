using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using QuareMex.Particles.Base;
using QuareMex.Input.MultiTouch;

namespace QuareMex.Particles
{
    //To demonstrate how easy it is to define new kinds of effects, 
    //we also created SmokePlumeParticleSystem. 
    //SmokePlumeParticleSystem is a simple class, deriving from ParticleSystem, that defines smoke particles.
    public class SmokePlumeParticleSystem : ParticleSystem
    {
        /// <summary>
        /// howManyEffects goes to the base unchanged.
        /// </summary>
        public SmokePlumeParticleSystem(Game game, int howManyEffects)
            : base(game, howManyEffects)
        { }
               
        // COSTANTI //
        /// <summary>
        /// Set the values that we like for this effect
        /// </summary>

        protected override void InitializeConstants()
        {            
            // Content path relative to the content root, without extension.
            textureFilename = @"Particle\smoke_256";

            minInitialSpeed = 20;
            maxInitialSpeed = 100;
            // Both ends are zero, so every particle gets the same zero acceleration.
            minAcceleration = 0;
            maxAcceleration = 0;

            // Lifetimes of 5–7 seconds against 1–2.5 for the explosion smoke make this plume
            // linger.
            minLifetime = 5;
            maxLifetime = 7;
            minScale = 0.5f;
            maxScale = 1;
            minNumParticles = 7;
            maxNumParticles = 15;
            
            // Half the explosion smoke's spin: ±π/8 radians.
            minRotationSpeed = -MathHelper.PiOver4 / 2.0f;
            maxRotationSpeed = MathHelper.PiOver4 / 2.0f;

            blendState = BlendState.AlphaBlend;
          
            DrawOrder = AlphaBlendDrawOrder;
        }
    }
}
