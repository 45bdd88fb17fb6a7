/*
 * Keeps one shared instance, created on the first Instance call and returned on every later call,
 * that holds a pointer to a native object. Dispose(true) calls ReleaseNative and suppresses
 * finalization, while Dispose(false) releases nothing.
 */
using System;
using VeldeVo.Common.CADBase;

namespace VeldeVo.MepProject.CADCal
{
    public partial class NetTeighaEntityUtil : IDisposable
    {
        private unsafe MepTransBase* m_pSelColor;

        public static NetTeighaEntityUtil Instance()
        {
            if (kInstance == null)
            {
                kInstance = new NetTeighaEntityUtil();
            }
            return kInstance;
        }

        private static NetTeighaEntityUtil kInstance = null;

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                ReleaseNative();
            }
        }

        /// <summary>
        /// Disposing does not clear kInstance, so Instance keeps returning the disposed object.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
