/*
 * Eight gamepad buttons with fixed integer values from 0 to 7.
 */
namespace QuareMex.Input.GamePad
{
    public enum ListButtons
    {
        A = 0,
        B = 1,
        X = 2,
        Y = 3,
        Start = 4,
        Back = 5,
        LB = 6,
        RB = 7
    }
}
