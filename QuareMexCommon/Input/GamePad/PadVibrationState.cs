/*
 * Declares a three-value enum with no behaviour of its own.
 */
namespace QuareMex.Input.GamePad
{
    #region PadVibrationState
    public enum PadVibrationState
    {
        Idle,
        Vibration,
        Pause
    }
    #endregion
}
