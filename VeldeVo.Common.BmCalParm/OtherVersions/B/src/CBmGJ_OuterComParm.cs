/*
 * Forwards initialization and serialization unchanged to the base class. Disposal takes one of two
 * paths: explicit disposal runs this class's own cleanup before the base, and the other path
 * reaches only the base.
 */
using System.Runtime.InteropServices;

namespace VeldeVo.Common.BmCalParm
{
    public partial class CBmGJ_OuterComParm : CBmGJ_EntParm
    {
        /// <summary>
        /// 初始化默认数据
        /// </summary>
        protected void Init()
        {
            base.Init();
        }
        /// <summary>
        /// 序列化/反序列化
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        protected unsafe override bool SerializeImp(CGJ_EntParm* pParm)
        {
            // Returns exactly what base serialization returns for pParm; nothing specific to this
            // class is read or written.
            if (base.SerializeImp(pParm))
                return true;
            
            return false;
        }
        /// <summary>
        /// 析构函数/手动释放资源时调用
        /// </summary>
        /// <param name="disposing">是否强制释放</param>
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        unsafe protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                try
                {
                    Dispose_CBmGJ_OuterComParm();
                }
                finally
                {
                    // Sits in finally, so base disposal still runs when the cleanup above throws,
                    // and that exception then propagates.
                    base.Dispose(true);
                }
            }
            else
            {
                // When not disposing, this class's own cleanup is skipped and only the base is
                // asked to release.
                base.Dispose(false);
            }
        }
    }
}
