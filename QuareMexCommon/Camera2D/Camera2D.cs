/*
 * Holds the 2D camera's state: a public world position, a rotation angle and a zoom factor. Zoom
 * starts at 1, and its setter raises any value below 0.1 to 0.1, so a zero or negative zoom is
 * never stored.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using QuareMex.Common;
using QuareMex.Config;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Factories;
using System.Xml.Serialization;
using FarseerPhysics.Collision;
using Microsoft.Xna.Framework.Input.Touch;
using QuareMex.Component;

namespace QuareMex.Camera2D
{
    public class Camera2D
    {
        protected float _zoom;
        protected float _rotationZ;
        public Vector2 position;

        public Camera2D()
        {
            _zoom = 1f;
        }

        /// <summary>
        /// For example, setting 0.05 or -2 stores 0.1, while 3 is stored as given.
        /// </summary>
        public float Zoom { get { return _zoom; } set { _zoom = value; if (_zoom < 0.1f) { _zoom = 0.1f; } } }
        public float RotationZ { get { return _rotationZ; } set { _rotationZ = value; } }
    }
}
