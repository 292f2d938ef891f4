/*
 * Converts between world coordinates (physics units, y up) and screen or shader space, and between
 * directions, angles and points. Screen positions and pixel scale come from Utility. The results
 * feed SpriteBatch drawing and pixel-shader parameters.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace QuareMex.Common
{
    /// <summary>
    /// Conversioni tra il mondo (unità della fisica, y verso l'alto) e lo schermo.
    /// Le rotazioni sono quelle dello SpriteBatch: sullo schermo, in senso orario.
    /// </summary>
    public static class World2DExtend
    {
        public static Vector2 GetPosition(this Vector2 worldPosition)
        {
            return Utility.ToScreenCoordinates(worldPosition);
        }

        /// <summary>
        /// Convert.ToInt32 rounds to the nearest integer and sends halves to the even one: 2.5f
        /// gives 2 and 3.5f gives 4. A cast would truncate instead. Values outside the int range
        /// throw OverflowException.
        /// </summary>
        public static int ConvertToInt32(this float value)
        {
            return Convert.ToInt32(value);
        }

        /// <summary>
        /// La posizione per un pixel shader: lo schermo da 0 a 1.
        /// </summary>
        public static Vector2 GetPositionFromWorldToPixelShader(this Vector2 position)
        {
            Vector2 screen = Utility.ToScreenCoordinates(position);
            // The screen pixel position is divided by the screen size, so (400, 300) on an 800×600
            // screen becomes (0.5, 0.5).
            return new Vector2(screen.X / Utility.GetWidthScreen(), screen.Y / Utility.GetHeightScreen());
        }

        public static float GetMeasureFromWorldToPixelShader(float measure)
        {
            // World length times GetScalaScreen gives pixels. Dividing by the screen width gives a
            // fraction of the width, and that same divisor is used for vertical lengths too.
            return measure * Utility.GetScalaScreen() / Utility.GetWidthScreen();
        }

        public static Vector2 GetScalaWorld(Texture2D texture, float scala)
        {
            float pixels = scala * Utility.GetScalaScreen();
            return new Vector2(pixels / texture.Width, pixels / texture.Height);
        }

        public static float GetRotationFromVector2(this Vector2 direction)
        {
            // Y is negated because the world's y points up while SpriteBatch turns clockwise on
            // screen. Straight up, (0, 1), gives Atan2(-1, 0) = -π/2.
            return (float)Math.Atan2(-direction.Y, direction.X);
        }

        public static float GetRotationFromDistancePoints(Vector2 start, Vector2 end)
        {
            return GetRotationFromVector2(end - start);
        }

        public static Vector2 AngleDegreesToVector(float degrees)
        {
            float radians = MathHelper.ToRadians(degrees);
            // Here the angle runs counterclockwise in world coordinates with no sign flip, so 90°
            // gives about (0, 1).
            return new Vector2((float)Math.Cos(radians), (float)Math.Sin(radians));
        }

        public static Vector2 GetPointFromStartPoint(Vector2 start, float distance, float degrees)
        {
            // For example, start (1, 1), distance 2 and 0° give (3, 1).
            return start + AngleDegreesToVector(degrees) * distance;
        }
    }
}
