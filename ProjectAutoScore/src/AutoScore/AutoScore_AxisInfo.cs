/*
 * Compares the axis grid of a source model with a modified one by reducing each grid to a set of
 * axis intersection points, then scores the match as 1 or 0 and records a reason when it fails.
 * CampAxisInfo feeds both PBIMRevitAxisInfo inputs into two SimPBIMAxisInfo builders and compares
 * their point counts. It then looks up every source point in the modified set, and on success
 * stores the offset between the two base points in AxisTransXYZ.
 */
using VeldeVo.Common.RevitClass;
using VeldeVo.ImportExport.Data.Data;
using VeldeVo.ImportExport.Data.Excel;
using VeldeVo.ImportExport.Data.Geo;
using VeldeVo.ImportExport.Data.PBim;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using System.Collections.Generic;
using System.Data.SQLite;
using VeldeVo.ImportExport.Data.ModelProvider;

namespace ProjectAutoScore.AutoScore
{
    class AutoScore_AxisInfo
    {
        protected SimPBIMAxisInfo pbimAxisInfoSrc;
        protected SimPBIMAxisInfo pbimAxisInfoMdf;
        /// <summary>
        /// Errors are appended and never cleared here, so one instance collects messages across
        /// calls.
        /// </summary>
        public List<SimErrInfo> SimErrInfoArr { get; set; }
        protected XYZ axisTransXYZ;
        public XYZ AxisTransXYZ { get { return this.axisTransXYZ; } }

        public AutoScore_AxisInfo()
        {
            SimErrInfoArr = new List<SimErrInfo>();
            pbimAxisInfoSrc = new SimPBIMAxisInfo();
            pbimAxisInfoMdf = new SimPBIMAxisInfo();
            axisTransXYZ = new XYZ();
        }

        /// <summary>
        /// Always returns true, and the outcome is carried in dCurScore. The score starts at 1 and
        /// drops to 0 on null input, on differing point counts, or when any source point has no
        /// modified point within CheckPtSame's distance. When neither grid has intersections, the
        /// score stays 1 and AxisTransXYZ keeps its previous value.
        /// </summary>
        public bool CampAxisInfo(PBIMRevitAxisInfo axisInfoSrc, PBIMRevitAxisInfo axisInfoMdf,ref double dCurScore)
        {
            dCurScore = 1;
            //获取轴线
            if(axisInfoSrc == null || axisInfoMdf ==null)
            {
                SimErrInfo errinfotemp = new SimErrInfo();
                errinfotemp.CampErrorMode = CampErrorMode.eProject_AxisInfoErr;
                errinfotemp.ErrInfo = string.Format("轴线为空。");
                SimErrInfoArr.Add(errinfotemp);
                dCurScore = 0;
                return true;
            }

            // InitDataInfo appends to the builders' lists, which this instance reuses, so a second
            // CampAxisInfo call on the same instance mixes the earlier grids into the comparison.
            pbimAxisInfoSrc.InitDataInfo(axisInfoSrc);
            pbimAxisInfoMdf.InitDataInfo(axisInfoMdf);

         
            if(pbimAxisInfoMdf.AxisIntersectPtList.Count == 0 && pbimAxisInfoSrc.AxisIntersectPtList.Count == 0)
            {
                //标准轴线为0
                return true;
            }

            if (pbimAxisInfoSrc.AxisIntersectPtList.Count != pbimAxisInfoMdf.AxisIntersectPtList.Count||
                pbimAxisInfoMdf.AxisIntersectPtList.Count ==0)
            {
                SimErrInfo errinfotemp = new SimErrInfo();
                errinfotemp.CampErrorMode = CampErrorMode.eProject_AxisInfoErr;
                errinfotemp.ErrInfo = string.Format("轴线绘制错误。");
                SimErrInfoArr.Add(errinfotemp);
                dCurScore = 0;
                return true;
            }

            foreach(SimPBIMAxisInfo.SimAxisIntersectPt iter in pbimAxisInfoSrc.AxisIntersectPtList)
            {
                XYZ interPt = iter.IntersectPt;
                //查找
                bool bFindPt = false;
                foreach (SimPBIMAxisInfo.SimAxisIntersectPt iter1 in pbimAxisInfoMdf.AxisIntersectPtList)
                {
                    if(iter1.CheckPtSame(interPt))
                    {
                        bFindPt = true;
                        break;
                    }
                }

                if(!bFindPt)
                {
                    SimErrInfo errinfotemp = new SimErrInfo();
                    errinfotemp.CampErrorMode = CampErrorMode.eProject_AxisInfoErr;
                    errinfotemp.ErrInfo = string.Format("轴线绘制错误。");
                    SimErrInfoArr.Add(errinfotemp);
                    dCurScore = 0;
                    return true;
                }
            }

            //转换
            axisTransXYZ = pbimAxisInfoSrc.AxisBasePt - pbimAxisInfoMdf.AxisBasePt;

            return true;
        }
    }
}
