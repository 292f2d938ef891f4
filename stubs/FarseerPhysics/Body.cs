// Stand-in for Farseer Physics 3.3 (not served by any registry): own code written from the game's calls.
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using FarseerPhysics.Dynamics.Contacts;
using FarseerPhysics.Dynamics.Joints;

namespace FarseerPhysics.Dynamics
{
    [Flags]
    public enum Category
    {
        None = 0,
        All = int.MaxValue,
        Cat1 = 1 << 0, Cat2 = 1 << 1, Cat3 = 1 << 2, Cat4 = 1 << 3, Cat5 = 1 << 4, Cat6 = 1 << 5,
        Cat7 = 1 << 6, Cat8 = 1 << 7, Cat9 = 1 << 8, Cat10 = 1 << 9, Cat11 = 1 << 10, Cat12 = 1 << 11,
        Cat13 = 1 << 12, Cat14 = 1 << 13, Cat15 = 1 << 14, Cat16 = 1 << 15, Cat17 = 1 << 16, Cat18 = 1 << 17,
        Cat19 = 1 << 18, Cat20 = 1 << 19, Cat21 = 1 << 20, Cat22 = 1 << 21, Cat23 = 1 << 22, Cat24 = 1 << 23,
        Cat25 = 1 << 24, Cat26 = 1 << 25, Cat27 = 1 << 26, Cat28 = 1 << 27, Cat29 = 1 << 28, Cat30 = 1 << 29,
        Cat31 = 1 << 30
    }

    public enum BodyType
    {
        Static,
        Kinematic,
        Dynamic
    }

    public delegate bool OnCollisionEventHandler(Fixture fixtureA, Fixture fixtureB, Contact contact);

    public delegate void OnSeparationEventHandler(Fixture fixtureA, Fixture fixtureB);

    public class Body : IDisposable
    {
        private static int nextId;

        internal readonly int Id;
        internal readonly List<Joint> joints = new List<Joint>();
        internal Vector2 position;
        internal float rotation;
        internal Vector2 linearVelocity;
        internal float angularVelocity;
        internal Vector2 force;
        internal float torque;
        internal float mass;
        internal float invMass;       // 0 unless Dynamic
        internal float invInertia;
        internal bool inWorld;
        internal bool removed;
        private float inertia;
        private BodyType bodyType = BodyType.Static;

        public Body(World world)
            : this(world, null)
        {
        }

        public Body(World world, object userData)
        {
            Id = System.Threading.Interlocked.Increment(ref nextId);
            FixtureList = new List<Fixture>();
            UserData = userData;
            Enabled = true;
            Awake = true;
            SleepingAllowed = true;
            World = world;
            if (world != null)
                world.AddBody(this);
        }

        public World World { get; private set; }
        public List<Fixture> FixtureList { get; private set; }
        public object UserData { get; set; }
        public bool IsDisposed { get; private set; }
        public bool IsBullet { get; set; }
        public bool IgnoreGravity { get; set; }

        // Bodies never sleep here: both flags are only stored.
        public bool SleepingAllowed { get; set; }
        public bool Awake { get; set; }

        // A disabled body is not simulated and has no contacts.
        public bool Enabled { get; set; }

        // Setting the position or the rotation teleports the body; the velocity is left alone.
        public Vector2 Position
        {
            get { return position; }
            set { position = value; }
        }

        public float Rotation
        {
            get { return rotation; }
            set { rotation = value; }
        }

        public Vector2 LinearVelocity
        {
            get { return linearVelocity; }
            set { if (bodyType != BodyType.Static) linearVelocity = value; }
        }

        public float AngularVelocity
        {
            get { return angularVelocity; }
            set { if (bodyType != BodyType.Static) angularVelocity = value; }
        }

        public BodyType BodyType
        {
            get { return bodyType; }
            set
            {
                if (bodyType == value)
                    return;
                bodyType = value;
                if (value == BodyType.Static)
                {
                    linearVelocity = Vector2.Zero;
                    angularVelocity = 0f;
                }
                force = Vector2.Zero;
                torque = 0f;
                ResetMass();
            }
        }

        // Only a Dynamic body has a mass; the inertia keeps its ratio to the mass.
        public float Mass
        {
            get { return mass; }
            set
            {
                if (bodyType != BodyType.Dynamic)
                    return;
                float newMass = value > 0f ? value : 1f;
                inertia *= newMass / mass;
                mass = newMass;
                invMass = 1f / mass;
                invInertia = inertia > 0f ? 1f / inertia : 0f;
            }
        }

