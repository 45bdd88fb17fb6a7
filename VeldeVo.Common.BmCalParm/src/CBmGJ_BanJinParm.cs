/*
 * Holds a list of UInt64 handles, two points and a radius on top of CBmGJ_EntParm. Init fills only
 * m_radius from the native object behind m_pImp, read as CGJ_BanJinParm, after base.Init. The
 * handle list and the points are set by callers. Dispose runs DisposeManaged and then the base
 * cleanup.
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
    public partial class CBmGJ_BanJinParm : CBmGJ_EntParm
    {
        /// <summary>
        /// 布置板筋的板体句柄
        /// </summary>
        private List<UInt64> m_hdlsBan = new List<UInt64>();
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
        /// 板筋构件句柄的集合
        /// </summary>
        public List<UInt64> HdlsBan 
        {
            // Returns the held List, so callers can add handles in place. The setter keeps the
            // caller's list by reference and checks neither for null nor for duplicate handles.
            get { return m_hdlsBan; }
            set { m_hdlsBan = value; }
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

        protected  void Init()
        {
            base.Init();

            unsafe
            {
                // Only the radius is read here. Radius keeps this copy until a setter call or
                // another Init replaces it.
                m_radius = Module1.GetRadius((CGJ_BanJinParm*)m_pImp);
            }
        }

        #region IDisposable Members

        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected override  void Dispose([MarshalAs(UnmanagedType.U1)]Boolean disposing)
        {
            // Managed cleanup runs first, and base cleanup is in finally so it runs even if that
            // throws.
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
