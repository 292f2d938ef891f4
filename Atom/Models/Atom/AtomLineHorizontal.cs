using System;
using Microsoft.Xna.Framework;

namespace Atom.Models.Atom
{
    [Obsolete]
    public class AtomLineHorizontal : AtomLine
    {
        /// <summary>
        /// Runs this(y) first, then sets Bordo.
        /// </summary>
        public AtomLineHorizontal(float y, bool bordo) : this(y)
        {
            this.Bordo = bordo;
        }

        public AtomLineHorizontal(float y) : base(new Vector2(0f, y), 220f, 0.5f)
        {
        }
    }
}
