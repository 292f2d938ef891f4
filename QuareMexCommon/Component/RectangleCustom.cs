/*
 * Float-based rectangle with a position, a size and two extra tag values that converts to an XNA
 * integer Rectangle. The conversion can first pass the position through the GetPosition extension,
 * while the size is always taken as it is.
 */
using System;
using Microsoft.Xna.Framework;
using QuareMex.Common;

namespace QuareMex.Component
{
    public partial struct RectangleCustom
	{
		public Vector2 Position;
		public Single Width;
		public Single Height;
        public Single Tag1;
        public Single Tag2;
		
		/// <summary>
		/// All fields are zero, the two tags included.
		/// </summary>
		public static RectangleCustom Empty
		{
			get { return new RectangleCustom { Width = 0, Height = 0, Position = Vector2.Zero }; }
		}
        
		public Rectangle ConvertToRectangle()
		{
            return this.ConvertToRectangle(false);
        }

        public Rectangle ConvertToRectangle(bool convertPositionWorldForScreen)
        {
            if (convertPositionWorldForScreen)
            {
                var posConvert = Position.GetPosition();
                return new Rectangle(posConvert.X.ConvertToInt32(), posConvert.Y.ConvertToInt32(), this.Width.ConvertToInt32(), this.Height.ConvertToInt32());
            }
            else
            {
                return new Rectangle(this.Position.X.ConvertToInt32(), this.Position.Y.ConvertToInt32(), this.Width.ConvertToInt32(), this.Height.ConvertToInt32());
            }
        }
        /// <summary>
        /// Keeps only the size and puts the corner at the origin.
        /// </summary>
        public Rectangle ConvertToRectangleWithOutPos()
        {
            return new Rectangle(0, 0, this.Width.ConvertToInt32(), this.Height.ConvertToInt32());
        }
        /// <summary>
        /// Returns half the size, which is the center relative to the rectangle's own corner and is
        /// not offset by Position.
        /// </summary>
        public Vector2 GetCenterRectangle()
        {
            return new Vector2(this.Width / 2, this.Height / 2);
        }
	}
}
