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
        protected float RadiousWorldStickL;
        protected float RadiousScreenStickL;
        protected float RadiousWorldStickR;
        protected float RadiousScreenStickR;
        TouchLocation[] touch;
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
        float RadiousWorldStickDrawL;
        float RadiousWorldStickDrawSphereL;
        float RadiousWorldStickDrawR;
        float RadiousWorldStickDrawSphereR;
        InfoTexture itBorderStickL;
        InfoTexture itBorderStickR;
        InfoTexture itStickL;
        InfoTexture itStickR;
        #endregion
    }
    #endregion
}
