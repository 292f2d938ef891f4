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

        #region Constructor & Init Public

        public Camera2DManagerNew(AreaGame areaGame, bool disableCheckAreaSpace, Vector2 marginAreaSpace, float minDistanza, float maxDistanza, float minSpeed,
            float maxSpeed) : this(areaGame, disableCheckAreaSpace, marginAreaSpace, new Vector2(minDistanza, minDistanza),
            new Vector2(maxDistanza, maxDistanza), new Vector2(minSpeed, minSpeed), new Vector2(maxSpeed, maxSpeed))
        { }

        public Camera2DManagerNew(AreaGame areaGame, bool disableCheckAreaSpace, Vector2 marginAreaSpace, Vector2 minDistanza, Vector2 maxDistanza, Vector2 minSpeed,
            Vector2 maxSpeed) : this(areaGame, disableCheckAreaSpace, marginAreaSpace, minDistanza, maxDistanza, minSpeed, maxSpeed, 0f, 0f, 0f) 
        {
            this.tipoCamera = TipoCamera2.FollowSinglePointWithDistance;
        }

        #endregion

        #region Property

        public Vector2 ConstantSpeed { get { return ConstSpeed; } }

        #endregion
    }
}
