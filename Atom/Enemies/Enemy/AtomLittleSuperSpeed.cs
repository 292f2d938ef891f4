/*
 * Dark blue atom that uses fixed base constants, with its body's restitution then set to zero.
 */
using Microsoft.Xna.Framework;

namespace Atom.Enemies.Enemy
{
    public class AtomLittleSuperSpeed : EnemySingle
    {
        public AtomLittleSuperSpeed()
            : base(ColorAtom.DarkBlue, 1.0f, Vector2.Zero, 1.5f, 500, 100, 2, 400, 500)
        {
            EnemyDefault.Body.Restitution = 0f;
        }
    }
}
