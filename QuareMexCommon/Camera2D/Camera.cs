/*
 * Declares only enum types for the camera namespace, with no logic of their own; what each value
 * does is decided by whatever code switches on it.
 */
using Microsoft.Xna.Framework;

namespace QuareMex.Camera2D
{    
    #region Camera2
    public enum TipoCamera2 { FollowSinglePointWithDistance, FollowSinglePoint, FollowSingleDirection, FollowMultiPoint }
    /// <summary>
    /// This enum and the one below it have no access modifier, so they are internal to the
    /// assembly, unlike the public camera enums around them.
    /// </summary>
    enum TipoMargineSforato { Nessuno, AreaCuscinetto, Primo, Secondo, Terzo }
    enum TipoMargineZoomSforato { Nessuno, ZoomIn, ZoomOut, ZoomOut2 }
   
    #endregion

    #region SpeedCamera
    public enum SpeedCamera { Slow, Normal }
    #endregion

    #region TipoCamera
    public enum TipoCamera {
                                FollowSinglePoint,
                                FollowMarginForSinglePoint,
                                ZoomMarginForMultiPoint,
                                FolloweZoomMarginForMultiPoint
                            }
    #endregion
}
