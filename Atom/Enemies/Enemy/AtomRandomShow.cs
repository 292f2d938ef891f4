/*
 * Bouncing violet-style atom whose base call gets two random values between 5 and 20 and 1000 for
 * its last two arguments, then picks a random color and direction.
 */
using Microsoft.Xna.Framework;
using QuareMex.Common;

namespace Atom.Enemies.Enemy
{
    public class AtomRandomShow : EnemySingle
    {
        public AtomRandomShow() :
            base(ColorAtom.Violet, 1.0f, false, Vector2.Zero, 2.5f, Utility.RandomBetween(5, 20), Utility.RandomBetween(5, 20), 0, 1000, 1000)
        {
            // A roll up to 2 gives Violet, and each following unit gives DarkGray, DarkBlue or
            // DarkRed in turn, so 3.5 gives DarkBlue; an unmatched roll keeps the Violet passed to
            // the base.
            float randomColor = Utility.RandomBetween(1, 5);

            if (randomColor >= 0 && randomColor <= 2)
                Color = ColorAtom.Violet;
            else if (randomColor > 2 && randomColor <= 3)
                Color = ColorAtom.DarkGray;
            else if (randomColor > 3 && randomColor <= 4)
                Color = ColorAtom.DarkBlue;
            else if (randomColor > 4 && randomColor <= 5)
                Color = ColorAtom.DarkRed;

            EnemyDefault.Body.Restitution = 1f;

            direction.X = Utility.RandomBetween(-1.0f, 1.0f);
            direction.Y = Utility.RandomBetween(-1.0f, 1.0f);

            // Same rule as AtomRandom: Y snaps to -1 or 1 unless it is exactly 0, and X keeps its
            // fraction.
            if (direction.Y < 0)
                direction.Y = -1;
            else if (direction.Y > 0)
                direction.Y = 1;
        }

        protected override void ApplyMove(Vector2 followPoint)
        {
            // Speed is applied only while the body is stopped, leaving bounce velocities alone.
            if (EnemyDefault.Body.LinearVelocity == Vector2.Zero)
                EnemyDefault.Body.LinearVelocity = direction * Speed;
        }

        private Vector2 direction;
    }
}
