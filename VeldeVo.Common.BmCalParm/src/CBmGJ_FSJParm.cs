/*
 * Keeps a list of handles, HdlsFSJ_Ban, on top of CBmGJ_EntParm. Init only runs the base
 * initialization and the class has no SerializeImp override, so the list is filled only by
 * callers.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;
using VeldeVo.Common.CADBase;
using System.Collections.Generic;

namespace VeldeVo.Common.BmCalParm
{
    //----------------------------------
    public partial class CBmGJ_FSJParm : CBmGJ_EntParm
    {
        /// <summary>
        /// Starts empty, not null, so callers can add handles at once; the setter can still replace
        /// it with null.
        /// </summary>
        List<ulong> m_hdlsFSJ_Ban = new List<ulong>();
        //-----------------------------------
        public List<ulong> HdlsFSJ_Ban
        { get { return m_hdlsFSJ_Ban; } set { m_hdlsFSJ_Ban = value; } }

        //-----------------------------------
        protected void Init()
        { base.Init(); }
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
