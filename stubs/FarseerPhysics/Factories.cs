// Stand-in for Farseer Physics 3.3 (not served by any registry): own code written from the game's calls.
using System;
using Microsoft.Xna.Framework;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Dynamics.Joints;

namespace FarseerPhysics.Factories
{
    // Bodies start Static; the caller sets Dynamic. Mass = density x area.
    public static class BodyFactory
    {
        public static Body CreateBody(World world)
        {
            return new Body(world);
        }

        public static Body CreateBody(World world, Vector2 position)
        {
            Body body = new Body(world);
            body.Position = position;
            return body;
        }

        public static Body CreateCircle(World world, float radius, float density)
        {
            return CreateCircle(world, radius, density, Vector2.Zero);
        }

        public static Body CreateCircle(World world, float radius, float density, Vector2 position)
        {
            return Create(world, position, true, Math.Abs(radius), Vector2.Zero, density);
        }

        public static Body CreateRectangle(World world, float width, float height, float density)
        {
            return CreateRectangle(world, width, height, density, Vector2.Zero);
        }

        public static Body CreateRectangle(World world, float width, float height, float density, Vector2 position)
        {
            return Create(world, position, false, 0f, new Vector2(Math.Abs(width), Math.Abs(height)) / 2f, density);
        }

        // Under the world lock, so that a Step on another thread never sees a body without its fixture.
        private static Body Create(World world, Vector2 position, bool isCircle, float radius, Vector2 halfSize, float density)
        {
            lock (world.Sync)
            {
                Body body = CreateBody(world, position);
                new Fixture(body, isCircle, radius, halfSize, density);
                return body;
            }
        }
    }

    public static class JointFactory
    {
        // Keeps the distance between the two local anchors within [minLength, maxLength].
        public static SliderJoint CreateSliderJoint(World world, Body bodyA, Body bodyB, Vector2 anchorA, Vector2 anchorB, float minLength, float maxLength)
        {
            SliderJoint joint = new SliderJoint(bodyA, bodyB, anchorA, anchorB, minLength, maxLength);
            world.AddJoint(joint);
            return joint;
        }

        // The anchor is a world point: the relative pose of the two bodies at creation is kept.
        public static WeldJoint CreateWeldJoint(World world, Body bodyA, Body bodyB, Vector2 worldAnchor)
        {
            WeldJoint joint = new WeldJoint(bodyA, bodyB, bodyA.GetLocalPoint(worldAnchor), bodyB.GetLocalPoint(worldAnchor));
            world.AddJoint(joint);
            return joint;
        }

        public static FixedDistanceJoint CreateFixedDistanceJoint(World world, Body body, Vector2 localAnchor, Vector2 worldAnchor)
        {
            FixedDistanceJoint joint = new FixedDistanceJoint(body, localAnchor, worldAnchor);
            world.AddJoint(joint);
            return joint;
        }
    }
}
