/*
 * Two classes with fields only. TouchGamePad has a touch-pad type, screen widths, a touch helper,
 * per-stick radii in world and screen units, a touch array and public stick angles.
 * TouchGamePadCustom adds drawing radii and four textures.
 */
using Microsoft.Xna.Framework.Input.Touch;
using QuareMex.Component;
using QuareMex.Support;

namespace QuareMex.Input.MultiTouch.GamePad
{
    #region TouchGamePad
    public class TouchGamePad : BaseUpdateableDrawable
    {
        #region Membri
        TypeTouchPad Type;
        int widthScreen;
        int halfWidthScreen;
        TouchHelperBase tHelper;
        /// <summary>
        /// Protected so that TouchGamePadCustom and other subclasses can use the stick radii.
        /// </summary>
        protected float RadiusWorldStickL;
        protected float RadiusScreenStickL;
        protected float RadiusWorldStickR;
        protected float RadiusScreenStickR;
        TouchLocation[] touch;
        /// <summary>
        /// Public fields, so any caller can read or overwrite the stick angles directly.
        /// </summary>
        public float StickLeftDegree;
        public float StickRightDegree;
        public bool IsDoubleTapOnScreen;
        #endregion
    }
    #endregion

    #region TouchGamePadCustom
    public class TouchGamePadCustom : TouchGamePad
    {
        #region Membri
        float RadiusWorldStickDrawL;
        float RadiusWorldStickDrawSphereL;
        float RadiusWorldStickDrawR;
        float RadiusWorldStickDrawSphereR;
        InfoTexture itBorderStickL;
        InfoTexture itBorderStickR;
        InfoTexture itStickL;
        InfoTexture itStickR;
        #endregion
    }
    #endregion
}
