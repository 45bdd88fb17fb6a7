/*
 * Init fills five properties (IsMirror, Dibg, Dingbg, Area, IsSymmetrical) by reading the native
 * structure behind m_pImp through Module1 getters, after base.Init has run. InsertPt, VctX and
 * HdlPole are not touched by Init and hold only what callers assign.
 */
namespace VeldeVo.Common.BmCalParm
{
    using global::System;
    using global::VeldeVo.Common.CADBase;
    using global::System.Runtime.CompilerServices;
    using global::System.Runtime.InteropServices;
    
    public class CBmJSJParm : CBmEntParm
    {
        protected unsafe void Init()
        {
            base.Init();
            // Native flags arrive as integers, and any nonzero value becomes true. GetIsMirror
            // takes m_pImp uncast, unlike the CJSJParm* calls that follow.
            this.IsMirror = Module1.GetIsMirror(m_pImp) != 0;
            this.Dibg = Module1.GetDibg((CJSJParm*) m_pImp);
            this.Dingbg = Module1.GetDingbg((CJSJParm*) m_pImp);
            this.Area = Module1.GetArea((CJSJParm*) m_pImp);
            this.IsSymmetrical = Module1.GetIsSymmetrical((CJSJParm*) m_pImp) != 0;
        }

        public CPoint3d InsertPt { get; set; }
        public CVector3d VctX { get; set; }
        public bool IsMirror { get; set; }
        public double Dibg { get; set; }
        public double Dingbg { get; set; }
        public double Area { get; set; }
        public bool IsSymmetrical { get; set; }
        public ulong HdlPole { get; set; }
    }
}
