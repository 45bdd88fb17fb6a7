/*
 * Disposable base shape for serialization: Dispose() runs the virtual Dispose(true), which does
 * nothing here, then stops the runtime from finalizing the object.
 */
using System;
using VeldeVo.Common.CADBase;
using VeldeVo.Common.CADView;

namespace VeldeVo.Common.BmCalParm
{
    /// <summary>
    /// 序列化 类
    /// </summary>
    public unsafe class CBmSerializeParm : IDisposable
    {       

        #region 类整理构造析构函数
        private void Init()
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



        #endregion


    }
}
