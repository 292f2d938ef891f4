/*
 * Obsolete flat-coloured lines for a background grid. The base class sizes one rectangle from a
 * shared 16x16 texture. The vertical subclass fixes the size to 0.25 by 110 at the given x, and
 * the horizontal subclass to 220 by 0.25 at the given y.
 */
using System;
using Microsoft.Xna.Framework;
using QuareMex.Common;
using Microsoft.Xna.Framework.Graphics;
using QuareMex.Support;
using QuareMex.Component;
using QuareMex.Model;

namespace Atom.Models.Atom
{
    [Obsolete]
    public class AtomLineBackground : ModelBaseNoPhysics
    {
        /// <summary>
        /// Created lazily by the first constructor call and reused by every later line.
        /// </summary>
        static Texture2D texDynamic;

        public AtomLineBackground(Vector2 pos, float w, float h)
            : base(pos, w, h)
        {
            if (texDynamic == null)
                texDynamic = Utility.CreateRectangle(new Color(190, 255, 255, 255), 16, 16);

            InfoTex = new InfoTexture(null, texDynamic, null, w, h, pos);
        }

        public override void Draw(GameTime gameTime)
        {
            InfoTex.Draw(gameTime);
        }
    }

    [Obsolete]
    public class AtomLineBackgroundVertical : AtomLineBackground
    {
        public AtomLineBackgroundVertical(float x)
            : base(new Vector2(x, 0), 0.25f, 110)
        {
        }
    }

    [Obsolete]
    public class AtomLineBackgroundHorizontal : AtomLineBackground
    {
        public AtomLineBackgroundHorizontal(float y)
            : base(new Vector2(0, y), 220, 0.25f)
        {
        }
    }
}
