/*
 * Owns a pointer to a native object and releases it through the dispose pattern; only an explicit
 * Dispose call reaches ReleaseNative, because Dispose(false) does nothing.
 */
using System;
using VeldeVo.Common.CADBase;

namespace VeldeVo.MepProject.CADCal
{
    public partial class TransElecSysDiagram:IDisposable
    {
        private unsafe CElecSysDiagramTrans* m_pTrans;

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                ReleaseNative();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
