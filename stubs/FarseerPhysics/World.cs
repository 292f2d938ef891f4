// Stand-in for Farseer Physics 3.3 (not served by any registry): own code written from the game's calls.
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using FarseerPhysics.Collision;
using FarseerPhysics.Dynamics.Contacts;
using FarseerPhysics.Dynamics.Joints;

namespace FarseerPhysics.Dynamics
{
    // Each Step is cut into substeps; a substep takes out removed bodies, finds contacts and runs the handlers,
    // integrates forces, solves contacts and joints on the velocities, moves the bodies and corrects positions.
    public class World
    {
        private static readonly Comparison<Fixture> ByLowerX = (x, y) => x.Box.LowerBound.X.CompareTo(y.Box.LowerBound.X);

        // Guards body add/remove, Step and Clear (bodies may be created from a loading thread); the factories
        // hold it while they build a body, so that a Step never sees a half-built one.
        internal readonly object Sync = new object();
        private readonly List<Body> bodies = new List<Body>();
        private readonly List<Body> bodiesToAdd = new List<Body>();
        private readonly List<Body> bodiesToRemove = new List<Body>();
        private readonly List<Joint> joints = new List<Joint>();
        private readonly Dictionary<long, Contact> contacts = new Dictionary<long, Contact>();
        private readonly List<Contact> activeContacts = new List<Contact>();
        private readonly List<Contact> separated = new List<Contact>();
        private readonly List<Fixture> proxies = new List<Fixture>();
        private int stepCount;
        private int passCount;

        public World(Vector2 gravity)
        {
            Gravity = gravity;
        }

        public Vector2 Gravity { get; set; }

        // True while Step runs: bodies removed then leave before the next substep.
        public bool IsLocked { get; private set; }

        // Part of the current Step already integrated when a handler runs (see Body.ApplyForce).
        internal float StepElapsed { get; private set; }

        internal void AddBody(Body body)
        {
            lock (Sync)
                bodiesToAdd.Add(body);
        }

        // Safe inside a handler; a second call does nothing.
        public void RemoveBody(Body body)
        {
            if (body == null)
                return;
            lock (Sync)
            {
                if (body.removed || body.World != this)
                    return;
                body.removed = true;
                bodiesToRemove.Add(body);
                if (!IsLocked)
                    ProcessRemovals();
            }
        }

        public void AddJoint(Joint joint)
        {
            lock (Sync)
            {
                if (joint.inWorld)
                    return;
                joint.inWorld = true;
                joints.Add(joint);
                joint.BodyA.joints.Add(joint);
                if (joint.BodyB != null)
                    joint.BodyB.joints.Add(joint);
            }
        }

        public void RemoveJoint(Joint joint)
        {
            lock (Sync)
            {
                if (!joint.inWorld)
                    return;
                joint.inWorld = false;
                joints.Remove(joint);
                joint.BodyA.joints.Remove(joint);
                if (joint.BodyB != null)
                    joint.BodyB.joints.Remove(joint);
            }
        }

        // Removes every body, joint and contact. Safe inside a handler too: every body is flagged as removed.
        public void Clear()
        {
            lock (Sync)
            {
                foreach (List<Body> list in new[] { bodies, bodiesToAdd, bodiesToRemove })
                {
                    foreach (Body b in list)
                    {
                        b.removed = true;
                        b.inWorld = false;
                        b.joints.Clear();
                    }
                    list.Clear();
                }
                foreach (Joint j in joints)
                    j.inWorld = false;
                joints.Clear();
                contacts.Clear();
                activeContacts.Clear();
            }
        }

        public void Step(float dt)
        {
            lock (Sync)
            {
                foreach (Body b in bodiesToAdd)
                {
                    if (!b.removed)
                    {
                        b.inWorld = true;
                        bodies.Add(b);
                    }
                }
                bodiesToAdd.Clear();
                ProcessRemovals();
                if (!(dt > 0f))
                    return;
                stepCount++;
                IsLocked = true;
                try
                {
                    // Dynamic bodies move at most MaxTranslation per Step: cut the Step so that nobody moves
                    // more than about one unit per substep (walls are one unit thick).
                    float maxMove = Settings.MaxTranslation;
                    foreach (Body b in bodies)
                    {
                        if (b.BodyType == BodyType.Kinematic)
                            maxMove = Math.Max(maxMove, b.linearVelocity.Length() * dt);
                    }
                    int n = (int)Math.Ceiling(Math.Max(maxMove / Settings.MaxSubstepTranslation, dt / Settings.MaxSubstepTime));
                    n = Math.Clamp(n, 1, Settings.MaxSubsteps);
                    float h = dt / n;
                    for (int k = 0; k < n; k++)
                    {
                        ProcessRemovals();
                        StepElapsed = k * h;
                        Collide();
                        StepElapsed = 0f;
                        SolveVelocities(h);
                        IntegratePositions(h, dt);
                        SolvePositions();
                    }
                    foreach (Body b in bodies)
                    {
                        b.force = Vector2.Zero;
                        b.torque = 0f;
                    }
                }
                finally
                {
                    StepElapsed = 0f;
                    IsLocked = false;
                }
                ProcessRemovals();
            }
        }

