/*
 * Holds, on top of CBmGJ_EntParm, a list of UInt64 handles, two points, a radius, a boundary
 * polyline and a list of polylines within it. Init reads only the radius from the native object
 * behind m_pImp, taken as CGJ_BanKBFJParm, after base.Init. Everything else is set through the
 * properties. Dispose runs DisposeManaged, then the base cleanup.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using VeldeVo.Common.CADBase;

namespace VeldeVo.Common.BmCalParm
{
    /// <summary>
    /// 板筋布置需要的模型信息结构
    /// </summary>
    public partial class CBmGJ_BanKBFJParm : CBmGJ_EntParm
    {
        /// <summary>
        /// 布置板筋的板体句柄
        /// </summary>
        private List<UInt64> m_hdlsBanKBFJ = new List<UInt64>();
        /// <summary>
        /// 平面定位点
        /// </summary>
        private CPoint3d m_ptCent = new CPoint3d();
        /// <summary>
        /// 粗略半径
        /// </summary>
        private double m_radius;
        /// <summary>
        /// 边线定位点
        /// </summary>
        private CPoint3d m_ptBorder = new CPoint3d();
        /// <summary>
        /// 板平面范围
        /// </summary>
        private CPolyline m_plyBoundZoom = new CPolyline();
        /// <summary>
        /// 范围线内的孔洞
        /// </summary>
        private List<CPolyline> m_polysFBJArea = new List<CPolyline>();

        /// <summary>
        /// 板筋构件句柄的集合
        /// </summary>
        public List<UInt64> HdlsBanKBFJ
        {
            // The getter hands out the stored List, so changes made through it show up here. The
            // setter keeps the caller's list without copying it.
            get { return m_hdlsBanKBFJ; }
            set { m_hdlsBanKBFJ = value; }
        }
        /// <summary>
        /// 有理化后的定位点
        /// </summary>
        public CPoint3d Ptcent
        {
            get { return m_ptCent; }
            set { m_ptCent = value; }
        }
        /// <summary>
        /// 粗略半径，用于非封闭多段线的定位点计算及字符大小设置
        /// </summary>
        public double Radius
        {
            get { return m_radius; }
            set { m_radius = value; }
        }

        /// <summary>
        /// 当板块多段线很不规则时，可用边线定位点进行定位
        /// </summary>
        public CPoint3d PtBorderCent
        {
            get { return m_ptBorder; }
            set { m_ptBorder = value; }
        }
        /// <summary>
        /// 板范围线
        /// </summary>
        public CPolyline PlyBoundZoom
        {
            // Starts as a new CPolyline instance instead of null, because Init does not assign it.
            get { return m_plyBoundZoom; }
            set { m_plyBoundZoom = value; }
        }
        /// <summary>
        /// 范围线内的孔洞
        /// </summary>
        public List<CPolyline> PolysFBJArea
        {
            // Shared the same way as the handle list: callers edit the stored List directly, and
            // an assigned list replaces it as a whole.
            get { return m_polysFBJArea; }
            set { m_polysFBJArea = value; }
        }

        protected void Init()
        {
            base.Init();

            unsafe
            {
                // The only native read in this class, made after base.Init has returned.
                m_radius = Module1.GetRadius((CGJ_BanKBFJParm*)m_pImp);
            }
        }

        #region
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] Boolean disposing)
        {
            // With disposing true, DisposeManaged runs and then base.Dispose(true) runs in
            // finally. With disposing false, only base.Dispose(false) runs.
            if (disposing)
            {
                try
                {
                    DisposeManaged();
                }
                finally
                {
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
