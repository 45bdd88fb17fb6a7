/*
 * An empty disposable class: the constructor and Dispose(bool) do nothing, so Dispose only
 * suppresses finalization.
 */
using System;
using System.Runtime.CompilerServices;
using VeldeVo.Common.CADBase;

namespace VeldeVo.MainModel.CADCal
{
    public class RefExport
        : IDisposable
    {
        public RefExport()
        {
        }

        protected virtual void Dispose(bool disposing)
        {
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }


}
