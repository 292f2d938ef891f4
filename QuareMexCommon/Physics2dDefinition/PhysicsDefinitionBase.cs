using FarseerPhysics.Common;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Dynamics.Contacts;
using Microsoft.Xna.Framework;
using QuareMex.Common;

namespace QuareMex.Physics2dDefinition
{
    /// <summary>
    /// Base for physics setups: the overloads do nothing here and subclasses pick which to
    /// override.
    /// </summary>
    public abstract class PhysicsDefinitionBase
    {
        /// <summary>
        /// Metodo per settare interamente le caratteristiche di fisica ad un body.
        /// </summary>
        /// <param name="body">Oggetto della fisica dinamica del gioco rapportato alla textures.</param>
        public void SetPhysicsProperty(Body body, object model)
        {
            // The short form always passes a null tag.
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
            // Default accepts every contact. Returning false from an override rejects that
            // collision.
            return true;
        }

        /// <summary>
        /// Un body è del modello T1 e l'altro del modello T2, in qualunque ordine.
        /// </summary>
        protected bool CheckModels<T1, T2>(Fixture fixtureA, Fixture fixtureB)
        {
            // Tries both orders because the physics engine gives no fixed order for the two
            // fixtures.
            return CheckModelsForceOrder<T1, T2>(fixtureA, fixtureB) || CheckModelsForceOrder<T1, T2>(fixtureB, fixtureA);
        }

        /// <summary>
        /// Un body è del modello T e l'altro della categoria data, in qualunque ordine.
        /// </summary>
        protected bool CheckModels<T>(Fixture fixtureA, Fixture fixtureB, Category category)
        {
            // Same as above, with one side matched by collision category instead of model type.
            return CheckModelsForceOrder<T>(fixtureA, fixtureB, category) || CheckModelsForceOrder<T>(fixtureB, fixtureA, category);
        }

        /// <summary>
        /// Il body della prima fixture è del modello T1, quello della seconda del modello T2.
        /// </summary>
        protected bool CheckModelsForceOrder<T1, T2>(Fixture fixtureA, Fixture fixtureB)
        {
            return fixtureA.Body.UserData is T1 && fixtureB.Body.UserData is T2;
        }

        protected bool CheckModelsForceOrder<T>(Fixture fixtureA, Fixture fixtureB, Category category)
        {
            // Plain equality: a fixture whose CollisionCategories holds more flags than category
            // does not match.
            return fixtureA.Body.UserData is T && fixtureB.CollisionCategories == category;
        }

        protected T GetModel<T>(Fixture fixtureA, Fixture fixtureB)
        {
            // Cast of the body chosen by GetBody. Throws if that body's UserData is not T, and
            // yields null or default when it is null.
            return (T)GetBody<T>(fixtureA, fixtureB).UserData;
        }

        protected Body GetBody<T>(Fixture fixtureA, Fixture fixtureB)
        {
            // No check on the second body: if fixtureA does not hold a T, fixtureB's body is
            // returned anyway. Call after CheckModels. If both hold a T, fixtureA wins.
            return fixtureA.Body.UserData is T ? fixtureA.Body : fixtureB.Body;
        }

        /// <summary>
        /// La normale del contatto (dalla fixture A alla B del contatto) e i punti di contatto nel mondo.
        /// </summary>
        protected MyTuple<Vector2, FixedArray2<Vector2>> GetNormalAndPointsContact(Contact contact)
        {
            Vector2 normal;
            FixedArray2<Vector2> points;
            // The array always holds two points, but only the first Manifold.PointCount entries
            // are meaningful.
            contact.GetWorldManifold(out normal, out points);
            return new MyTuple<Vector2, FixedArray2<Vector2>>(normal, points);
        }
    }
}
