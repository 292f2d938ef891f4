/*
 * Particle burst for a gold atom's death, sharing the bullet texture and scale but with 65 to 85
 * particles, longer lifetimes (0.7 to 1.4) and rotation speeds between -π/4 and π/4.
 */
using QuareMex.Common;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

namespace Atom.Particle.Particles
{
    /// <summary>
    /// With no PickRandomDirection override here, directions come from the base particle system.
    /// </summary>
    public class ParticleGoldAtomDead : QuareMex.Particles.Base.ParticleSystem
    {
        public ParticleGoldAtomDead(Game game, int howManyEffects) : base(game, howManyEffects)
        {
        }

        protected override void InitializeConstants()
        {
            textureFilename = "Particle\\AtomGold_16";

            minInitialSpeed = 15;
            maxInitialSpeed = 35;

            minAcceleration = 0;
            maxAcceleration = 0;

            minLifetime = 0.7f;
            maxLifetime = 1.4f;

            minScale = 0.075f;
            maxScale = 0.075f;

            minNumParticles = 65;
            maxNumParticles = 85;

            minRotationSpeed = -MathHelper.PiOver4;
            maxRotationSpeed = MathHelper.PiOver4;

            blendState = BlendState.AlphaBlend;

            DrawOrder = AlphaBlendDrawOrder;
        }
    }
}
