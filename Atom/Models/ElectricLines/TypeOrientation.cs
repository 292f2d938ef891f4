namespace Atom.Models.ElectricLines
{
    /// <summary>
    /// Rappresenta la direzione dell'elettricità 
    /// puo andare anche in diagonale
    /// </summary>
    public enum TypeOrientation { Casual, Vertical, Horizontal }
}
