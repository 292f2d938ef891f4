// Stand-in for Farseer Physics 3.3 (not served by any registry): own code written from the game's calls.
using Microsoft.Xna.Framework;
using FarseerPhysics.Collision;

namespace FarseerPhysics.Dynamics
{
    // A fixture is a circle or a box centred on the origin of its body.
    public class Fixture
    {
        private static int nextId;

        internal readonly int Id;
        internal readonly bool IsCircle;
        internal readonly float Radius;
        internal readonly Vector2 HalfSize;
        internal readonly float Density;
        internal readonly float Area;
        internal readonly bool IsDegenerate;    // zero-size shapes never touch anything
        internal AABB Box;                      // broadphase bounds of the current pass

        public OnCollisionEventHandler OnCollision;
        public OnSeparationEventHandler OnSeparation;

        internal Fixture(Body body, bool isCircle, float radius, Vector2 halfSize, float density)
        {
            Id = System.Threading.Interlocked.Increment(ref nextId);
            Body = body;
            IsCircle = isCircle;
            Radius = radius;
            HalfSize = halfSize;
            Density = density;
            Area = isCircle ? MathHelper.Pi * radius * radius : 4f * halfSize.X * halfSize.Y;
            IsDegenerate = isCircle ? !(radius > 0f) : !(halfSize.X > 0f && halfSize.Y > 0f);
            CollisionCategories = Category.Cat1;
            CollidesWith = Category.All;
            Friction = 0.2f;
            body.AddFixture(this);
        }

        public Body Body { get; private set; }
        public Category CollisionCategories { get; set; }
        public Category CollidesWith { get; set; }
        public float Restitution { get; set; }
        public float Friction { get; set; }
        public object UserData { get; set; }

        // A sensor reports contacts but is never pushed.
        public bool IsSensor { get; set; }
    }
}
