/*
 * Classifies closed outlines into a fixed set of section shapes and aligns one outline onto
 * another. Each CPolyline's m_pImp handle is passed to Module1 routines, and their integer results
 * are cast to SHAPETYPE. The CArea overloads first take the area's polyline through GetPoly and
 * then call the CPolyline overloads, so both input kinds reach the same code. The _Dwh methods
 * form a second, parallel classification path over the same enum.
 */
using System.Runtime.InteropServices;

namespace VeldeVo.Common.CADBase
{
    public partial class CShapeMatcher
    {
        /// <summary>
        /// Values 0 to 23 are consecutive general section shapes. The GT_MC_ group is a separate
        /// consecutive block from 0x261 to 0x270, so code that switches on a result must handle
        /// both ranges. Module1 results are cast directly, so an integer outside these names still
        /// converts without error and shows up as an unnamed enum value.
        /// </summary>
        public enum SHAPETYPE
        {
            GT_UNKNOW = 0,
            GT_RECTANGLE = 1,//矩形(注意:10-凸A)
            GT_CIRCLE = 2,
            GT_T = 3,
            GT_L = 4,
            GT_SEMICIRCLE = 5,
            GT_CIRQUE = 6,
            GT_CROSS = 7,
            GT_Z = 8,
            GT_ISOSCELESTRAPEZOID = 9,//等腰梯形
            GT_ORTHOGONALTRAPEZOID = 10,//直角梯形———矩形的一种
            GT_PENTAGON = 11,//矩形(五边形)———凸A的一种
            GT_HEXAGON = 12,
            GT_OCTAGON = 13,
            GT_ISHAPE1 = 14,//I形截面的一种(长方体构件)
            GT_ISHAPE2 = 15,//I形截面的一种(长方体构件)
            GT_F = 16,//F形截面的一种(长方体构件)
            GT_SZCTZJB = 17,//双凸台形截面1的一种(长方体构件)
            GT_ZDCSZCT = 18,//单凸台形截面2的一种(长方体构件)
            GT_TYXZ = 19,//台阶形柱形截面1(长方体构件)
            GT_SCJBZ = 20,//上缩角板柱形截面2
            GT_SZJBZ = 21,//实心角板柱形截面3
            GT_FIVELINE = 22,
            GT_SIXLINE = 23,

            //柔板机边框
            GT_MC_RECT = 0x00000261,//标准矩形609
            GT_MC_CIRCLE = 0x00000262,//圆形
            GT_MC_FAN = 0x00000263,//扇形,只考虑半圆
            GT_MC_L = 0x00000264,//标准L形
            GT_MC_T = 0x00000265,//标准T形
            GT_MC_LENXING = 0x00000266,//菱形,与矩形类似
            GT_MC_ZLBX = 0x00000267,  //斜角边框形状(X)
            GT_MC_LCSJX_LBX = 0x00000268,  //阶梯形(5):长形边框-好
            GT_MC_ZDLBX = 0x00000269,  //阶梯形(10):窄端两角-好
            GT_MC_ZBBX = 0x0000026A,  //阶梯形(11):窄边小方角-好
            GT_MC_TOPGX = 0x0000026B,  //顶高型（注意:为7-方孔）---X/Y洗得倒置和GT_ZDLBX重复-不要写成xy洗
            GT_MC_TOPJD = 0x0000026C,  //顶尖型(90度角)
            GT_MC_DGX = 0x0000026D,  //倒H型--对称
            GT_MC_BGX = 0x0000026E,  //半H型
            GT_MC_XGX = 0x0000026F,  //小H型
            GT_MC_SCC = 0x00000270,  //双层型――按矩形算

        }

