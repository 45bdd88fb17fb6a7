/*
 * Disposable base for serialization parameter classes that follows the dispose pattern with an
 * overridable Dispose(bool) hook.
 */
using System;

using VeldeVo.Common.CADBase;
namespace VeldeVo.Common.BmCalParm
{
    #region CBmSerializeParm
    /// <summary>
    /// 序列化参数
    /// </summary>
    public class CBmSerializeParm : IDisposable
    {
        /// <summary>
        /// 初始化
        /// </summary>
        public CBmSerializeParm()
        {

        }

        protected virtual void Dispose(bool disposing)
        {
        }

        public void Dispose()
        {
            this.Dispose(true);
            // Once explicit cleanup is done, this stops a finalizer from running on the object
            // again.
            GC.SuppressFinalize(this);
        }
    }
    #endregion
}