        // Takes out the removed bodies with their joints; their contacts go at the next Collide, without callbacks.
        private void ProcessRemovals()
        {
            if (bodiesToRemove.Count == 0)
                return;
            foreach (Body b in bodiesToRemove)
            {
                bodies.Remove(b);
                bodiesToAdd.Remove(b);
                b.inWorld = false;
                for (int i = b.joints.Count - 1; i >= 0; i--)
                    RemoveJoint(b.joints[i]);
            }
            bodiesToRemove.Clear();
        }

        // Finds the overlapping pairs (sort and sweep on X), updates the contacts and runs the handlers.
        private void Collide()
        {
            passCount++;
            proxies.Clear();
            foreach (Body b in bodies)
            {
                if (!b.Active)
                    continue;
                foreach (Fixture f in b.FixtureList)
                {
                    if (!f.IsDegenerate)
                    {
                        f.Box = Narrowphase.ComputeAABB(f);
                        proxies.Add(f);
                    }
                }
            }
            proxies.Sort(ByLowerX);
            for (int i = 0; i < proxies.Count; i++)
            {
                Fixture p = proxies[i];
                for (int j = i + 1; j < proxies.Count && proxies[j].Box.LowerBound.X <= p.Box.UpperBound.X; j++)
                {
                    Fixture q = proxies[j];
                    if (q.Box.LowerBound.Y > p.Box.UpperBound.Y || q.Box.UpperBound.Y < p.Box.LowerBound.Y || !ShouldCollide(p, q))
                        continue;

                    // Box before circle, otherwise the older body first.
                    if (p.IsCircle != q.IsCircle ? p.IsCircle : p.Body.Id > q.Body.Id)
                        UpdateContact(q, p);
                    else
                        UpdateContact(p, q);
                }
            }

            // Contacts not seen in this pass have ended: OnSeparation if they were touching, unless a body left.
            activeContacts.Clear();
            separated.Clear();
            foreach (KeyValuePair<long, Contact> pair in contacts)
            {
                Contact c = pair.Value;
                bool alive = c.FixtureA.Body.Active && c.FixtureB.Body.Active;
                if (alive && c.seenPass == passCount)
                {
                    if (c.touching && c.Enabled && !c.FixtureA.IsSensor && !c.FixtureB.IsSensor)
                        activeContacts.Add(c);
                    continue;
                }
                contacts.Remove(pair.Key);
                if (alive && c.touching)
                    separated.Add(c);
            }
            foreach (Contact c in separated)
            {
                c.touching = false;
                if (c.FixtureA.OnSeparation != null)
                    c.FixtureA.OnSeparation(c.FixtureA, c.FixtureB);
                if (c.FixtureB.OnSeparation != null)
                    c.FixtureB.OnSeparation(c.FixtureB, c.FixtureA);
            }
        }

        private static bool ShouldCollide(Fixture fa, Fixture fb)
        {
            Body a = fa.Body;
            Body b = fb.Body;
            if (a == b || !a.Active || !b.Active || (a.BodyType != BodyType.Dynamic && b.BodyType != BodyType.Dynamic))
                return false;
            if ((fa.CollidesWith & fb.CollisionCategories) == 0 || (fa.CollisionCategories & fb.CollidesWith) == 0)
                return false;
            foreach (Joint j in a.joints)
            {
                if (!j.CollideConnected && (j.BodyA == b || j.BodyB == b))
                    return false;
            }
            return true;
        }