        /// <summary>
        /// Returns Module1's classification for the polyline's handle. area must be non-null,
        /// because m_pImp is read before the call.
        /// </summary>
        public static unsafe SHAPETYPE GetShapeLx(CPolyline area)
        {
            return (SHAPETYPE)Module1.GetShapeLxImp(area.m_pImp);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public static unsafe bool MatchArea(CPolyline areaDes, CPolyline areaSrc, ref CMatrix3d matMatch)
        {
            // The source handle is passed first and the destination second, the reverse of this
            // method's parameter order. matMatch must already hold a matrix, because its m_pImp is
            // handed to Module1. This method never replaces the caller's reference. The result is
            // marshalled as a one-byte bool.
            return Module1.MatchAreaImp(areaSrc.m_pImp, areaDes.m_pImp, matMatch.m_pImp);
        }
        [return: MarshalAs(UnmanagedType.U1)]
        public static unsafe bool MatchArea(CArea areaDes, CArea areaSrc, ref CMatrix3d matMatch)
        {
            // Both areas become polylines, so matching follows the same handle-based path as the
            // polyline overload.
            CPolyline plDes=areaDes.GetPoly();
            CPolyline plSrc = areaSrc.GetPoly();
            return MatchArea(plDes, plSrc, ref matMatch);
        }

        public static SHAPETYPE GetGeoParam(CPolyline pline, out double[] arrParm)
        {
            
            // The transform is discarded; callers that need the alignment matrix use an overload
            // with an out CMatrix3d.
            CMatrix3d matTrans = null;
            return GetGeoParam(pline, out arrParm, out matTrans);
        }

        public static SHAPETYPE GetGeoParam(CArea area, ref bool isMirrorYAxis, ref double dRotate, out CPoint3d pos, out double[] arrParm)
        {   
            return GetGeoParam(area.GetPoly(), ref isMirrorYAxis, ref dRotate, out pos, out arrParm);
        }

        public static SHAPETYPE GetGeoParam(CArea area, out double[] arrParm, out CMatrix3d matTrans)
        {
            return GetGeoParam(area.GetPoly(), out  arrParm, out matTrans);
        }

        public static SHAPETYPE GetGeoParam(CArea area, out double[] arrParm)
        {
            
            CMatrix3d matTrans = null;
            // Takes the area's outline and then follows the same path as the polyline overload
            // above, again dropping the transform.
            CPolyline pline = area.GetPoly();
            matTrans=null;
            return GetGeoParam(pline, out arrParm, out matTrans);
        }

        public static unsafe SHAPETYPE GetShapeLx_Dwh(CPolyline area)
        {
            // Same as GetShapeLx but uses the Dwh routine in Module1, so the two can classify the
            // same outline differently.
            return (SHAPETYPE)Module1.GetShapeLxDwhImp(area.m_pImp);
        }
        public static SHAPETYPE GetGeoParam_Dwh(CPolyline pline,  out double[] arrParm)
        {

            // Mirrors the general GetGeoParam wrapper on the Dwh path and discards the transform.
            CMatrix3d matTrans = null;
            return GetGeoParam_Dwh(pline, out arrParm, out matTrans);
        }
        public static SHAPETYPE GetGeoParam_Dwh(CArea pline, out double[] arrParm, out CMatrix3d matTrans)
        {
            // Converts the area to its polyline before delegating, so callers with a CArea still
            // receive the matrix.
            return GetGeoParam_Dwh(pline.GetPoly(), out arrParm, out matTrans);
        }
        public static SHAPETYPE GetGeoParam_Dwh(CArea pline, out double[] arrParm)
        {

            CMatrix3d matTrans = null;
            CPolyline pline1 = pline.GetPoly();
            matTrans = null;
            return GetGeoParam_Dwh(pline1, out arrParm, out matTrans);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        private static bool IsTorus(CPolyline area, ref double diaOutter, ref double diaInner, ref CPoint3d orignPt)
        {
            return false;
        }

        private static SHAPETYPE GetTorusParm(CPolyline pline, out double[] arrParm, out CMatrix3d matTrans)
        {
            arrParm = null;
            matTrans = null;
            return SHAPETYPE.GT_CIRQUE;
        }

    }// CShapeMatcher;
}
