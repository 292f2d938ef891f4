using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using QuareMex.Support;

namespace QuareMex.Particles.Base
{
    /// <summary>
    /// Particle system.
    /// </summary>
    public abstract partial class ParticleSystem : BaseUpdateableDrawable, IDisposable
    {
        /// <summary>
        /// Ordine di disegno per il blending alpha.
        /// </summary>
        public const int AlphaBlendDrawOrder = 2;
        /// <summary>
        /// Ordine di disegno per il blending additivo.
        /// </summary>
        public const int AdditiveDrawOrder = 3;
        /// <summary>
        /// Variabile di quanti effetti attivi ci potranno essere.
        /// </summary>
        private int howManyEffects;

        /// <summary>
        /// Variabile array di particelle in memoria.
        /// </summary>
        private Particle[] particles;

        /// <summary>
        /// Variabile di lista in coda delle liste free.
        /// </summary>
        private System.Collections.Generic.Queue<Particle> freeParticles;

        /// <summary>
        /// Proprietà relativa alla variabile float di minimo delle particelle.
        /// </summary>
        protected int minNumParticles;
        /// <summary>
        /// Proprietà relativa alla variabile int da impostare di massimo delle particelle.
        /// </summary>
        protected int maxNumParticles;
        /// <summary>
        /// Proprietà relativa alla variabile string da impostare del nome file di texture.
        /// </summary>
        protected string textureFilename;

        /// <summary>
        /// Proprietà relativa alla variabile float di minimo della velocità iniziale delle particelle.
        /// </summary>
        protected float minInitialSpeed;
        /// <summary>
        /// Proprietà relativa alla variabile float di massino della velocità iniziale delle particelle.
        /// </summary>
        protected float maxInitialSpeed;

        /// <summary>
        /// Proprietà relativa alla variabile float di minimo dell'accelerazione delle particelle.
        /// </summary>
        protected float minAcceleration;
        /// <summary>
        /// Proprietà relativa alla variabile float di massimo dell'accelerazione delle particelle.
        /// </summary>
        protected float maxAcceleration;

        /// <summary>
        /// Proprietà relativa alla variabile float di minimo della velocità di rotazione delle particelle.
        /// </summary>
        protected float minRotationSpeed;
        /// <summary>
        /// Proprietà relativa alla variabile float di massimo della velocità di rotazione delle particelle.
        /// </summary>
        protected float maxRotationSpeed;

        /// <summary>
        /// Proprietà relativa alla variabile float di minimo della longevità delle particelle.
        /// </summary>
        protected float minLifetime;
        /// <summary>
        /// Proprietà relativa alla variabile float di massimo della longevità delle particelle.
        /// </summary>
        protected float maxLifetime;

        /// <summary>
        /// Proprietà relativa alla variabile float di minimo si scala delle particelle.
        /// </summary>
        protected float minScale;
        /// <summary>
        /// Proprietà relativa alla variabile float di massimo si scala delle particelle.
        /// </summary>
        protected float maxScale;

        /// <summary>
        /// Subclasses should override InitializeConstants and just set values
        /// the various parameters they should use.
        /// </summary>
        protected abstract void InitializeConstants();

        /// <summary>
        /// Construct the particle system.
        /// </summary>
        /// <param name="game">Gioco di appartenenza.</param>
        /// <param name="howManyEffects">Numeri di effetti.</param>
        protected ParticleSystem(Game game, int howManyEffects)
            : this(game, howManyEffects, true)
        {
        }
        /// <summary>
        /// Construct the particle system.
        /// </summary>
        /// <param name="game">Gioco di appartenenza.</param>
        /// <param name="howManyEffects">Numeri di effetti.</param>
        protected ParticleSystem(Game game, int howManyEffects, bool inizialize)
        {
            this.howManyEffects = howManyEffects;
            if (inizialize) InizializeAll();
        }
        protected void InizializeAll()
        {
            // Initialize must be called while graphics resources are still
            // available.
            Initialize();

            // Load the particle texture, and other content.
            LoadContent();
        }
        public void AddParticles(Vector2 where)
        {
            AddParticles(where, null);
        }
        public void AddParticles(Vector2 where, Color color)
        {
            AddParticles(where, color, null);
        }
    }
}
