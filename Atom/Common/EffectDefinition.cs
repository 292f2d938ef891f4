/*
 * Produces the light flash and particle burst shown when a bomb goes off or an atom dies. Each
 * public overload settles on a position, draws one random palette from GetColor, sends its light
 * part to the atom light manager and its particle part to the AtomDead emitter, so light and
 * particles always come from the same pick. The tuple overload only forwards one point to the
 * position overload. Both managers are reached through the GameManager2D singleton, so that
 * instance has to exist before any call.
 */
using System;
using QuareMex.Support;
using QuareMex.Common;
using QuareMex.PixelShader.Effects;
using Microsoft.Xna.Framework;
using Atom.Enemies.Enemy;
using FarseerPhysics.Common;

namespace Atom.Common
{
    /// <summary>
    /// Definizione degli effetti luce e particelle
    /// </summary>
    public class EffectDefinition
    {
        /// <summary>
        /// Effetto luce e particella per la bomba
        /// </summary>
        /// <param name="info">Dati</param>
        public void RaiseExplosion(MyTuple<Vector2, FixedArray2<Vector2>> info)
        {
            // Only the first of the two Item2 points decides where the effect appears.
            RaiseExplosion(info.Item2[0]);
        }

        /// <summary>
        /// Effetto luce e particella per la bomba
        /// </summary>
        /// <param name="position">Posizione dell'effetto</param>
        public void RaiseExplosion(Vector2 position)
        {
            // A single GetColor call feeds both the light and the particles below.
            var color = GetColor();

            // Larger than the 30 used for an atom death; it goes to the second cycle alongside 0f.
            float maxRadius = 50f;

            LightManagerAtom lights = GameManager2D.Instance.PixelShaderManager.LightsForAtom;

            // The light color fills both color values of the first cycle; this overload passes .5f
            // as the fourth argument where the enemy overload passes 1f.
            lights.ActiveLightPoint(position,
                new parametersForCustomCycleNew(true, BehaviorCustomCycle.NormalCycle, color.Item1, color.Item1, null, 0, 300, 600),
                new parametersForCustomCycleNew(true, BehaviorCustomCycle.NormalCycle, 0f, maxRadius, 300, 600),
                new parametersForCustomCycleNew(1f),
                new parametersForCustomCycleNew(.5f), 2 ,1);

            // The particle color tints the burst at the same position as the light.
            GameManager2D.Instance.GetParticleManager<Particle.ParticleManager>().AtomDead.AddParticles(position, color.Item2);
        }

        /// <summary>
        /// Effetto luce e particella per la morte dell'atomo
        /// </summary>
        /// <param name="enemy">Istanza nemico</param>
        public void RaiseExplosion(EnemyCommon enemy)
        {
            var color = GetColor();

            float maxRadius = 30f;

            LightManagerAtom lights = GameManager2D.Instance.PixelShaderManager.LightsForAtom;

            // Same light setup as the position overload apart from the radius of 30 and 1f in the
            // fourth argument.
            lights.ActiveLightPoint(enemy.GetPosition(),
                new parametersForCustomCycleNew(true, BehaviorCustomCycle.NormalCycle, color.Item1, color.Item1, null, 0, 300, 600),
                new parametersForCustomCycleNew(true, BehaviorCustomCycle.NormalCycle, 0f, maxRadius, 300, 600),
                new parametersForCustomCycleNew(1f),
                new parametersForCustomCycleNew(1f), 2, 1);

            GameManager2D.Instance.GetParticleManager<Particle.ParticleManager>().AtomDead.AddParticles(enemy.GetPosition(), color.Item2);

        }

        /// <summary>
        /// Ottiene il colore dei lampi di luce e l'effetto particella generato dalla morte di un atomo
        /// </summary>
        /// <returns>Colore dei lampi</returns>
        private MyTuple<Vector3, Color> GetColor()
        {
            // Both colors start with every component at zero, and each branch raises only the
            // channels it names; for example, a roll of 5 gives light (0.4, 0.2, 0.2) and particle
            // color (255, 130, 130).
            Vector3 lightColor;
            lightColor = new Vector3();

            Color explosionColor;
            explosionColor = new Color();

            // The branches handle 1 through 8; a value matching none of them returns both colors
            // still at zero.
            int randomColor = Utility.Random.Next(1, 9);

            if (randomColor == 1)
            {
                lightColor.X = 0.4f;
                explosionColor.R = 255;
            }
            else if (randomColor == 2)
            {
                lightColor.Y = 0.4f;
                explosionColor.G = 255;
            }
            else if (randomColor == 3)
            {
                // In cases 1, 2 and 4 to 8 a light channel of 0.4 pairs with 255 and 0.2 with 130
                // on the same channel, while this case pairs light (0.2, 0.4, 0) with particle
                // color (0, 130, 255).
                lightColor.X = 0.2f;
                lightColor.Y = 0.4f;
                explosionColor.G = 130;
                explosionColor.B = 255;
            }
            else if (randomColor == 4)
            {
                lightColor.X = 0.4f;
                lightColor.Y = 0.4f;
                explosionColor.G = 255;
                explosionColor.B = 255;
            }
            else if (randomColor == 5)
            {
                lightColor.X = 0.4f;
                lightColor.Y = 0.2f;
                lightColor.Z = 0.2f;
                explosionColor.R = 255;
                explosionColor.G = 130;
                explosionColor.B = 130;
            }
            else if (randomColor == 6)
            {
                lightColor.X = 0.4f;
                lightColor.Z = 0.4f;
                explosionColor.R = 255;
                explosionColor.B = 255;
            }
            else if (randomColor == 7)
            {
                lightColor.X = 0.4f;
                lightColor.Y = 0.4f;
                explosionColor.R = 255;
                explosionColor.G = 255;
            }
            else if (randomColor == 8)
            {
                lightColor.X = 0.4f;
                lightColor.Y = 0.2f;
                explosionColor.R = 255;
                explosionColor.G = 130;
            }

            // Item1 is the light color and Item2 the particle color, which is how the
            // RaiseExplosion overloads read them.
            return new MyTuple<Vector3, Color>(lightColor, explosionColor);
        }
    }
}
