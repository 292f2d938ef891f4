using FarseerPhysics;
using FarseerPhysics.Collision;
using FarseerPhysics.Dynamics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using QuareMex.Common;

namespace QuareMex.Support
{
    #region PhysicsManager
    public class PhysicsManager
    {
        #region Proprietà
        public float StepWorld { get; protected set; }       
        public World World { get; private set; }
        #endregion

        #region Costruttori
        public PhysicsManager(Vector2 gravity)
        {
            World = new World(gravity);
        }
        #endregion

        #region Metodi
        /// <summary>
        /// Avanza il mondo del tempo del frame (al massimo 1/30 di secondo), se il gioco non è finito
        /// (in pausa non lo chiama ComponentManager).
        /// </summary>
        public void UpdateWorld(GameTime gameTime)
        {
            // After game over the world is no longer stepped and StepWorld keeps its last value.
            if (GameManager2D.Instance.GameOver)
                return;
            // Caps the step at 1/30 s so a long frame can't move bodies too far at once: 0.1 s
            // elapsed still steps only 0.0333 s.
            StepWorld = System.Math.Min((float)gameTime.ElapsedGameTime.TotalSeconds, 1f / 30f);
            World.Step(StepWorld);
        }
        #endregion
    }
    #endregion
}
