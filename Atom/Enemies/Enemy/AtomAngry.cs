/*
 * Red atom type that passes one fixed set of constants to EnemySingle.
 */
using Microsoft.Xna.Framework;

namespace Atom.Enemies.Enemy
{
    public class AtomAngry : EnemySingle
    {
        public AtomAngry() :
            base(ColorAtom.Red, 1.0f, Vector2.Zero, 2.5f, 600, 80, 3, 400, 500) { }
    }
}
