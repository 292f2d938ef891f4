/*
 * Names three bonus kinds: PowerUp, Explosion and Bomb.
 */
namespace Atom.Models.ElectricLines
{
    public enum TypeBonus
    {
        PowerUp,
        Explosion,
        Bomb
    }
}
