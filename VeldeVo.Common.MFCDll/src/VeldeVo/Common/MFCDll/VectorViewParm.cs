/*
 * Adds a disposal step that calls Release and then always runs the base disposal, even if Release
 * throws.
 */
using System.Runtime.ExceptionServices;

using ATL;
using VeldeVo.Common.MFCDll;
namespace VeldeVo.Common.MFCDll
{
    public class VectorViewParm : VectorView
    {
        #region !构造函数
        public VectorViewParm()
        {
        }
        #endregion

        #region ! 手动添加的函数

        /// <summary>
        /// 析构函数，所有对象在使用完毕前必须调用。
        /// </summary>
        private void Dispose1()
        {
            Release();
        }

        /// <summary>
        /// This attribute lets the try/finally below run when a corrupted-state exception escapes
        /// the native release.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    Dispose1();
                }
                finally
                {
                    // The base Dispose(true) calls Release again, so the disposing path calls
                    // Release twice.
                    base.Dispose(true);
                }
            }
            else
            {
                base.Dispose(false);
            }
        }

        #endregion

    }
}
