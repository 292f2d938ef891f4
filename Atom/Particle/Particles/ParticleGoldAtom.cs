/*
 * Gold particle system whose constants give a 10 to 20 initial speed, zero acceleration, 0.4 to
 * 0.6 lifetime, a fixed 0.075 scale, 25 to 35 particles and spin within plus or minus pi/4, drawn
 * with alpha blending.
 */
using QuareMex.Particles.Base;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Atom.Particle.Particles
{
    /// <summary>
    /// Particelle oro
    /// </summary>
    public class ParticleGoldAtom : ParticleSystem
    {
        public ParticleGoldAtom(Game game, int howManyEffects)
            : base(game, howManyEffects)
        { }

        protected override void InitializeConstants()
        {
            textureFilename = "Particle\\AtomGold_16";

            minInitialSpeed = 10;
            maxInitialSpeed = 20;

            minAcceleration = 0;
            maxAcceleration = 0;

            minLifetime = 0.4f;
            maxLifetime = 0.6f;

            // Equal bounds, so every particle gets a scale of 0.075.
            minScale = .075f;
            maxScale = .075f;

            minNumParticles = 25;
            maxNumParticles = 35;

            minRotationSpeed = -MathHelper.PiOver4;
            maxRotationSpeed = MathHelper.PiOver4;

            blendState = BlendState.AlphaBlend;
            
            // Uses the base class's alpha-blend draw order, matching the blend state set above.
            DrawOrder = AlphaBlendDrawOrder;
        }
    }
}
