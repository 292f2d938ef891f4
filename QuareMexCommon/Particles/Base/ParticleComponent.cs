using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using QuareMex.Config;
using QuareMex.Support;
using QuareMex.Input.MultiTouch;
using QuareMex.Component;
using QuareMex.Camera2D;
using Microsoft.Xna.Framework.Input.Touch;

namespace QuareMex.Particles.Base
{
    //A component for maniging all resources for our particle systems. 
    //It also draws all the particle systems in one call. 
    //Using a component like this makes it easier to add a large number of particle
    //systems to the game, since we don't have to load or draw each one individually in the Game class.
    public class ParticleComponent : DrawableGameComponent
    {        
        // COSTRUTTORE //
        public ParticleComponent(Game game, bool multithread)
            : base(game)
        {
            // The flag is only stored here.
            Multithread = multithread;
            ListParticleSystem = new List<ParticleSystem>();
        }

        // METODI //
        public override void Update(GameTime gameTime)
        {
            // Count is read again on every pass, so a system added during the loop is still
            // updated this frame.
            for (int i = 0; i < ListParticleSystem.Count; i++)
                ListParticleSystem[i].Update(gameTime);
            base.Update(gameTime);
        }

        public override void Draw(GameTime gameTime)
        {
            // Systems draw in list order, so later ones appear on top.
            for (int i = 0; i < ListParticleSystem.Count; i++)
                ListParticleSystem[i].Draw(gameTime);
            base.Draw(gameTime);
        }

        protected override void Dispose(bool disposing)
        {
            // The component owns its systems. It disposes each one and empties the list.
            for (int i = 0; i < ListParticleSystem.Count; i++)
                ListParticleSystem[i].Dispose();
            ListParticleSystem.Clear();
            base.Dispose(disposing);
        }

        // PROPRIETA //
        public bool Multithread { get; private set; }
        public int IndexThread { get; private set; }
        public List<ParticleSystem> ListParticleSystem { get; protected set; }               
    }
}
