/*
 * Base wrapper around a single native display entity pointer, which the protected constructor sets
 * and GetImp reads. Dispose(true) releases it through ReleaseMemory, whereas DetachMemory only
 * forgets it.
 */
using System;
using System.Runtime.CompilerServices;
using VeldeVo.Common.CADBase;

namespace VeldeVo.ImportExport.OutputInterface
{
    public partial class CShowEntStruct:IDisposable
    {
        internal unsafe HCShowEntStruct* m_imp;

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                ReleaseMemory();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        public virtual unsafe void  DetachMemory()
        {
            m_imp = (HCShowEntStruct *)0;
        }

        public unsafe HCShowEntStruct* GetImp()
        {
            return  m_imp;
        }

        protected unsafe   CShowEntStruct(HCShowEntStruct *imp)
        {
            m_imp = imp;
        }
    }
}
