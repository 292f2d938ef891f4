/*
 * Declares the licence-state, sprite-size and obsolete view enums; GameManager2D.IsTrial and
 * RefreshPropertyIsTrial read StateGame.
 */
using System;

namespace QuareMex.Support
{
    #region StateGame
    //lo stato della licenza del gioco
    public enum StateGame
    {
        Trial,
        Paid,
        Free,
        GAME
    }
    #endregion

    #region TypeSprite
    public enum TypeSprite
    {
        HD,
        MD,
        SD,
        FIRST_PARTY
    }
    #endregion

    #region TypeView
    [Obsolete]
    public enum TypeView
    {
        DebugView,
        View,
        DebugViewAndView
    }
    #endregion
}
