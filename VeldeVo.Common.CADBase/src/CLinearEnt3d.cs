/*
 * Linear-curve layer between CCurve3d and CLine3d; its two queries write their results into
 * caller-supplied plane and line objects instead of returning new ones.
 */
namespace VeldeVo.Common.CADBase
{
    public partial class CLinearEnt3d : CCurve3d
    {
        internal unsafe AcGeLinearEnt3d* m_pImp;

        public unsafe void getPerpPlane(CPoint3d pnt, CPlane plane)
        {
            Module1.AcGeLinearEnt3dGetPerpPlane(this.m_pImp, pnt.m_pImp, plane.m_pImp);
        }

        public unsafe void getLine(CLine3d line)
        {
            Module1.AcGeLinearEnt3dGetLine(this.m_pImp, line.m_pImp);
            System.GC.KeepAlive(this);
        }
    }
}
