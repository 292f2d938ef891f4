namespace Atom.Models.ElectricLines
{
    /// <summary>
    /// Rappresenta doei tipologie di Atomo
    /// Fix     -> Un atomo fisso
    /// mobile  -> atomo mobile in una certa ditrezione
    /// </summary>
    public enum TypeMove { fix, Mobile };
}
