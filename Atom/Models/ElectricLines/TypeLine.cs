/*
 * Tells whether a line is of Enemy or Bonus kind.
 */
namespace Atom.Models.ElectricLines
{
    public enum TypeLine
    {
        Enemy,
        Bonus
    }
}
