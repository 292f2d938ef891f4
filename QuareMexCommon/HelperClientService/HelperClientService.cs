/*
 * Disposable service type constructed from a user identity string and the current game's numeric
 * id.
 */
using System;
using QuareMex.Common;

namespace QuareMex.HelperClientService
{
    public class HelperClientService : IDisposable
    {
        public HelperClientService(string identityUser, int idCurrentGame)
        {
            
        }
        public void Dispose()
        {
        }
    }
}
