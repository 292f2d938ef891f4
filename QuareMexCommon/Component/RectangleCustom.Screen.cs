/*
 * Builds a pixel rectangle: the corner from the position's coordinates converted to integers, and
 * the size by scaling Width and Height through Utility.ToScreenMeasure.
 */
using Microsoft.Xna.Framework;
using QuareMex.Common;

namespace QuareMex.Component
{
    public partial struct RectangleCustom
    {
        public Rectangle ConvertToRectangleScreen()
        {
            var posConvert = Position.GetPosition();
            return new Rectangle(posConvert.X.ConvertToInt32(), posConvert.Y.ConvertToInt32(), Utility.ToScreenMeasure(this.Width), Utility.ToScreenMeasure(this.Height));
        }
    }
}
