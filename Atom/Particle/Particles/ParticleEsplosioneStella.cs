/*
 * Particle system preset: each burst emits 30 to 60 small particles from the named texture with
 * initial speed 50 to 80. Negative acceleration slows them, they spin up to a quarter pi either
 * way and they live 0.3 to 0.6. Alpha blending with the alpha-blend draw order sorts the system
 * among other alpha-blended systems.
 */
using QuareMex.Particles;
using Microsoft.Xna.Framework.Graphics;
using QuareMex.Particles.Base;
using Microsoft.Xna.Framework;

namespace Atom.Particle.Particles
{
    public class ParticleEsplosioneStella : ParticleSystem
    {
        public ParticleEsplosioneStella(Game game, int howManyEffects)
            : base(game, howManyEffects)
        {
        }

        protected override void InitializeConstants()
        {
            textureFilename = "Particle\\AtomWhite_16";

            minInitialSpeed = 50;
            maxInitialSpeed = 80;

            minAcceleration = -30;
            maxAcceleration = -50;

            minLifetime = 0.3f;
            maxLifetime = 0.6f;

            minScale = 0.025f;
            maxScale = 0.03f;

            minNumParticles = 30;
            maxNumParticles = 60;

            minRotationSpeed = -MathHelper.PiOver4;
            maxRotationSpeed = MathHelper.PiOver4;

            blendState = BlendState.AlphaBlend;

            this.DrawOrder = AlphaBlendDrawOrder;
        }
    }
}
