// Stand-in for Farseer Physics 3.3 (not served by any registry): own code written from the game's calls.
using System;
using Microsoft.Xna.Framework;

namespace FarseerPhysics.Dynamics.Joints
{
    // Each joint is solved twice per substep: on the velocities (impulses) and on the positions (a correction
    // split by inverse mass, which derives no velocity). Ground, a static body at the origin outside any world,
    // stands for the fixed world: its "local" anchor is a world point.
    public abstract class Joint
    {
        private const float PositionFactor = 0.5f;

        internal static readonly Body Ground = new Body(null);

        internal bool inWorld;
        internal readonly Vector2 anchorA;     // local to BodyA (a world point when BodyA is Ground)
        internal readonly Vector2 anchorB;

        protected Joint(Body bodyA, Body bodyB, Vector2 anchorA, Vector2 anchorB)
        {
            BodyA = bodyA;
            BodyB = bodyB;
            this.anchorA = anchorA;
            this.anchorB = anchorB;
            Enabled = true;
        }

        public Body BodyA { get; private set; }
        public Body BodyB { get; private set; }

        // Joined bodies do not collide with each other unless this is set.
        public bool CollideConnected { get; set; }
        public bool Enabled { get; set; }
        public object UserData { get; set; }

        internal bool IsActive
        {
            get { return Enabled && BodyA.Active && (BodyB == null || BodyB.Active); }
        }

        /// <summary>
        /// Each call starts from zero: no impulse is accumulated or carried to the next step,
        /// whereas Farseer's joints keep their impulses and warm-start from them.
        /// </summary>
        internal abstract void Solve(bool toPosition);

        // Keeps the distance of two anchors within [min, max]: at the upper limit it only pulls, at the lower
        // limit it only pushes; with min == max it is a rod.
        internal static void SolveDistance(Body a, Vector2 la, Body b, Vector2 lb, float min, float max, int seed, bool toPosition)
        {
            Vector2 ra = Body.Rotate(la, a.rotation);
            Vector2 rb = Body.Rotate(lb, b.rotation);
            Vector2 d = b.GetWorldPoint(lb) - a.GetWorldPoint(la);
            float length = d.Length();
            Vector2 u = length > 1e-5f ? d / length : new Vector2(MathF.Cos(seed * 2.4f), MathF.Sin(seed * 2.4f));
            float rna = Body.Cross(ra, u);
            float rnb = Body.Cross(rb, u);
            float k = a.invMass + b.invMass + a.invInertia * rna * rna + b.invInertia * rnb * rnb;
            if (k <= 0f)
                return;
            float lambda;
            if (toPosition)
            {
                lambda = -PositionFactor * (length > max ? length - max : (length < min ? length - min : 0f)) / k;
            }
            else
            {
                lambda = -Vector2.Dot(u, PointVelocity(b, rb) - PointVelocity(a, ra)) / k;
                if (max - min >= Settings.LinearSlop && (length < max || lambda > 0f) && (length > min || lambda < 0f))
                    return;
            }
            Apply(a, ra, -lambda * u, 0f, toPosition);
            Apply(b, rb, lambda * u, 0f, toPosition);
        }

