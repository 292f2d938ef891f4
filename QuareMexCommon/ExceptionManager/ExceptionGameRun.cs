/*
 * An empty generic class whose type argument must be a Game with a parameterless constructor.
 */
using System;
using Microsoft.Xna.Framework;
using QuareMex.Support;

namespace QuareMex.ExceptionManager
{
    #region Exception [Debug]
    public class ExceptionGameRun<T> where T : Game, new()
    {
    }
    #endregion
}
