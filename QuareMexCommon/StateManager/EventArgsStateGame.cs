/*
 * Declares event arguments carrying a next-state index, a tag object and an action value.
 */
namespace QuareMex.StateManager
{
    #region EventArgsStateGame
    public class EventArgsStateGame : System.EventArgs
    {
        #region Membri
        public int IndexNextStateGame;
        public object Tag;
        public StateGameTypeAction TypeAction;
        #endregion
    }
    #endregion
}
