/*
 * A CBmEntParm parameter with many geometric and flag properties. Init first runs base.Init, then
 * copies only the scalar fields out of the native structure behind m_pImp through Module1 getters
 * on a CLiangParm* cast. Points, vectors and polylines such as PtStartpoint, VctJMDir and pPath
 * are not filled by Init, so they carry only what callers set.
 */
namespace VeldeVo.Common.BmCalParm
{
    using global::System;
    using global::VeldeVo.Common.CADBase;
    using global::System.Runtime.CompilerServices;
    using global::System.Runtime.InteropServices;
    
    public class CBmLiangParm : CBmEntParm
    {
        protected unsafe void Init()
        {
            base.Init();
            this.GJ_StartGZ = Module1.GetGJ_StartGZ((CLiangParm*) m_pImp);
            this.GL_EndGZ = Module1.GetGL_EndGZ((CLiangParm*) m_pImp);
            // Integer flags become bool by testing against zero: a native 0 gives false, while 1
            // or any other nonzero value gives true.
            this.IsGLiang = Module1.GetIsGLiang((CLiangParm*) m_pImp) != 0;
            this.GongGao = Module1.GetGongGao((CLiangParm*) m_pImp);
            this.OutFloor = Module1.GetOutFloor((CLiangParm*) m_pImp);
            this.IsHost = Module1.GetIsHost((CLiangParm*) m_pImp) != 0;
            this.Bulge = Module1.GetBulge((CLiangParm*) m_pImp);
            // Unlike the flags around them, HasChangeJM and NeedCalLiangBan are copied as raw ints
            // without the != 0 conversion, so a value such as 2 is kept as 2.
            this.HasChangeJM = Module1.GetHasChangeJM((CLiangParm*) m_pImp);
            this.JMWidth = Module1.GetJMWidth((CLiangParm*) m_pImp);
            this.JMHeight = Module1.GetJMHeight((CLiangParm*) m_pImp);
            this.NeedCalLiangBan = Module1.GetNeedCalLiangBan((CLiangParm*) m_pImp);
            this.LeftXTheight = Module1.GetLeftXTheight((CLiangParm*) m_pImp);
            this.RightXTheight = Module1.GetRightXTheight((CLiangParm*) m_pImp);
            this.XTFS = Module1.GetXTFS((CLiangParm*) m_pImp);
            this.IsLeftXT = Module1.GetIsLeftXT((CLiangParm*) m_pImp) != 0;
            this.IsRightXT = Module1.GetIsRightXT((CLiangParm*) m_pImp) != 0;
            // GetIsMirror is the one getter here called on the uncast m_pImp rather than on a
            // CLiangParm* pointer.
            this.IsMirror = Module1.GetIsMirror(m_pImp) != 0;
        }

        public double GJ_StartGZ { get; set; }
        public double GL_EndGZ { get; set; }
        public bool IsGLiang { get; set; }
        public double GongGao { get; set; }
        public int OutFloor { get; set; }
        public bool IsHost { get; set; }
        public CPoint3d PtStartpoint { get; set; }
        public CPoint3d PtEndpoint { get; set; }
        public double Bulge { get; set; }
        public int HasChangeJM { get; set; }
        public double JMWidth { get; set; }
        public double JMHeight { get; set; }
        public int NeedCalLiangBan { get; set; }
        public CVector3d VctJMDir { get; set; }
        public CVector3d VctJMDirEnd { get; set; }
        /// <summary>
        /// pPath and pJMPath are never assigned in this class, so they hold only what callers put
        /// in them.
        /// </summary>
        public CPolyline pPath { get; set; }
        public CPolyline pJMPath { get; set; }
        public CPoint3d PtJMLeftPoint { get; set; }
        public CPoint3d PtJMRightPoint { get; set; }
        public CPoint3d PtJMBottomLeftPoint { get; set; }
        public CPoint3d PtJMBottomRightPoint { get; set; }
        public CPoint3d PtLeftXTpoint { get; set; }
        public double LeftXTheight { get; set; }
        public CPoint3d PtRightXTpoint { get; set; }
        public double RightXTheight { get; set; }
        public int XTFS { get; set; }
        public bool IsLeftXT { get; set; }
        public bool IsRightXT { get; set; }
        public bool IsMirror { get; set; }
        public CVector3d EclipseNormal { get; set; }
    }
}
