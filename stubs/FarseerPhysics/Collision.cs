// Stand-in for Farseer Physics 3.3 (not served by any registry): own code written from the game's calls.
using System;
using Microsoft.Xna.Framework;
using FarseerPhysics.Dynamics;

namespace FarseerPhysics.Collision
{
    // Axis-aligned bounding box, used by the broadphase.
    public struct AABB
    {
        /// <summary>
        /// Only the two corner fields are defined here; Farseer's AABB also has members such as
        /// Center, Extents, Contains and overlap tests, which this stub lacks.
        /// </summary>
        public Vector2 LowerBound;
        public Vector2 UpperBound;
    }

    // Shape tests: each tells whether two shapes overlap and gives a unit normal from a to b,
    // the depth and a world point between the shapes.
    internal static class Narrowphase
    {
        internal static AABB ComputeAABB(Fixture f)
        {
            Vector2 e = new Vector2(f.Radius, f.Radius);
            if (!f.IsCircle)
            {
                float c = Math.Abs(MathF.Cos(f.Body.rotation));
                float s = Math.Abs(MathF.Sin(f.Body.rotation));
                e = new Vector2(c * f.HalfSize.X + s * f.HalfSize.Y, s * f.HalfSize.X + c * f.HalfSize.Y);
            }
            // The box fits tightly around the rotated shape with no margin. Farseer's broadphase
            // enlarges each proxy box by a fixed extension, so that the box need not be rebuilt on
            // every step.
            return new AABB { LowerBound = f.Body.position - e, UpperBound = f.Body.position + e };
        }

        internal static bool Collide(Fixture a, Fixture b, out Vector2 normal, out float depth, out Vector2 point)
        {
            Body ba = a.Body;
            Body bb = b.Body;
            if (a.IsCircle && b.IsCircle)
                return CircleCircle(a, b, out normal, out depth, out point);
            if (b.IsCircle)
                return BoxCircle(ba.position, ba.rotation, a.HalfSize, bb.position, b.Radius, out normal, out depth, out point);
            if (!a.IsCircle)
                return BoxBox(ba.position, ba.rotation, a.HalfSize, bb.position, bb.rotation, b.HalfSize, out normal, out depth, out point);
            bool hit = BoxCircle(bb.position, bb.rotation, b.HalfSize, ba.position, a.Radius, out normal, out depth, out point);
            normal = -normal;
            return hit;
        }

        private static bool CircleCircle(Fixture a, Fixture b, out Vector2 normal, out float depth, out Vector2 point)
        {
            Vector2 d = b.Body.position - a.Body.position;
            float sum = a.Radius + b.Radius;
            float dist = d.Length();
            normal = Vector2.Zero;
            depth = sum - dist;
            point = Vector2.Zero;
            if (depth <= 0f)
                return false;

            // Same centre: a fixed direction per pair, so that stacked circles spread out.
            if (dist > 1e-6f)
                normal = d / dist;
            else
                normal = new Vector2(MathF.Cos(a.Id * 7 + b.Id), MathF.Sin(a.Id * 7 + b.Id));
            point = 0.5f * (a.Body.position + normal * a.Radius + b.Body.position - normal * b.Radius);
            return true;
        }

        private static bool BoxCircle(Vector2 pb, float rot, Vector2 h, Vector2 pc, float r, out Vector2 normal, out float depth, out Vector2 point)
        {
            Vector2 c = Body.Rotate(pc - pb, -rot);
            Vector2 closest = Vector2.Clamp(c, -h, h);
            Vector2 localNormal;
            normal = point = Vector2.Zero;
            if (closest == c)
            {
                // The centre is inside the box: leave through the nearest face.
                float dx = h.X - Math.Abs(c.X);
                float dy = h.Y - Math.Abs(c.Y);
                localNormal = dx < dy ? new Vector2(Math.Sign(c.X) >= 0 ? 1f : -1f, 0f) : new Vector2(0f, Math.Sign(c.Y) >= 0 ? 1f : -1f);
                closest = dx < dy ? new Vector2(localNormal.X * h.X, c.Y) : new Vector2(c.X, localNormal.Y * h.Y);
                depth = Math.Min(dx, dy) + r;
            }
            else
            {
                float dist = (c - closest).Length();
                depth = r - dist;
                if (depth <= 0f)
                    return false;
                localNormal = (c - closest) / dist;
            }
            normal = Body.Rotate(localNormal, rot);
            point = 0.5f * (pb + Body.Rotate(closest, rot) + pc - normal * r);
            return true;
        }

        // Separating axes on the four edge normals; the point is the mean of the corners lying inside the other box.
        private static bool BoxBox(Vector2 pa, float rotA, Vector2 ha, Vector2 pb, float rotB, Vector2 hb, out Vector2 normal, out float depth, out Vector2 point)
        {
            Vector2 ax = Body.Rotate(Vector2.UnitX, rotA);
            Vector2 ay = new Vector2(-ax.Y, ax.X);
            Vector2 bx = Body.Rotate(Vector2.UnitX, rotB);
            Vector2 by = new Vector2(-bx.Y, bx.X);
            Vector2 d = pb - pa;
            normal = point = Vector2.Zero;
            depth = float.MaxValue;
            for (int i = 0; i < 4; i++)
            {
                Vector2 u = i == 0 ? ax : (i == 1 ? ay : (i == 2 ? bx : by));
                float projA = ha.X * Math.Abs(Vector2.Dot(ax, u)) + ha.Y * Math.Abs(Vector2.Dot(ay, u));
                float projB = hb.X * Math.Abs(Vector2.Dot(bx, u)) + hb.Y * Math.Abs(Vector2.Dot(by, u));
                float dist = Vector2.Dot(d, u);
                float overlap = projA + projB - Math.Abs(dist);
                if (overlap <= 0f)
                    return false;
                if (overlap < depth)
                {
                    depth = overlap;
                    normal = dist >= 0f ? u : -u;
                }
            }

            // A single contact point comes out of this, the mean of the corners that lie inside
            // the other box. Farseer's polygon clipping gives a manifold of up to two points, and
            // real polygons there also carry a small skin radius that is ignored here.
            Vector2 sum = Vector2.Zero;
            int count = 0;
            for (int i = 0; i < 8; i++)
            {
                bool ofB = i < 4;
                float sx = (i & 1) == 0 ? 1f : -1f;
                float sy = (i & 2) == 0 ? 1f : -1f;
                Vector2 corner = ofB ? pb + bx * sx * hb.X + by * sy * hb.Y : pa + ax * sx * ha.X + ay * sy * ha.Y;
                Vector2 local = Body.Rotate(corner - (ofB ? pa : pb), -(ofB ? rotA : rotB));
                Vector2 other = ofB ? ha : hb;
                if (Math.Abs(local.X) <= other.X + 1e-4f && Math.Abs(local.Y) <= other.Y + 1e-4f)
                {
                    sum += corner;
                    count++;
                }
            }
            if (count > 0)
            {
                point = sum / count;
                return true;
            }

            // Crossing edges, no corner inside: midway between the deepest corners.
            Vector2 deepA = pa + ax * Math.Sign(Vector2.Dot(ax, normal)) * ha.X + ay * Math.Sign(Vector2.Dot(ay, normal)) * ha.Y;
            Vector2 deepB = pb - bx * Math.Sign(Vector2.Dot(bx, normal)) * hb.X - by * Math.Sign(Vector2.Dot(by, normal)) * hb.Y;
            point = 0.5f * (deepA + deepB);
            return true;
        }
    }
}
