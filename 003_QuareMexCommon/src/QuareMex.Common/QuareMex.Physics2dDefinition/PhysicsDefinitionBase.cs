using FarseerPhysics.Dynamics;
using Microsoft.Xna.Framework;

namespace QuareMex.Physics2dDefinition
{
    public abstract class PhysicsDefinitionBase
    {
        /// <summary>
        /// Metodo per settare interamente le caratteristiche di fisica ad un body.
        /// </summary>
        /// <param name="body">Oggetto della fisica dinamica del gioco rapportato alla textures.</param>
        public void SetPhysicsProperty(Body body, object model)
        {
            SetPhysicsProperty(body, model, null);
        }
        /// <summary>
        /// Metodo per settare interamente le caratteristiche di fisica ad un body.
        /// Con aggiunta del tag.
        /// </summary>
        /// <param name="body">Oggetto della fisica dinamica del gioco rapportato alla textures.</param>
        /// <param name="tag">Tag da associare al body.</param>
        public virtual void SetPhysicsProperty(Body body, object model, object tag)
        {
        }
        /// <summary>
        /// Metodo per settare interamente le caratteristiche di fisica ad un body.
        /// </summary>
        /// <param name="body">Oggetto della fisica dinamica del gioco rapportato alla textures.</param>
        /// <param name="category">Categoria di collisione.</param>
        public virtual void SetPhysicsProperty(Body body, Category category)
        {
        }

        /// <summary>
        /// Metodo di ondizionamento in caso di collisione del corpo.
        /// </summary>
        /// <param name="fixtureA">Prima fixture che partecipa alla collisione</param>
        /// <param name="fixtureB">Seconda fixture che partecipa alla collisione.</param>
        /// <param name="contact">Informazioni riguardo la collisione, come ad esempio punto d'urto.</param> 
        /// <returns>Torna a false se rifiuta la collisione, true vice versa.</returns>
        public virtual bool Body_OnCollision(FarseerPhysics.Dynamics.Fixture fixtureA, FarseerPhysics.Dynamics.Fixture fixtureB, FarseerPhysics.Dynamics.Contacts.Contact contact)
        {
            return true;
        }
    }
}
