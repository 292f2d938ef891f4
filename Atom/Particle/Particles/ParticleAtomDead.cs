/*
 * Configures a particle burst that emits 60 to 70 fixed-scale particles per effect, with initial
 * speeds between 30 and 60, no acceleration, lifetimes from 0.4 to 0.8 and random spin rates
 * within plus or minus pi/4, drawn with alpha blending.
 */
using QuareMex.Particles.Base;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Atom.Particle.Particles
{
    public class ParticleAtomDead : ParticleSystem
    {
        public ParticleAtomDead(Game game, int howManyEffects)
            : base(game, howManyEffects)
        {
        }

        protected override void InitializeConstants()
        {
            textureFilename = "Particle\\AtomWhite_16";

            minInitialSpeed = 30;
            maxInitialSpeed = 60;

            minAcceleration = 0;
            maxAcceleration = 0;
            minLifetime = 0.4f;
            maxLifetime = 0.8f;

            minScale = 0.02f;
            maxScale = 0.02f;

            minNumParticles = 60;
            maxNumParticles = 70;            

            minRotationSpeed = -MathHelper.PiOver4;
            maxRotationSpeed = MathHelper.PiOver4;

            blendState = BlendState.AlphaBlend;

            DrawOrder = AlphaBlendDrawOrder;
        }
    }
}
