using Microsoft.Xna.Framework;

namespace QuareMex.Component
{
    public partial struct RectangleCustom
    {
        public Rectangle ConvertToRectangle()
        {
            return ConvertToRectangle(false);
        }


    }
}
