/*
 * Particle burst for bullets: 15 to 25 gold particles per effect, short-lived (0.2 to 0.4), fixed
 * scale, no acceleration, spread within one radian either side of a direction given by the tag.
 */
using System;
using QuareMex.Common;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

namespace Atom.Particle.Particles
{
    public class ParticleBullet: QuareMex.Particles.Base.ParticleSystem
    {
        public ParticleBullet(Game game, int howManyEffects) 
            : base(game, howManyEffects)
        {
        }

        protected override void InitializeConstants()
        {
            textureFilename = "Particle\\AtomGold_16";

            minInitialSpeed = 20;
            maxInitialSpeed = 40;

            minAcceleration = 0.0f;
            maxAcceleration = 0.0f;

            minLifetime = 0.2f;
            maxLifetime = 0.4f;


            minScale = 0.075f;
            maxScale = 0.075f;

            minNumParticles = 15;
            maxNumParticles = 25;

            blendState = BlendState.AlphaBlend;

            DrawOrder = AlphaBlendDrawOrder;
        }


        protected override Vector2 PickRandomDirection(object tag)
        {
            // The tag must be a boxed Vector2, or the cast throws. Y is negated, so an angle of 0
            // gives (1, 0) and π/2 gives (0, -1).
            float r = ((Vector2)tag).GetRotationFromVector2();
            r = Utility.RandomBetween(r - 1f, r + 1f);
            Vector2 toReturn = Vector2.Zero;
            toReturn.X = (float)Math.Cos(r);
            toReturn.Y = -(float)Math.Sin(r);
            return toReturn;
        }
    }
}
