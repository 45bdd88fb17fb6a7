/*
 * Adds a pole handle, BlHigth and BlBgDing to CBmEntParm. Init runs the base initialization and
 * then loads the two doubles from the native CJiaYeParm, while HdlPole stays zero until a caller
 * sets it.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;
using VeldeVo.Common.CADBase;

namespace VeldeVo.Common.BmCalParm
{
    //-------------------------------------------
    public partial class CBmJiaYeParm : CBmEntParm
    {
        ulong m_hdlPole ;
        double m_blHeight ;
        double m_blBgDing ;

        public ulong HdlPole
        { get { return m_hdlPole; } set { m_hdlPole = value; } }
        /// <summary>
        /// BlHigth reads and writes m_blHeight, which Init fills from JiaYeParm_GetHeight.
        /// </summary>
        public double BlHigth
        { get { return m_blHeight; } set { m_blHeight = value; } }
        public double BlBgDing
        { get { return m_blBgDing; } set { m_blBgDing = value; } }

        protected unsafe void Init()
        {
            base.Init();
            m_blHeight = NativeMethods.JiaYeParm_GetHeight(((CJiaYeParm*)m_pImp));
            m_blBgDing = NativeMethods.JiaYeParm_GetBgDing(((CJiaYeParm*)m_pImp));
        }
        /// <summary>
        /// Managed cleanup runs only when true is passed, with the base disposal kept in finally so
        /// it runs even after a throw.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposeManagedResources)
        {
            if (disposeManagedResources == true)
            {
                try { FreeManagedResources(); }
                finally { base.Dispose(true); }
            }
            else
            {
                base.Dispose(false);
            }
        }
        
    }
}