        // Makes two anchors coincide and, with lockAngle, keeps the angle of b minus the angle of a.
        // Solves K x = error for the linear impulse (X, Y) and the angular one (Z) together.
        internal static void SolvePoint(Body a, Vector2 la, Body b, Vector2 lb, bool lockAngle, float referenceAngle, bool toPosition)
        {
            Vector2 ra = Body.Rotate(la, a.rotation);
            Vector2 rb = Body.Rotate(lb, b.rotation);
            Vector3 c;
            if (toPosition)
                c = PositionFactor * new Vector3(b.GetWorldPoint(lb) - a.GetWorldPoint(la), b.rotation - a.rotation - referenceAngle);
            else
                c = new Vector3(PointVelocity(b, rb) - PointVelocity(a, ra), b.angularVelocity - a.angularVelocity);
            float m = a.invMass + b.invMass;
            float ia = a.invInertia;
            float ib = b.invInertia;
            float k11 = m + ia * ra.Y * ra.Y + ib * rb.Y * rb.Y;
            float k12 = -ia * ra.X * ra.Y - ib * rb.X * rb.Y;
            float k22 = m + ia * ra.X * ra.X + ib * rb.X * rb.X;
            float k13 = -ia * ra.Y - ib * rb.Y;
            float k23 = ia * ra.X + ib * rb.X;
            float k33 = ia + ib;
            if (!lockAngle || k33 <= 0f)
            {
                k13 = k23 = c.Z = 0f;
                k33 = 1f;
            }
            float c11 = k22 * k33 - k23 * k23;
            float c12 = k13 * k23 - k12 * k33;
            float c13 = k12 * k23 - k13 * k22;
            float det = k11 * c11 + k12 * c12 + k13 * c13;
            if (Math.Abs(det) <= 1e-12f)
                return;
            float c22 = k11 * k33 - k13 * k13;
            float c23 = k12 * k13 - k11 * k23;
            float c33 = k11 * k22 - k12 * k12;
            Vector2 p = -new Vector2(c11 * c.X + c12 * c.Y + c13 * c.Z, c12 * c.X + c22 * c.Y + c23 * c.Z) / det;
            float angular = -(c13 * c.X + c23 * c.Y + c33 * c.Z) / det;
            Apply(a, ra, -p, -angular, toPosition);
            Apply(b, rb, p, angular, toPosition);
        }

        private static void Apply(Body b, Vector2 r, Vector2 p, float angular, bool toPosition)
        {
            Vector2 linear = b.invMass * p;
            float turn = b.invInertia * (Body.Cross(r, p) + angular);
            if (toPosition)
            {
                b.position += linear;
                b.rotation += turn;
            }
            else
            {
                b.linearVelocity += linear;
                b.angularVelocity += turn;
            }
        }

        private static Vector2 PointVelocity(Body b, Vector2 r)
        {
            return b.linearVelocity + Body.Cross(b.angularVelocity, r);
        }
    }

    // Keeps the distance between two anchors within [min, max].
    public class SliderJoint : Joint
    {
        private readonly float minLength;
        private readonly float maxLength;

        public SliderJoint(Body bodyA, Body bodyB, Vector2 localAnchorA, Vector2 localAnchorB, float minLength, float maxLength)
            : base(bodyA, bodyB, localAnchorA, localAnchorB)
        {
            this.minLength = Math.Min(minLength, maxLength);
            this.maxLength = Math.Max(minLength, maxLength);
        }

        internal override void Solve(bool toPosition)
        {
            SolveDistance(BodyA, anchorA, BodyB, anchorB, minLength, maxLength, BodyB.Id, toPosition);
        }
    }

    // Fixes the relative position and angle of two bodies.
    public class WeldJoint : Joint
    {
        private readonly float referenceAngle;

        public WeldJoint(Body bodyA, Body bodyB, Vector2 localAnchorA, Vector2 localAnchorB)
            : base(bodyA, bodyB, localAnchorA, localAnchorB)
        {
            referenceAngle = bodyB.Rotation - bodyA.Rotation;
        }

        internal override void Solve(bool toPosition)
        {
            SolvePoint(BodyA, anchorA, BodyB, anchorB, true, referenceAngle, toPosition);
        }
    }

    // Keeps an anchor of a body at its distance at creation from a world point; the rotation stays free.
    // BodyB is null; inside, the world point is anchorA on Ground and the body's anchor is anchorB.
    public class FixedDistanceJoint : Joint
    {
        private readonly float length;

        public FixedDistanceJoint(Body body, Vector2 localAnchor, Vector2 worldAnchor)
            : base(body, null, worldAnchor, localAnchor)
        {
            length = (body.GetWorldPoint(localAnchor) - worldAnchor).Length();
        }

        internal override void Solve(bool toPosition)
        {
            if (length < Settings.LinearSlop)
                SolvePoint(Ground, anchorA, BodyA, anchorB, false, 0f, toPosition);
            else
                SolveDistance(Ground, anchorA, BodyA, anchorB, length, length, BodyA.Id, toPosition);
        }
    }
}
