/*
 * An updatable, drawable component that creates a touch helper listening for Tap gestures and
 * exposes IsTouchOnScreen, which can be set only from inside the class.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input.Touch;
using QuareMex.Common;
using QuareMex.Support;

namespace QuareMex.Input.MultiTouch
{
    #region TouchOnScreen
    public class TouchOnScreen :   BaseUpdateableDrawable,IDisposable
    {
        #region Membri
        bool firstUpdate = true;
        bool onFirstUpdateFirstGesture;
        TouchHelperBase th;
        #endregion
        #region Costruttori
        public TouchOnScreen()
        {
            th = new TouchHelperBase();
            // Only Tap is enabled; other gestures are not requested from this helper.
            th.SetGestureType(GestureType.Tap);
        }
        #endregion
        #region Proprieta'
        public bool IsTouchOnScreen { get; private set; }
        #endregion
        #region Metodi
        public void Dispose()
        {
            // Drops the helper reference, so nothing may use it after disposal.
            th = null;
        }
        #endregion
    }
    #endregion
}
