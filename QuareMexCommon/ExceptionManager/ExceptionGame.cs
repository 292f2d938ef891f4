/*
 * Declares a Game subclass that holds only fields: constant error title and message text, button
 * labels, the exception it holds, two flags and a font.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace QuareMex.ExceptionManager
{
    #region ExceptionGame
    public class ExceptionGame : Game
    {
        #region Membri
        private const string errorTitle = "Unexpected Error";
        private const string errorMessage = "The game had an unexpected error and had to shut down. We're sorry for the inconvenience.";
        private static readonly string[] errorButtons;
        /// <summary>
        /// Readonly, so it can be assigned only in a constructor.
        /// </summary>
        private readonly Exception exception;
        bool shownMessage;
        bool displayException;
        SpriteFont font;
        #endregion
    }
    #endregion
}
