/*
 * Holds an entity's parameters on top of CBmEntParm: a polyline, three positional points plus top
 * and bottom points, a list of polylines, a flag, one number and a room id. Init fills only the
 * flag, m_d_dBgForNoXie and m_s_roomComId from the native object behind m_pImp, read as
 * CCeilingParm, after base.Init. The geometry members are set by callers through the properties.
 * Dispose runs DisposeManaged and then the base cleanup.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using VeldeVo.Common.CADBase;

namespace VeldeVo.Common.BmCalParm
{
    /// <summary>
    /// 吊顶提量需要的吊顶结构信息
    /// </summary>
    public partial class CBmCeilingParm : CBmEntParm
    {
        /// <summary>
        /// 天棚多段线
        /// </summary>
        private CPolyline m_pl_Pl = new CPolyline();
        /// <summary>
        /// 不开孔的厚度
        /// </summary>
        private double m_d_dBgForNoXie;
        /// <summary>
        /// 不开孔
        /// </summary>
        private Boolean m_b_Type;
        /// <summary>
        /// 最高点
        /// </summary>
        private CPoint3d m_pt_Pt1 = new CPoint3d();
        /// <summary>
        /// 最低点 最靠近 多段线的点
        /// </summary>
        private CPoint3d m_pt_Pt2 = new CPoint3d();
        /// <summary>
        ///  最低点 离多段线最远的点
        /// </summary>
        private CPoint3d m_pt_Pt3 = new CPoint3d();
        /// <summary>
        /// 最上点
        /// </summary>
        private CPoint3d m_pt_TopMost = new CPoint3d();
        /// <summary>
        /// 最下点
        /// </summary>
        private CPoint3d m_pt_BotMost = new CPoint3d();
        /// <summary>
        /// 房间模型ID
        /// </summary>
        private int m_s_roomComId;
        /// <summary>
        /// 板缺口线(带高差的板和阳台的sun板)
        /// </summary>
        private List<CPolyline> m_arrBD = new List<CPolyline>();



        #region 属性
        /// <summary>
        /// 天棚多段线
        /// </summary>
        public CPolyline Pl_Pl
        {
            get { return m_pl_Pl; }
            set { m_pl_Pl = value; }
        }

        /// <summary>
        /// 不开孔的厚度
        /// </summary>
        public double D_dBgForNoXie
        {
            get { return m_d_dBgForNoXie; }
            set { m_d_dBgForNoXie = value; }
        }

        /// <summary>
        /// 不开孔的是否
        /// </summary>
         public Boolean B_Type
        {
            // Exposes m_b_Type, which Init sets from Module1.GetCeilingType: a native 0 gives
            // false and anything else gives true.
            get { return m_b_Type; }
            set { m_b_Type = value; }
        }

        /// <summary>
        /// 最高点
        /// </summary>
         public CPoint3d Pt_Pt1
         {
             get { return m_pt_Pt1; }
             set { m_pt_Pt1 = value; }
         }

        /// <summary>
        /// 最低的点 靠近多段线的点
        /// </summary>
         public CPoint3d Pt_Pt2
        {
            get { return m_pt_Pt2; }
            set { m_pt_Pt2 = value; }
        }

        /// <summary>
        /// 最低的点 远离多段线的点
        /// </summary>
        public CPoint3d Pt_Pt3
        {
            get { return m_pt_Pt3; }
            set { m_pt_Pt3 = value; }
        }

        /// <summary>
        /// 最上点
        /// </summary>
        public CPoint3d Pt_TopMost
        {
            get { return m_pt_TopMost; }
            set { m_pt_TopMost = value; }
        }

        /// <summary>
        /// 最下点
        /// </summary>
        public CPoint3d Pt_BotMost
        {
            get { return m_pt_BotMost; }
            set { m_pt_BotMost = value; }
        }

        /// <summary>
        /// 房间模型ID
        /// </summary>
        public int S_roomComId
        {
            // Copied by Init from Module1.GetRoomComId; 0 and negative values are stored as they
            // come.
            get { return m_s_roomComId; }
            set { m_s_roomComId = value; }
        }

        /// <summary>
        /// 板缺口线(带高差的板和阳台的sun板)
        /// </summary>
        public List<CPolyline> ArrBD
        {
            // Returns the held List itself, so adding to it changes this object. The setter stores
            // the caller's list without copying it.
            get { return m_arrBD; }
            set { m_arrBD = value; }
        }
        #endregion
        /// <summary>
        /// Reads three values after base.Init, each through a Module1 getter on m_pImp cast to
        /// CCeilingParm* with no type check.
        /// </summary>
        protected unsafe void Init()
        {
            base.Init();
            bool btmp;
            unsafe
            {
                // The native code is folded into a bool, so codes such as 1 and 2 both become true
                // and cannot be told apart afterwards.
                btmp = Module1.GetCeilingType((CCeilingParm*)m_pImp) == 0 ? false : true;
            }
            m_b_Type = btmp;
            unsafe
            {
                // Read after the flag but independent of it; Init stores this value whether the
                // flag is true or false.
                m_d_dBgForNoXie = Module1.GetBgForNoXie((CCeilingParm*)m_pImp);
                m_s_roomComId = Module1.GetRoomComId((CCeilingParm*)m_pImp);
            }

        }

        #region IDisposable 成员

        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)]Boolean disposing)
        {
            // With disposing true, DisposeManaged runs and then base.Dispose(true) runs in a
            // finally block. With false, managed cleanup is skipped and only base.Dispose(false)
            // is called.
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