        private void UpdateContact(Fixture fa, Fixture fb)
        {
            Vector2 normal;
            float depth;
            Vector2 point;
            if (!Narrowphase.Collide(fa, fb, out normal, out depth, out point))
                return;
            long key = fa.Id < fb.Id ? ((long)fa.Id << 32) | (uint)fb.Id : ((long)fb.Id << 32) | (uint)fa.Id;
            Contact c;
            if (!contacts.TryGetValue(key, out c))
            {
                c = new Contact(fa, fb);
                contacts.Add(key, c);
            }
            c.seenPass = passCount;
            c.normal = normal;
            c.point = point;

            // Begin touching: A's handler, then B's; the last answer wins. A refused contact stops touching
            // and is asked again at the next Step (not at the next substep) while the shapes overlap.
            if (c.touching || c.refusedStep == stepCount)
                return;
            c.touching = true;
            c.Enabled = true;
            if (c.FixtureA.OnCollision != null)
                c.Enabled = c.FixtureA.OnCollision(c.FixtureA, c.FixtureB, c);
            if (c.FixtureB.OnCollision != null)
                c.Enabled = c.FixtureB.OnCollision(c.FixtureB, c.FixtureA, c);
            if (!c.Enabled)
            {
                c.touching = false;
                c.refusedStep = stepCount;
            }
        }

        // Forces and gravity, then contact impulses along the normal (restitution = max of the two, only
        // above the velocity threshold) and the joints.
        private void SolveVelocities(float h)
        {
            foreach (Body b in bodies)
            {
                if (b.Active && b.BodyType == BodyType.Dynamic)
                {
                    b.linearVelocity += h * (b.invMass * b.force + (b.IgnoreGravity ? Vector2.Zero : Gravity));
                    b.angularVelocity += h * b.invInertia * b.torque;
                }
            }
            foreach (Contact c in activeContacts)
            {
                float vn = Vector2.Dot(c.FixtureB.Body.linearVelocity - c.FixtureA.Body.linearVelocity, c.normal);
                float e = Math.Max(c.FixtureA.Restitution, c.FixtureB.Restitution);
                c.targetSpeed = -vn > Settings.VelocityThreshold ? -e * vn : 0f;
                c.impulse = 0f;
            }
            for (int it = 0; it < Settings.VelocityIterations; it++)
            {
                foreach (Contact c in activeContacts)
                {
                    Body a = c.FixtureA.Body;
                    Body b = c.FixtureB.Body;
                    float m = a.invMass + b.invMass;
                    if (m <= 0f)
                        continue;
                    float vn = Vector2.Dot(b.linearVelocity - a.linearVelocity, c.normal);
                    float total = Math.Max(c.impulse + (c.targetSpeed - vn) / m, 0f);
                    Vector2 impulse = (total - c.impulse) * c.normal;
                    c.impulse = total;
                    a.linearVelocity -= a.invMass * impulse;
                    b.linearVelocity += b.invMass * impulse;
                }
                foreach (Joint j in joints)
                {
                    if (j.IsActive)
                        j.Solve(false);
                }
            }
        }

        private void IntegratePositions(float h, float dt)
        {
            foreach (Body b in bodies)
            {
                if (!b.Active || b.BodyType == BodyType.Static)
                    continue;
                if (b.BodyType == BodyType.Dynamic)
                {
                    // The clamps scale the velocity itself, so a too fast body stays slower.
                    float move = b.linearVelocity.Length() * dt;
                    if (move > Settings.MaxTranslation)
                        b.linearVelocity *= Settings.MaxTranslation / move;
                    float turn = Math.Abs(b.angularVelocity * dt);
                    if (turn > Settings.MaxRotation)
                        b.angularVelocity *= Settings.MaxRotation / turn;
                }
                b.position += h * b.linearVelocity;
                b.rotation += h * b.angularVelocity;
            }
        }

        // Pushes penetrating bodies apart and corrects the joints: positions only, no velocity is derived.
        private void SolvePositions()
        {
            for (int it = 0; it < Settings.PositionIterations; it++)
            {
                foreach (Contact c in activeContacts)
                {
                    Body a = c.FixtureA.Body;
                    Body b = c.FixtureB.Body;
                    float m = a.invMass + b.invMass;
                    Vector2 normal;
                    float depth;
                    Vector2 point;
                    if (m <= 0f || !Narrowphase.Collide(c.FixtureA, c.FixtureB, out normal, out depth, out point) || depth <= Settings.LinearSlop)
                        continue;
                    Vector2 shift = normal * (0.5f * (depth - Settings.LinearSlop) / m);
                    a.position -= a.invMass * shift;
                    b.position += b.invMass * shift;
                }
                foreach (Joint j in joints)
                {
                    if (j.IsActive)
                        j.Solve(true);
                }
            }
        }
    }
}
