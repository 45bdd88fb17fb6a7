namespace VeldeVo.Common.BmCalParm
{
    using System.Runtime.InteropServices;

    public partial class CBmEntParm
    {
        /// <summary>
        /// Writes the common values into the native parameter object; false when there is none.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        protected virtual unsafe bool SerializeImp(CPmEntParm* pParm)
        {
            if (pParm == null)
            {
                return false;
            }
            Module1.ParmSet(pParm, "comid", this.m_comId);
            Module1.ParmSet(pParm, "comtype", this.m_comtype);
            Module1.ParmSet(pParm, "floorid", this.m_floorId);
            Module1.ParmSet(pParm, "handleent", this.m_handleEnt);
            Module1.ParmSet(pParm, "relatives", this.m_relatives);
            Module1.ParmSet(pParm, "areabound", this.m_areaBound);
            Module1.ParmSet(pParm, "bghighmost", this.m_bgHighMost);
            Module1.ParmSet(pParm, "bglowmost", this.m_bgLowMost);
            Module1.ParmSet(pParm, "ismirror", this.m_isMirror);
            Module1.ParmSet(pParm, "isprivateprop", this.m_isPrivateProp);
            Module1.ParmSet(pParm, "tqd", this.m_tqd);
            Module1.ParmSet(pParm, "arrbd", this.m_arrBD);
            Module1.ParmSet(pParm, "issubent", this.m_isSubEnt);
            Module1.ParmSet(pParm, "hostfloorid", this.m_hostFloorId);
            Module1.ParmSet(pParm, "hdlhost", this.m_hdlHost);
            Module1.ParmSet(pParm, "axisprekj", this.m_axisPreKJ);
            Module1.ParmSet(pParm, "axisnextkj", this.m_axisNextKJ);
            Module1.ParmSet(pParm, "axisprejs", this.m_axisPreJS);
            Module1.ParmSet(pParm, "axisnextjs", this.m_axisNextJS);
            Module1.ParmSet(pParm, "axispos", this.m_axisPos);
            Module1.ParmSet(pParm, "dictruletosgd", this.m_dictRuleToSGD);
            return true;
        }

        /// <summary>
        /// Releases the native parameter object (once).
        /// </summary>
        protected unsafe void DestroyImp()
        {
            if (this.m_pImp != null)
            {
                Module1.ParmDestruct(this.m_pImp);
                Module1.delete(this.m_pImp, 8UL);
                this.m_pImp = null;
            }
        }

        protected void _dtor()
        {
            this.DestroyImp();
        }

        // The same release, under the names the subclasses call it by.
        protected void DisposeImp() { this.DestroyImp(); }
        protected void FreeManagedResources() { this.DestroyImp(); }
        protected void DisposeManaged() { this.DestroyImp(); }
        protected void ReleaseResources() { this.DestroyImp(); }
        protected void ReleaseImp() { this.DestroyImp(); }
        protected void ReleaseParm() { this.DestroyImp(); }
    }

    public partial class CBmGJ_EntParm
    {
        [return: MarshalAs(UnmanagedType.U1)]
        protected virtual unsafe bool SerializeImp(CGJ_EntParm* pParm)
        {
            if (pParm == null)
            {
                return false;
            }
            Module1.ParmSet(pParm, "hdl", this.m_hdl);
            Module1.ParmSet(pParm, "plnding", this.m_plnDing);
            Module1.ParmSet(pParm, "plndi", this.m_plnDi);
            Module1.ParmSet(pParm, "bghighmost", this.m_bgHighMost);
            Module1.ParmSet(pParm, "bglowmost", this.m_bgLowMost);
            Module1.ParmSet(pParm, "plybound", this.m_plyBound);
            Module1.ParmSet(pParm, "axisprekj", this.m_axisPreKJ);
            Module1.ParmSet(pParm, "axisnextkj", this.m_axisNextKJ);
            Module1.ParmSet(pParm, "axisprejs", this.m_axisPreJS);
            Module1.ParmSet(pParm, "axisnextjs", this.m_axisNextJS);
            Module1.ParmSet(pParm, "axispos", this.m_axisPos);
            return true;
        }

        /// <summary>
        /// Writes this object's values into its native parameter object.
        /// </summary>
        public unsafe void Serialize()
        {
            this.SerializeImp(this.m_pImp);
        }

        protected unsafe void DestroyImp()
        {
            if (this.m_pImp != null)
            {
                Module1.ParmDestruct(this.m_pImp);
                Module1.delete(this.m_pImp, 8UL);
                this.m_pImp = null;
            }
        }

        protected void _dtor()
        {
            this.DestroyImp();
        }

        // The same release, under the names the subclasses call it by.
        protected void DisposeImp() { this.DestroyImp(); }
        protected void FreeManagedResources() { this.DestroyImp(); }
        protected void DisposeManaged() { this.DestroyImp(); }
        protected void ReleaseResources() { this.DestroyImp(); }
        protected void ReleaseImp() { this.DestroyImp(); }
        protected void ReleaseParm() { this.DestroyImp(); }
    }

    public partial class CBmGJ_MkqParm
    {
        private void ReleaseMkqImp()
        {
            this.DestroyImp();
        }
    }

    public partial class CBmMkqParm
    {
        private static unsafe double bm_mkq_parm_get_down_bg(CPmEntParm* p) => Module1.ParmGet<double>(p, "down_bg");
        private static unsafe double bm_mkq_parm_get_top_bg(CPmEntParm* p) => Module1.ParmGet<double>(p, "top_bg");
        private static unsafe double bm_mkq_parm_get_width(CPmEntParm* p) => Module1.ParmGet<double>(p, "width");
        private static unsafe double bm_mkq_parm_get_height(CPmEntParm* p) => Module1.ParmGet<double>(p, "height");
        private static unsafe int bm_mkq_parm_get_jm_dirc(CPmEntParm* p) => Module1.ParmGet<int>(p, "jm_dirc");
        private static unsafe int bm_mkq_parm_get_mir(CPmEntParm* p) => Module1.ParmGet<int>(p, "ismirror");
    }

    public partial class CBmLouTiParm
    {
        private static unsafe double bm_lou_ti_parm_get_rotate_angle(CPmEntParm* p) => Module1.ParmGet<double>(p, "rotate_angle");
        private static unsafe int bm_lou_ti_parm_get_mir(CPmEntParm* p) => Module1.ParmGet<int>(p, "ismirror");
    }

    public partial class MtjcJointParm
    {
        public partial class PolyArcParm
        {
            protected void Init()
            {
                m_PolyArc1 = new CADBase.CPolyline();
                m_PolyArc2 = new CADBase.CPolyline();
                m_BG1 = m_BG2 = m_BG3 = m_BG4 = 0.0;
            }

            private unsafe void DisposeImp()
            {
                NativeImp.Delete(m_pImp, 432);
                m_pImp = null;
            }
        }
    }
}
