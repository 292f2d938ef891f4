/*
 * Names two bomb kinds, Normal and Small, with Normal the default.
 */
namespace Atom.Models.Weapons
{
    public enum TypeBomb
    {
        Normal,
        Small
    }
}
