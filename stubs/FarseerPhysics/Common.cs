// Stand-in for Farseer Physics 3.3 (not served by any registry): own code written from the game's calls.
using System;
using Microsoft.Xna.Framework;

namespace FarseerPhysics
{
    public static class Settings
    {
        public static bool EnableDiagnostics = true;

        // Largest translation of a body in one World.Step; faster bodies are slowed down for good.
        public static float MaxTranslation = 2f;
        public static float MaxTranslationSquared = 4f;

        internal const float MaxRotation = MathHelper.PiOver2;

        // Restitution only applies above this approach speed.
        internal const float VelocityThreshold = 1f;

        // Substeps are cut so that no body moves more than this in one of them.
        internal const float MaxSubstepTranslation = 1f;
        internal const float MaxSubstepTime = 1f / 120f;
        internal const int MaxSubsteps = 64;
        internal const int VelocityIterations = 8;
        internal const int PositionIterations = 3;
        internal const float LinearSlop = 0.02f;
    }
}

namespace FarseerPhysics.Common
{
    public struct FixedArray2<T>
    {
        public T Value0;
        public T Value1;

        public T this[int index]
        {
            get { return index == 0 ? Value0 : (index == 1 ? Value1 : throw new IndexOutOfRangeException()); }
            set
            {
                if (index == 0)
                    Value0 = value;
                else if (index == 1)
                    Value1 = value;
                else
                    throw new IndexOutOfRangeException();
            }
        }
    }
}

namespace FarseerPhysics.DebugViews
{
    // Draws nothing: only the type is used by the game.
    public class DebugViewXNA
    {
        public DebugViewXNA(FarseerPhysics.Dynamics.World world)
        {
        }
    }
}
