/*
 * Two-value choice between automatic and manual direction for the 2D camera.
 */
namespace QuareMex.Camera2D
{
    public enum TypeDirection
    {
        Automatic,
        Manual
    }
}
