namespace Atom.Common
{
    /// <summary>
    /// Le schermate figlie del menu principale, nell'ordine dell'albero costruito da Game1.
    /// </summary>
    public enum GameStateEnum
    {
        /// <summary>
        /// The values are set explicitly, so reordering the members keeps each number unchanged.
        /// </summary>
        MenuGame = 0,
        MenuScore = 1,
        HowPlay = 2
    }
}
