using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace QuareMex.Particles.Base
{
    /// <summary>
    /// La base del gestore delle particelle di un gioco: crea i suoi ParticleComponent e li toglie a fine livello.
    /// </summary>
    public class ParticleManager
    {
        public ParticleManager(Game game)
        {
            Game = game;
            ListComponent = new List<ParticleComponent>();
        }

        protected Game Game { get; private set; }
        protected List<ParticleComponent> ListComponent { get; private set; }

        /// <summary>
        /// The base version does nothing.
        /// </summary>
        public virtual void ArrangeParticles(params int[] drawOrders)
        {
        }

        public void ResetParticles()
        {
            for (int i = 0; i < ListComponent.Count; i++)
            {
                // The component is removed from the game before it is disposed, so the game no
                // longer calls Update or Draw on it.
                Game.Components.Remove(ListComponent[i]);
                ListComponent[i].Dispose();
            }
            // The list is emptied so the disposed components are not removed or disposed a second
            // time.
            ListComponent.Clear();
        }
    }
}
