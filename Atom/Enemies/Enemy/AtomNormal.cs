/*
 * Dark gray atom type that passes one fixed set of constants to EnemySingle.
 */
using Microsoft.Xna.Framework;

namespace Atom.Enemies.Enemy
{
    public class AtomNormal : EnemySingle
    {
        public AtomNormal() :
            base(ColorAtom.DarkGray, 1.0f, Vector2.Zero, 2.5f, 300, 40, 6, 400, 500) { }
    }
}
