// Stand-in for Farseer Physics 3.3 (not served by any registry): own code written from the game's calls.
using Microsoft.Xna.Framework;
using FarseerPhysics.Common;

namespace FarseerPhysics.Dynamics.Contacts
{
    // A pair of overlapping fixtures. FixtureA is the box in box-circle pairs, otherwise the fixture of the older body.
    public class Contact
    {
        public Fixture FixtureA;
        public Fixture FixtureB;

        // False when the handlers refused the contact: no physical response.
        public bool Enabled;

        internal bool touching;
        internal int refusedStep = -1;
        internal int seenPass;
        internal Vector2 normal;
        internal Vector2 point;
        internal float targetSpeed;
        internal float impulse;

        internal Contact(Fixture fixtureA, Fixture fixtureB)
        {
            FixtureA = fixtureA;
            FixtureB = fixtureB;
        }

        public bool IsTouching()
        {
            return touching;
        }

        // Normal: unit vector from FixtureA to FixtureB; points[0] (and points[1]) a world point between the shapes.
        public void GetWorldManifold(out Vector2 normal, out FixedArray2<Vector2> points)
        {
            normal = this.normal;
            points = new FixedArray2<Vector2> { Value0 = point, Value1 = point };
        }
    }
}
