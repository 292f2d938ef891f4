/*
 * Names four directions, forward and back along Y and X.
 */
namespace Atom.Models.ElectricLines
{
    public enum TypeDirection
    {
        FowardY,
        BackY,
        FowardX,
        BackX
    }
}
