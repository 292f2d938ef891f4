/*
 * A light instance holding change-tracked parameters and an optional Polygon that shapes a
 * directional cone. Every polygon operation is skipped when poly is null, and points are converted
 * from world to pixel-shader coordinates before they are stored. Changes to the origin, rotation
 * or scale take effect in the drawn shape only after ApplyTransform rebuilds the polygon's
 * transformed copy.
 */
using QuareMex.PixelShader.Base;
using Microsoft.Xna.Framework;
using QuareMex.Common;
using QuareMex.Support;
using Microsoft.Xna.Framework.Graphics;
using QuareMex.Primitive;

namespace QuareMex.PixelShader.Effects
{
    public enum TypeLightNew { PointLight,DirectionalPoint}
    public partial class LightNew : InstanceBase
    {
        /// <summary>
        /// Fields of the ValueChanged struct type, so updates must go through the field itself and
        /// not through a copy, or the Changed flag is lost.
        /// </summary>
        internal ValueChanged<bool> Cono;

        internal Polygon poly;

       
        internal ValueChanged<float> Intensity, Radiosity;

        internal ValueChanged<float> Radius;

        internal ValueChanged<TypeLightNew> Tipo;

        /// <summary>
        /// Cono direzionale: sposta la luce in start.
        /// </summary>
        public void RefreshPositionLine(Vector2 start)
        {
            // The origin goes first, so the rebuild rotates and scales around the new point.
            RefreshOrigin(start);
            ApplyTransform();
        }

        /// <summary>
        /// Cono direzionale rappresenta la direzione della luce
        /// </summary>
        public float GetRotationZ()
        {
            if (poly != null)
            {
                // In degrees, as used by Polygon.ApplyTransform.
                return poly.RotationZ;
            }
            return 0;
        }
        /// <summary>
        /// Cono direzionale rappresenta la direzione della luce
        /// </summary>
        public void SetRotationZ(float degrees)
        {
            if (poly != null)
            {
                // Takes effect on the next ApplyTransform.
                poly.RotationZ = degrees;
            }
        }

        public void RefreshLine(int index, Vector2 start, Vector2 end)
        {
            if (poly != null)
            {
                // Converts both points to pixel-shader coordinates; the index must refer to an
                // existing line.
                poly.RefreshLineConvertForPixelShader(index,start, end);
            }
        }

        public void RefreshLine(int index, Vector2 start, float length)
        {
            if (poly != null)
            {
                poly.RefreshLineConvertForPixelShader(index, start, length);
            }
        }

        public void RefreshOrigin(Vector2 origin)
        {
            if (poly != null)
            {
                poly.Origin = World2DExtend.GetPositionFromWorldToPixelShader(origin);
            }
          
        }

        /// <summary>
        /// Cono direzionale aggiornare la posizione della luce, chiamare dopo un flip
        /// </summary>
        public void RefreshPositionLine( Vector2 start, Vector2 end)
        {
            // Only start is used; the end point does not change anything here.
            RefreshPositionLine(start);
        }

        public void ApplyTransform()
        {
            if (poly != null)
            {
                poly.ApplyTransform();
            }
           
        }

        /// <summary>
        /// Decided by whether a polygon exists, not by the Tipo field.
        /// </summary>
        public TypeLightNew GetTypeLight()
        {
            if (poly != null)
            {
                return TypeLightNew.DirectionalPoint ;
            }
            return TypeLightNew.PointLight;
        }

        public void SetScala(float scala)
        {
            if (poly != null)
            {
                // Like the rotation, this is applied only on the next ApplyTransform.
                poly.Scala = scala;
            }
        }
    }
}
