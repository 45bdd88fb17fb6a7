namespace VeldeVo.Common.CADBase
{
    // Constructors and the y/z accessors of the wrappers (the other halves of these partial classes).

    public partial class CPoint3d
    {
        public CPoint3d() : this(0.0, 0.0, 0.0) { }

        public unsafe CPoint3d(double x, double y, double z)
        {
            m_pImp = (AcGePoint3d*)Module1.@new(24uL);
            m_pImp->x = x; m_pImp->y = y; m_pImp->z = z;
        }

        public unsafe double y { get { return m_pImp->y; } set { m_pImp->y = value; } }

        public unsafe double z { get { return m_pImp->z; } set { m_pImp->z = value; } }
    }

    public partial class CVector3d
    {
        public CVector3d() : this(0.0, 0.0, 0.0) { }

        public unsafe CVector3d(double x, double y, double z)
        {
            m_pImp = (AcGeVector3d*)Module1.@new(24uL);
            m_pImp->x = x; m_pImp->y = y; m_pImp->z = z;
        }

        public unsafe double y { get { return m_pImp->y; } set { m_pImp->y = value; } }

        public unsafe double z { get { return m_pImp->z; } set { m_pImp->z = value; } }
    }

    public partial class CMatrix3d
    {
        public unsafe CMatrix3d(CMatrix3d src) : this()
        {
            *m_pImp = *src.m_pImp;
        }
    }

    public partial class CLinearEnt3d
    {
        private protected unsafe CLinearEnt3d(AcGeLinearEnt3d* pImp) : base((AcGeCurve3d*)pImp)
        {
            m_pImp = pImp;
        }
    }

    public partial class CLine3d
    {
        /// <summary>
        /// Unbounded line through pnt along vec.
        /// </summary>
        public unsafe CLine3d(CPoint3d pnt, CVector3d vec) : this(Module1.AcGeLine3dConstruct((AcGeLine3d*)Module1.@new(16UL), pnt.m_pImp, vec.m_pImp)) { }

        private unsafe CLine3d(AcGeLine3d* pImp) : base((AcGeLinearEnt3d*)pImp)
        {
            m_pImp = pImp;
        }
    }
}