        // The setters below apply to every fixture; the getters read the first one.
        public Category CollisionCategories
        {
            get { return FixtureList.Count > 0 ? FixtureList[0].CollisionCategories : Category.Cat1; }
            set { foreach (Fixture f in FixtureList) f.CollisionCategories = value; }
        }

        public Category CollidesWith
        {
            get { return FixtureList.Count > 0 ? FixtureList[0].CollidesWith : Category.All; }
            set { foreach (Fixture f in FixtureList) f.CollidesWith = value; }
        }

        public float Restitution
        {
            get { return FixtureList.Count > 0 ? FixtureList[0].Restitution : 0f; }
            set { foreach (Fixture f in FixtureList) f.Restitution = value; }
        }

        public float Friction
        {
            get { return FixtureList.Count > 0 ? FixtureList[0].Friction : 0.2f; }
            set { foreach (Fixture f in FixtureList) f.Friction = value; }
        }

        public event OnCollisionEventHandler OnCollision
        {
            add { foreach (Fixture f in FixtureList) f.OnCollision += value; }
            remove { foreach (Fixture f in FixtureList) f.OnCollision -= value; }
        }

        public event OnSeparationEventHandler OnSeparation
        {
            add { foreach (Fixture f in FixtureList) f.OnSeparation += value; }
            remove { foreach (Fixture f in FixtureList) f.OnSeparation -= value; }
        }

        public void ApplyForce(Vector2 force)
        {
            ApplyForce(force, position);
        }

        public void ApplyForce(Vector2 force, Vector2 point)
        {
            if (bodyType != BodyType.Dynamic)
                return;
            this.force += force;
            // Here the torque is taken about the body origin. Farseer takes it about the world
            // centre of mass, so the two agree only while the mass is centred on the origin.
            ApplyTorque(Cross(point - position, force));

            // A force applied in the middle of a Step (from a handler) still acts over the whole Step.
            if (inWorld && World.StepElapsed > 0f)
                linearVelocity += World.StepElapsed * invMass * force;
        }

        public void ApplyTorque(float torque)
        {
            if (bodyType != BodyType.Dynamic)
                return;
            this.torque += torque;
            if (inWorld && World.StepElapsed > 0f)
                angularVelocity += World.StepElapsed * invInertia * torque;
        }

        public Vector2 GetWorldPoint(Vector2 localPoint)
        {
            return position + Rotate(localPoint, rotation);
        }

        public Vector2 GetLocalPoint(Vector2 worldPoint)
        {
            return Rotate(worldPoint - position, -rotation);
        }

        // Removes the body from its world (deferred while the world steps); a second call does nothing.
        public void Dispose()
        {
            if (IsDisposed)
                return;
            IsDisposed = true;
            if (World != null)
                World.RemoveBody(this);
        }

        // True while the body takes part in the simulation.
        internal bool Active
        {
            get { return inWorld && !removed && Enabled; }
        }

        internal void AddFixture(Fixture fixture)
        {
            FixtureList.Add(fixture);
            ResetMass();
        }

        // Mass = density x area; the inertia is taken about the body origin, where every shape is centred.
        private void ResetMass()
        {
            mass = inertia = invMass = invInertia = 0f;
            if (bodyType != BodyType.Dynamic)
                return;
            foreach (Fixture f in FixtureList)
            {
                float m = f.Density * f.Area;
                mass += m;
                if (f.IsCircle)
                    inertia += 0.5f * m * f.Radius * f.Radius;
                else
                    inertia += m * (f.HalfSize.X * f.HalfSize.X + f.HalfSize.Y * f.HalfSize.Y) / 3f;
            }
            if (mass <= 0f)
                mass = 1f;
            invMass = 1f / mass;
            invInertia = inertia > 0f ? 1f / inertia : 0f;
        }

        internal static Vector2 Rotate(Vector2 v, float angle)
        {
            float c = MathF.Cos(angle);
            float s = MathF.Sin(angle);
            return new Vector2(c * v.X - s * v.Y, s * v.X + c * v.Y);
        }

        internal static Vector2 Cross(float w, Vector2 r)
        {
            return new Vector2(-w * r.Y, w * r.X);
        }

        internal static float Cross(Vector2 a, Vector2 b)
        {
            return a.X * b.Y - a.Y * b.X;
        }
    }
}
