/*
 * Disposable with no resources to free: Dispose(bool) and Dtor have empty bodies, so Dispose only
 * calls GC.SuppressFinalize.
 */
using System;

namespace VeldeVo.General.MFCDll
{
    public class CPmAutoUpdate : IDisposable
    {
        private static string kCurrentVersion;

        private unsafe void Dtor()
        {
        }

        protected virtual void Dispose(bool disposing)
        {
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
