/*
 * Stores pit-of-well parameters on the entity base: an outline polyline and a handle kept as a
 * string. Init only calls the base, so in this file both values come only from their setters.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using VeldeVo.Common.CADBase;

namespace VeldeVo.Common.BmCalParm
{
    /// <summary>
    /// 动态对象属性类
    /// </summary>
    public partial class CBmPitOfWellParm : CBmEntParm
    {
        //外边界线
        private CPolyline m_Poly;
        //句柄
        private String m_strBalconyHdl;



        #region 属性
        public CPolyline Poly
        {
            get { return m_Poly; }
            set { m_Poly = value; }
        }

        /// <summary>
        /// The handle is text here, unlike the ulong handles kept by other parameter classes.
        /// </summary>
        public String Handle
        {
            get { return m_strBalconyHdl; }
            set { m_strBalconyHdl = value; }
        }
        #endregion


        #region  内部成员函数

        protected  void Init()
        {


            base.Init();
            

        }
        #endregion

        #region CDispose基类虚函数重载
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)]Boolean bDisposing)
        {
            if (bDisposing)
            {
                try
                {
                    // Called only when disposing explicitly; if it throws, the finally still
                    // disposes the base.
                    this.ReleaseImp();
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


        #endregion  CDispose基类虚函数重载
    }
}
