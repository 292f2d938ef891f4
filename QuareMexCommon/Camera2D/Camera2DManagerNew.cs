/*
 * Moves the shared camera each frame toward one followed point, treating X and Y separately, then
 * keeps the view inside the game area widened by a margin. A caller first stores the target with
 * AppendPositionsForUpdateCamera; Update then reads the camera from GameManager2D, runs Follow on
 * each axis, and clamps the result using the current viewport's world half-size. It writes the
 * position back and records the step taken in LastMove. On each axis the camera stays still within
 * minDistanza, chases at a speed between minSpeed and maxSpeed beyond it, and is pulled to exactly
 * maxDistanza when farther than that.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using QuareMex.Common;
using QuareMex.Component;
using QuareMex.Config;
using QuareMex.Model;

namespace QuareMex.Camera2D
{
    public partial class Camera2DManagerNew
    {        
        /// <summary>
        /// When true, Update skips the clamp to the game area, so the camera can follow the target
        /// anywhere.
        /// </summary>
        bool DisableCheckAreaSpace;        
        TipoCamera2 tipoCamera;

        float MaxZoomOut;

        //Gestore del Viewport //
        float MaxDistanceFromPointsMin;
        float MaxDistanceFromPointsMax;
        float UpViewportWorld;
        float BottomViewportWorld;
        float RightViewportWorld;
        float LeftViewportWorld;

        AreaGame AreaGame;
        Vector2 MarginAreaSpace;
        Vector2 MinDistanza;
        Vector2 MaxDistanza;
        Vector2 MinSpeed;
        Vector2 MaxSpeed;
        Vector2 ConstSpeed;
        /// <summary>
        /// The point Update chases. It is the zero vector until AppendPositionsForUpdateCamera is
        /// first called, so an earlier Update moves the camera toward the origin.
        /// </summary>
        Vector2 FollowPosition;

        #region Constructor & Init Public

        /// <summary>
        /// Scalar overload that uses each value for both axes; for example, a minDistanza of 2
        /// becomes (2, 2).
        /// </summary>
        public Camera2DManagerNew(AreaGame areaGame, bool disableCheckAreaSpace, Vector2 marginAreaSpace, float minDistanza, float maxDistanza, float minSpeed,
            float maxSpeed) : this(areaGame, disableCheckAreaSpace, marginAreaSpace, new Vector2(minDistanza, minDistanza),
            new Vector2(maxDistanza, maxDistanza), new Vector2(minSpeed, minSpeed), new Vector2(maxSpeed, maxSpeed))
        { }

        /// <summary>
        /// Passes 0 for maxZoomOut and for both constant speeds to the full constructor.
        /// </summary>
        public Camera2DManagerNew(AreaGame areaGame, bool disableCheckAreaSpace, Vector2 marginAreaSpace, Vector2 minDistanza, Vector2 maxDistanza, Vector2 minSpeed,
            Vector2 maxSpeed) : this(areaGame, disableCheckAreaSpace, marginAreaSpace, minDistanza, maxDistanza, minSpeed, maxSpeed, 0f, 0f, 0f) 
        {
            this.tipoCamera = TipoCamera2.FollowSinglePointWithDistance;
        }

        /// <summary>
        /// La camera segue il punto restando entro distanza da esso.
        /// </summary>
        public Camera2DManagerNew(AreaGame areaGame, bool disableCheckAreaSpace, Vector2 marginAreaSpace, Vector2 distanza)
            : this(areaGame, disableCheckAreaSpace, marginAreaSpace, distanza, distanza, Vector2.Zero, Vector2.Zero, 0f, 0f, 0f)
        { }

        /// <summary>
        /// Oltre minDistanza dal punto la camera lo insegue con una velocità da minSpeed a maxSpeed, oltre maxDistanza lo tiene a quella distanza;
        /// se il controllo non è disabilitato la vista resta dentro l'area di gioco più marginAreaSpace.
        /// </summary>
        public Camera2DManagerNew(AreaGame areaGame, bool disableCheckAreaSpace, Vector2 marginAreaSpace, Vector2 minDistanza, Vector2 maxDistanza, Vector2 minSpeed,
            Vector2 maxSpeed, float maxZoomOut, float constSpeedX, float constSpeedY)
        {
            this.AreaGame = areaGame;
            this.DisableCheckAreaSpace = disableCheckAreaSpace;
            this.MarginAreaSpace = marginAreaSpace;
            this.MinDistanza = minDistanza;
            this.MaxDistanza = maxDistanza;
            this.MinSpeed = minSpeed;
            this.MaxSpeed = maxSpeed;
            this.MaxZoomOut = maxZoomOut;
            this.ConstSpeed = new Vector2(constSpeedX, constSpeedY);
            this.tipoCamera = TipoCamera2.FollowSinglePointWithDistance;
        }

        #endregion

        #region Methods Public

        /// <summary>
        /// Only the position is kept; the direction argument is not stored.
        /// </summary>
        public void AppendPositionsForUpdateCamera(Vector2 position, Vector2 direction)
        {
            this.FollowPosition = position;
        }

        public void Update(GameTime gameTime)
        {
            // The camera is the shared instance from the GameManager2D singleton, so this manager
            // moves whatever camera the game draws with.
            Camera2D camera = QuareMex.Support.GameManager2D.Instance.Camera;
            Vector2 old = camera.position;
            // The time step is in seconds, so MinSpeed and MaxSpeed are distances per second.
            float dt = (float)gameTime.ElapsedGameTime.TotalSeconds;
            Vector2 position = old;
            position.X = Follow(old.X, FollowPosition.X, MinDistanza.X, MaxDistanza.X, MinSpeed.X, MaxSpeed.X, dt);
            position.Y = Follow(old.Y, FollowPosition.Y, MinDistanza.Y, MaxDistanza.Y, MinSpeed.Y, MaxSpeed.Y, dt);

            // These are half the visible width and height in world units. Using them in the clamp
            // keeps the edges of the view inside the area, not just its centre.
            float halfWidth = (Utility.CurrentRightViewportWorld() - Utility.CurrentLeftViewportWorld()) / 2f;
            float halfHeight = (Utility.CurrentUpViewportWorld() - Utility.CurrentBottomViewportWorld()) / 2f;
            if (!this.DisableCheckAreaSpace)
            {
                // For example, with Left.X 0, Right.X 100, a margin of 5 and halfWidth 20, the
                // centre is kept within [-5 + 20, 105 - 20] = [15, 85].
                position.X = Clamp(position.X, AreaGame.Left.X - MarginAreaSpace.X + halfWidth, AreaGame.Right.X + MarginAreaSpace.X - halfWidth);
                position.Y = Clamp(position.Y, AreaGame.Bottom.Y - MarginAreaSpace.Y + halfHeight, AreaGame.Top.Y + MarginAreaSpace.Y - halfHeight);
            }

            camera.position = position;
            // LastMove is measured from the position before this frame, so it includes any
            // correction made by the clamp.
            LastMove = position - old;
        }

        #endregion

        #region Methods Private

        /// <summary>
        /// Worked example with camera 0, minDistanza 2 and maxDistanza 8. A target of 10 gives abs
        /// 10 &gt; 8, so the result is 10 - 8 = 2. With target 5, minSpeed 1, maxSpeed 3 and dt
        /// 0.5, the fraction is (5 - 2) / 6 = 0.5, so speed is 2 and the step is min(3, 1) = 1; the
        /// result is 1.
        /// </summary>
        static float Follow(float camera, float target, float minDistanza, float maxDistanza, float minSpeed, float maxSpeed, float dt)
        {
            float distance = target - camera;
            float sign = System.Math.Sign(distance);
            float abs = System.Math.Abs(distance);
            // Beyond maxDistanza the camera jumps straight to that distance, whatever the speeds
            // are.
            if (abs > maxDistanza)
                return target - sign * maxDistanza;
            // With maxSpeed 0, as the distanza-only constructor sets, the camera moves only by the
            // jump at maxDistanza.
            if (abs > minDistanza && maxSpeed > 0)
            {
                // The divisor is at least 1. When the band between the two distances is narrower
                // than 1, the fraction stays below 1, so the speed never reaches maxSpeed.
                float speed = MathHelper.Lerp(minSpeed, maxSpeed, (abs - minDistanza) / System.Math.Max(maxDistanza - minDistanza, 1f));
                // The step is capped at abs - minDistanza, so the camera stops at minDistanza from
                // the target instead of passing it.
                return camera + sign * System.Math.Min(abs - minDistanza, speed * dt);
            }
            return camera;
        }

        /// <summary>
        /// When the allowed range is inverted, because the area plus its margins is narrower than
        /// the view, the camera is centred between the two limits; for example, min 60 and max 40
        /// give 50.
        /// </summary>
        static float Clamp(float value, float min, float max)
        {
            if (min > max)
                return (min + max) / 2f;
            return MathHelper.Clamp(value, min, max);
        }

        #endregion

        #region Property

        public Vector2 LastMove { get; private set; }


        /// <summary>
        /// Returns the constSpeedX and constSpeedY given to the full constructor; the other
        /// overloads leave it at zero.
        /// </summary>
        public Vector2 ConstantSpeed { get { return ConstSpeed; } }

        #endregion
    }
}
