using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using QuareMex.Common;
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
        protected ParticleSystem(Game game, int howManyEffects, bool initialize)
        {
            // Stored before InitializeAll runs, because Initialize sizes the pool from it.
            this.howManyEffects = howManyEffects;
            // Passing false lets a subclass set its own fields first and call InitializeAll later.
            if (initialize) InitializeAll();
        }
        protected void InitializeAll()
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

        /// <summary>
        /// Proprietà relativa al blending con cui si disegnano le particelle.
        /// </summary>
        protected BlendState blendState;
        Texture2D texture;
        Vector2 origin;

        protected virtual void Initialize()
        {
            // The constants must be set before the pool is built, because its size depends on
            // maxNumParticles.
            InitializeConstants();
            // Room for howManyEffects bursts of the largest size. With 3 effects and 20 particles,
            // the pool holds 60 particles.
            particles = new Particle[howManyEffects * maxNumParticles];
            freeParticles = new Queue<Particle>(particles.Length);
            for (int i = 0; i < particles.Length; i++)
            {
                particles[i] = new Particle();
                // Every particle starts in the free queue. After this no particles are allocated;
                // they are only reused.
                freeParticles.Enqueue(particles[i]);
            }
        }

        protected virtual void LoadContent()
        {
            // textureFilename must already be set by InitializeConstants.
            texture = GameManager2D.Instance.Content.Load<Texture2D>(textureFilename);
            // The origin is the texture centre, so rotation and scale pivot on the middle. A 64×32
            // texture gives (32, 16).
            origin = new Vector2(texture.Width / 2f, texture.Height / 2f);
        }

        public void AddParticles(Vector2 where, object tag)
        {
            AddParticles(where, Color.White, tag);
        }

        /// <summary>
        /// Emette da minNumParticles a maxNumParticles particelle in where, nel mondo.
        /// </summary>
        public void AddParticles(Vector2 where, Color color, object tag)
        {
            int numParticles = Utility.Random.Next(minNumParticles, maxNumParticles);
            // When the pool runs out, the rest of the burst is silently dropped.
            for (int i = 0; i < numParticles && freeParticles.Count > 0; i++)
            {
                // Velocity and acceleration share one direction, so a negative acceleration slows
                // a particle along its own line.
                Vector2 direction = PickRandomDirection(tag);
                float velocity = Utility.RandomBetween(minInitialSpeed, maxInitialSpeed);
                float acceleration = Utility.RandomBetween(minAcceleration, maxAcceleration);
                freeParticles.Dequeue().Initialize(where, direction * velocity, direction * acceleration,
                    Utility.RandomBetween(minLifetime, maxLifetime), Utility.RandomBetween(minScale, maxScale),
                    Utility.RandomBetween(minRotationSpeed, maxRotationSpeed), color, tag);
            }
        }

        /// <summary>
        /// Returns a unit vector. The tag is passed so an override can bias the direction.
        /// </summary>
        protected virtual Vector2 PickRandomDirection(object tag)
        {
            float angle = Utility.RandomBetween(0, MathHelper.TwoPi);
            return new Vector2((float)Math.Cos(angle), (float)Math.Sin(angle));
        }

        public override void Update(GameTime gameTime)
        {
            // dt is in seconds, so all speeds and lifetimes are per second.
            float dt = (float)gameTime.ElapsedGameTime.TotalSeconds;
            for (int i = 0; i < particles.Length; i++)
            {
                if (!particles[i].Active)
                    continue;
                particles[i].Update(dt);
                // A particle returns to the queue only on the frame it expires. Inactive particles
                // are skipped above, so none is queued twice.
                if (!particles[i].Active)
                    freeParticles.Enqueue(particles[i]);
            }
        }

        /// <summary>
        /// Disegna nel mondo: la scala moltiplica i pixel della texture in unità del mondo; le particelle appaiono e svaniscono.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            float pixels = Utility.GetScalaScreen();
            GameManager2D.Instance.BeginSpriteBatchWorld(SpriteSortMode.Deferred, blendState);
            for (int i = 0; i < particles.Length; i++)
            {
                Particle p = particles[i];
                if (!p.Active)
                    continue;
                // Goes from 0 at birth to just under 1.
                float normalizedLifetime = p.TimeSinceStart / p.Lifetime;
                // A parabola: 0 at birth, 1 at half life, back to 0 at the end. At 0.25 the alpha
                // is 0.75.
                float alpha = 4 * normalizedLifetime * (1 - normalizedLifetime);
                // The size grows from 75% to 100% of Scale over the particle's life, then is
                // converted from world units to pixels.
                float scale = p.Scale * (.75f + .25f * normalizedLifetime) * pixels;
                GameManager2D.Instance.SpriteBatch.Draw(texture, Utility.ToScreenCoordinates(p.Position), null, p.Color * alpha,
                    p.Rotation, origin, scale, SpriteEffects.None, 0f);
            }
            GameManager2D.Instance.EndSpriteBatch();
        }

        /// <summary>
        /// Afterwards Update and Draw find no particles, and AddParticles emits nothing because the
        /// queue is empty.
        /// </summary>
        public void Dispose()
        {
            freeParticles.Clear();
            particles = new Particle[0];
        }
    }
}
