/*
 * Declares a game component holding two dictionaries keyed by integer, one of thread code objects
 * and one of ThreadStart delegates.
 */
using System.Collections.Generic;
using System.Threading;
using Microsoft.Xna.Framework;
using QuareMex.Support;

namespace QuareMex.Threading
{
    #region ThreadManagerForUpdate
    public class ThreadManagerForUpdate : GameComponentBaseNew
    {
        #region Membri

        Dictionary<int, ThreadCodeObj> threadedCodeList;

        Dictionary<int, ThreadStart> threadStarters;
        #endregion
    }
    #endregion
}
