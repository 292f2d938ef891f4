/*
 * Names player states with explicit values 0 to 3, so an unset value reads Undefined.
 */
namespace Atom.Models
{
    public enum StatePlayer
    {
        Undefined = 0,
        Borning = 1,
        Live = 2,
        Dead = 3
    }
}
