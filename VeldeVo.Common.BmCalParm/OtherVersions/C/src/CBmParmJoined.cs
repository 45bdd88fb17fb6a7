/*
 * Owns a pointer to a native CCalParmJoined and exposes its component id and type through
 * getter/setter pairs that call straight through that pointer. One constructor adopts an existing
 * pointer; the other allocates an unmanaged block, takes the interface pointer from it, and frees
 * the block only if that step throws. Dispose(true) runs Destroy, which calls the native Destroy,
 * frees the memory and nulls the field.
 */
using System;
using System.Runtime.InteropServices;

namespace VeldeVo.Common.BmCalParm
{
    //石材 自定义实体类 构件类
    public class CBmParmJoined : IDisposable
    {
        internal unsafe CCalParmJoined* nativeImp;
        public unsafe CBmParmJoined(CCalParmJoined* ptr)
        {
            nativeImp = ptr;
        }
        public unsafe CBmParmJoined()
        {
            CCalParmJoined* pImp = (CCalParmJoined*)Marshal.AllocHGlobal(56);
            bool constructed = false;
            try
            {
                nativeImp = pImp->GetInterfacePtr();
                constructed = true;
            }
            finally
            {
                if (!constructed)
                {
                    Marshal.FreeHGlobal((IntPtr)pImp);
                }
            }
        }
        private unsafe void Destroy()
        {
            //销毁对象
            CCalParmJoined* pImp = (CCalParmJoined*)nativeImp;
            // After the first Destroy nativeImp is null, so later Dispose calls do nothing.
            if (pImp != null)
            {
                pImp->Destroy();
                Marshal.FreeHGlobal((IntPtr)pImp);
                nativeImp = null;
            }
        }

        //申请有一个n构件id int 编辑数据库 禁止修改
        public unsafe int GetComId()
        {
            // Accessors assume nativeImp is set, so they must not be called after Dispose.
            return nativeImp->GetComId();
        }
        public unsafe void SetComId(int nComId)
        {
            nativeImp->SetComId(nComId);
        }
        //申请有一个n构件类型 int 编辑数据库 禁止修改
        public unsafe int GetComType()
        {
            return nativeImp->GetComType();
        }
        public unsafe void SetComtype(int nComType)
        {
            nativeImp->SetComtype(nComType);
        }
        #region IDisposable Support

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                Destroy();
            }
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion

    }
}
