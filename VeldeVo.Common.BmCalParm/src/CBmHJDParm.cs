/*
 * Holds a PlyCent polyline, left and right CBorder lists, a point list and a bulge list on top of
 * CBmEntParm, all created empty at construction. Init only runs the base initialization and the
 * class does not override SerializeImp, so these collections change only through their setters or
 * when callers mutate the lists they return.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;
using VeldeVo.Common.CADBase;
using System.Collections.Generic;

namespace VeldeVo.Common.BmCalParm
{
    //-----------------------------------------
    public partial class CBmHJDParm : CBmEntParm
    {
        CPolyline GL_Cent_ = new CPolyline();
        List<CBorder> GL_brds_Left_ = new List<CBorder>();
        List<CBorder> GL_brds_Rigth_ = new List<CBorder>();
        List<CPoint3d> GL_PtArr_ = new List<CPoint3d>();
        /// <summary>
        /// The empty initializer braces add no items, so Bulges starts as an empty list like the
        /// others.
        /// </summary>
        List<double> Bulges1 = new List<double>() { };

        public CPolyline PlyCent
        { get { return GL_Cent_; } set { GL_Cent_ = value; } }
        public List<CBorder> BrdsLeft
        { get { return GL_brds_Left_; } set { GL_brds_Left_ = value; } }
        public List<CBorder> BrdsRight
        { get { return GL_brds_Rigth_; } set { GL_brds_Rigth_ = value; } }
        public List<CPoint3d> PtArr
        { get { return GL_PtArr_; } set { GL_PtArr_ = value; } }
        public List<double> Bulges
        { get { return Bulges1; } set { Bulges1 = value; } }
        protected void Init()
        { base.Init(); }
        /// <summary>
        /// base.Dispose(true) runs in finally, so it still runs if FreeManagedResources throws.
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
