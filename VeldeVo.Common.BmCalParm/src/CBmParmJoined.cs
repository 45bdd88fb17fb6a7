/*
 * Wraps a native CCalParmJoined held in m_pImp and forwards ComId and ComType reads and writes to
 * it through Module1. The wrapper either adopts a pointer it is given or allocates and constructs
 * its own. In both cases Dispose destructs and frees it, so the wrapper owns whatever pointer it
 * holds.
 */
namespace VeldeVo.Common.BmCalParm
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// 本地模板图元参数解析
    /// </summary>
    public class CBmParmJoined : IDisposable
    {
        internal unsafe CCalParmJoined* m_pImp;

        /// <summary>
        /// Takes ownership: Dispose will destruct ptr and delete it with size 0x38, so the caller
        /// must not free it and it must come from a matching Module1.@new allocation.
        /// </summary>
        public unsafe CBmParmJoined(CCalParmJoined* ptr)
        {
            this.m_pImp = ptr;
        }

        public unsafe CBmParmJoined()
        {
            CCalParmJoined* nativePtr = (CCalParmJoined*) Module1.@new(0x38UL);
            bool constructed = false;
            CCalParmJoined* pImp;
            try
            {
                // If construction throws, constructed stays false and the finally returns the raw
                // memory before the exception moves on. If the allocation returns null, m_pImp
                // ends up null.
                pImp = nativePtr != null ? Module1.ConstructCalParmJoined(nativePtr) : null;
                constructed = true;
            }
            finally
            {
                if (!constructed)
                {
                    Module1.delete((void*) nativePtr, 0x38UL);
                }
            }
            this.m_pImp = pImp;
        }

        /// <summary>
        /// Runs the native destructor and then frees the 56 bytes, and clears m_pImp so a second
        /// call does nothing.
        /// </summary>
        private unsafe void DestroyImp()
        {
            CCalParmJoined* pParmImp = this.m_pImp;
            if (pParmImp != null)
            {
                this.m_pImp = null;
                Module1.DestructCalParmJoined(pParmImp);
                Module1.delete((void*) pParmImp, 0x38UL);
            }
        }

        public unsafe int GetComId()
        {
            // This and the other accessors need m_pImp to be non-null, and it is null after
            // Dispose.
            return Module1.GetComId(this.m_pImp);
        }

        public unsafe void SetComId(int nComId)
        {
            Module1.SetComId(this.m_pImp, nComId);
        }

        public unsafe int GetComType()
        {
            return Module1.GetComType(this.m_pImp);
        }

        public unsafe void SetComtype(int nComType)
        {
            Module1.SetComType(this.m_pImp, nComType);
        }

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                this.DestroyImp();
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
