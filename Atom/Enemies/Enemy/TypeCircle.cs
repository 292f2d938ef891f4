/*
 * Names three enemy circle kinds: Normal, Mom and Explosive.
 */
namespace Atom.Enemies.Enemy
{
    public enum TypeCircle
    {
        Normal,
        Mom,
        Explosive
    }
}
