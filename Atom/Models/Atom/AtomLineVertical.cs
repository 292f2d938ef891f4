using System;
using Microsoft.Xna.Framework;

namespace Atom.Models.Atom
{
    [Obsolete]
    public class AtomLineVertical : AtomLine
    {
        /// <summary>
        /// Runs this(x) first, then sets Bordo.
        /// </summary>
        public AtomLineVertical(float x, bool bordo) : this(x)
        {
            this.Bordo = bordo;
        }

        public AtomLineVertical(float x) : base(new Vector2(x, 0f), 0.5f, 110f)
        {
        }
    }
}
