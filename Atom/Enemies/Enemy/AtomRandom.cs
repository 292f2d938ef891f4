/*
 * Violet atom that ignores its follow point and keeps a random straight-line velocity, with
 * restitution 1 on its body.
 */
using Microsoft.Xna.Framework;
using QuareMex.Common;

namespace Atom.Enemies.Enemy
{
    public class AtomRandom : EnemySingle
    {
        public AtomRandom() :
            base(ColorAtom.Violet, 1.0f, true, Vector2.Zero, 2.5f, 50, 50, 0, 400, 500)
        {
            EnemyDefault.Body.Restitution = 1f;

            direction.X = Utility.RandomBetween(-1.0f, 1.0f);
            direction.Y = Utility.RandomBetween(-1.0f, 1.0f);

            // Y becomes -1 or 1, staying 0 only if drawn exactly 0, while X keeps its fraction;
            // (0.3, -0.7) becomes (0.3, -1).
            if (direction.Y < 0)
                direction.Y = -1;
            else if (direction.Y > 0)
                direction.Y = 1;
        }

        protected override void ApplyMove(Vector2 followPoint)
        {
            // Velocity is set only while the body is at rest, so later bounces are not
            // overwritten.
            if (EnemyDefault.Body.LinearVelocity == Vector2.Zero)
                EnemyDefault.Body.LinearVelocity = direction * Speed;
        }

        private Vector2 direction;
    }
}
