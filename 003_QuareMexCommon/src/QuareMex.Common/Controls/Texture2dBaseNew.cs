using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using QuareMex.Primitive;
using QuareMex.Component;
using QuareMex.Support;

namespace QuareMex.Controls
{
    public partial class Texture2dBaseNew : BaseDrawable
    {
        public Dissolvenza Dissolvenza { get; set; }
        public string TextureName { get; private set; }
        bool OriginInCenterTexture { get; set; }

        public Texture2D Texture
        {
            get { return _tex; }
            set
            {
                _tex = value;
                if (OriginInCenterTexture)
                    OriginTexture = CenterTexture();
            }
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
