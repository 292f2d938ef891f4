/*
 * Declares an obsolete disposable interface that exposes InfoPlayer, plus two enums.
 */
using System;

namespace QuareMex.PlayerManager
{
    #region IPlayer
    [Obsolete]
    public interface IPlayer : IDisposable
    {
        InfoPlayer InfoPlayer { get; set; }
    }
    #endregion

    #region StatePlayer
    public enum StatePlayer
    {
        Unselected,
        Selected,
        Ready
    }
    #endregion

    #region TypePlayer
    public enum TypePlayer
    {
        Single,
        Multi
    }
    #endregion
}
