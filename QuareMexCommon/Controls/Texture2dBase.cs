/*
 * Marked Obsolete. It holds a Dissolvenza, a visibility flag and a read-only rectangle whose
 * top-left corner GetX and GetY report.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using QuareMex.Primitive;
using QuareMex.Component;
using QuareMex.Support;

namespace QuareMex.Controls
{
    [Obsolete]
    public class Texture2dBase
    {
        public Dissolvenza Dissolvenza { get; set; }
        Rectangle ap;
        public Rectangle Rectangle
        {
            get { return ap; }
        }
       public bool Visible { get; set; }

        //x e y dell'angolo in alto a sinistra applicando la rotation
        public int GetX()
        {
            return Rectangle.X;
        }

        public int GetY()
        {
            return Rectangle.Y;
        }
    }
}
