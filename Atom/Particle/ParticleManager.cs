/*
 * Extends the library particle manager with five named particle systems that ArrangeParticles
 * builds, groups into one ParticleComponent and registers with both the manager's list and the
 * game's components. The fields stay null until ArrangeParticles runs, so it must be called first.
 */
#region Using directive
using System.Threading;
using QuareMex.Particles.Base;
using QuareMex.Support;
using QuareMex.Threading;
using Atom.Particle.Particles;
using Microsoft.Xna.Framework;
#endregion

namespace Atom.Particle
{
    public class ParticleManager : QuareMex.Particles.Base.ParticleManager
    {
        #region Component
        public ParticleEsplosioneStella EsplosioneStella;
        public ParticleGoldAtom GoldAtom;
        public ParticleBullet ImpattoBullet;
        public ParticleGoldAtomDead GoldAtomDead;
        public ParticleAtomDead AtomDead;
        #endregion

        public ParticleManager(Game game)
            : base(game)
        {

        }

        /// <summary>
        /// Only drawOrders[0] is read, as the component's draw order; an empty array makes that
        /// index throw.
        /// </summary>
        public override void ArrangeParticles(params int[] drawOrders)
        {
            // Gestione delle particle
            ThreadStart threadDrawParticle = delegate
            {
                GameManager2D.Instance.AppendInfoDebug("Particle Manager");
                // Assegno l'oggetto sparticle
                EsplosioneStella = new ParticleEsplosioneStella(Game, 10);
                GoldAtom = new ParticleGoldAtom(Game, 1);
                ImpattoBullet = new ParticleBullet(Game, 12);
                GoldAtomDead = new ParticleGoldAtomDead(Game, 1);

                AtomDead = new ParticleAtomDead(Game, 20);

                ParticleComponent p = new ParticleComponent(Game, true);
                p.ListParticleSystem.Add(EsplosioneStella);
                p.ListParticleSystem.Add(GoldAtom);
                p.ListParticleSystem.Add(ImpattoBullet);
                p.ListParticleSystem.Add(GoldAtomDead);
                p.ListParticleSystem.Add(AtomDead);
                p.DrawOrder = drawOrders[0];
                // Each call builds a new component and adds it to both lists, replacing the five
                // fields.
                ListComponent.Add(p);
                Game.Components.Add(p);


            };
            // The delegate runs directly on the calling thread, so every system exists once this
            // returns.
            threadDrawParticle();

        }
    }
}
