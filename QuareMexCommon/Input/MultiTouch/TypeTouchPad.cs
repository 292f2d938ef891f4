/*
 * Declares a three-value enum with no behaviour of its own.
 */
namespace QuareMex.Input.MultiTouch
{
    #region TypeTouchPad
    public enum TypeTouchPad
    {
        OneAnalogStick,
        TwoAnalogStick,
        TwoAnalogStick_DoubleTap
    }
    #endregion
}
