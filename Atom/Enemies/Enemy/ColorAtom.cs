/*
 * Enumerates the colour values an atom can take, from None through Composite.
 */
namespace Atom.Enemies.Enemy
{
    public enum ColorAtom
    {
        None,
        White,
        Green,
        Violet,
        Red,
        Blue,
        Orange,
        Gray,
        DarkGray,
        DarkBlue,
        DarkGreen,
        DarkRed,
        BlackHole,
        Composite
    }
}
