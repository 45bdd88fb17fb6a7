/*
 * Turns pipe-delimited axis (grid) records into Revit lines and arcs and collects every point
 * where two axes cross. Points closer than 0.03 are merged, and the lowest-X, then lowest-Y point
 * becomes the base point. AutoScore_AxisInfo builds one such set from a source description and one
 * from a modified description. It scores 1 when the counts agree and every source point has a
 * nearby modified point, otherwise 0 with an error record. On success it stores the offset between
 * the two base points. No list is ever cleared, so each InitDataInfo call adds to what earlier
 * calls built.
 */
using Autodesk.Revit.DB;
using VeldeVo.ImportExport.Data.Data;
using VeldeVo.ImportExport.Data.Geo;
using VeldeVo.ImportExport.Data.Rule;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ProjectAutoScore.AutoScore
{
    /// <summary>
    /// Holds the parsed axes of one description together with their merged intersection points.
    /// </summary>
    class SimPBIMAxisInfo
    {



        /// <summary>
        /// Stays null until InitDataInfo finds at least one intersection.
        /// </summary>
        public XYZ AxisBasePt { get; set; }
        /// <summary>
        /// 获取轴线交点位置
        /// </summary>
        protected List<SimAxisIntersectPt> axisIntersectPtList;
        public List<SimAxisIntersectPt> AxisIntersectPtList
        { get { return this.axisIntersectPtList; } }
        public SimPBIMAxisInfo()
        {
            axisLineList = new List<SimAxisLine>();
            axisIntersectPtList = new List<SimAxisIntersectPt>();

        }
        /// <summary>
        /// Axes are appended in ARC, HOR, OBL, OTHER, VER order as InitDataInfo parses them.
        /// </summary>
        protected List<SimAxisLine> axisLineList;
        public bool InitDataInfo(PBIMRevitAxisInfo axisInfo)
        {

            // Only ARC records are read as arcs (21 fields each). All other groups are read as
            // straight lines (12 fields each).
            BuildAxisInfo(axisInfo.ARC, false);
            BuildAxisInfo(axisInfo.HOR, true);
            BuildAxisInfo(axisInfo.OBL, true);
            BuildAxisInfo(axisInfo.OTHER, true);
            BuildAxisInfo(axisInfo.VER, true);
            //分析轴线的交点的PT
            for (int i = 0; i < axisLineList.Count; i++)
            {
                // Loops over ordered pairs, so each pair of axes is tested twice. Both results
                // fall on the same merged point, so each axis is added to that point twice per
                // partner.
                for (int j = 0; j < axisLineList.Count; j++)
                {
                    if (i != j)
                    {
                        XYZ intersectPt = axisLineList[i].IntersectWith(axisLineList[j]);
                        if (null != intersectPt)
                        {
                            // TryGetIntersectPtPtr creates and appends a point when none is near,
                            // so it never returns null here.
                            SimAxisIntersectPt oPtr = TryGetIntersectPtPtr(intersectPt);
                            if (oPtr != null)
                            {
                                oPtr.AddAxisInfo(axisLineList[i]);
                                oPtr.AddAxisInfo(axisLineList[j]);

                            }

                        }
                    }
                }
            }
            if (this.axisIntersectPtList.Count > 0)
            {
                // A candidate replaces the base when it is smaller in X or, with equal X, smaller
                // in Y, so the result is the lowest-X, then lowest-Y point whatever the list order.
                AxisBasePt = this.axisIntersectPtList[0].IntersectPt;
                for (int i = 1; i < this.axisIntersectPtList.Count; i++)
                {
                    XYZ sPt1 = this.axisIntersectPtList[i].IntersectPt;
                    if (AxisBasePt.X > sPt1.X || (AxisBasePt.X == sPt1.X && AxisBasePt.Y > sPt1.Y))
                    {
                        AxisBasePt = sPt1;

                    }

                }
            }
            return true;
        }

        /// <summary>
        /// Scans the points in insertion order, and the first one within 0.03 wins. For example,
        /// with (10,0,0) stored, (10.02,0,0) merges into it, while (10.05,0,0) becomes a new entry.
        /// </summary>
        protected SimAxisIntersectPt TryGetIntersectPtPtr(XYZ interPt)
        {
            foreach (var oIntersectPt in axisIntersectPtList)
            {
                if (oIntersectPt.CheckPtSame(interPt))
                {
                    return oIntersectPt;
                }
            }
            SimAxisIntersectPt oPtr = new SimAxisIntersectPt(interPt);
            axisIntersectPtList.Add(oPtr);
            return oPtr;
        }

        /// <summary>
        /// An empty string adds nothing. A null string fails at the Length check.
        /// </summary>
        protected void BuildAxisInfo(string sAxisInfo, bool bIsLine)
        {
            if (sAxisInfo.Length <= 0)
            {
                return;
            }
            string[] infoArr = sAxisInfo.Split('|');
            if (bIsLine == true)
            {
                // Each line record uses field 0 for the name, fields 8–9 for the start X/Y and
                // fields 10–11 for the end X/Y. All Z values are 0.
                for (int i = 0; i < infoArr.Length; i = i + 12)
                {
                    // An incomplete trailing record ends parsing. With 30 fields, records start at
                    // 0 and 12; at 24, 35 ≥ 30, so parsing stops.
                    if (i + 11 >= infoArr.Length)
                    {
                        return;
                    }
                    string sAxisName = infoArr[i];
                    string sInfoX1 = infoArr[i + 8];
                    string sInfoY1 = infoArr[i + 9];
                    double dblInfoX1 = 0;
                    double dblInfoY1 = 0;
                    // A field that fails to parse leaves its coordinate at 0 rather than rejecting
                    // the record.
                    Double.TryParse(sInfoX1, out dblInfoX1);
                    Double.TryParse(sInfoY1, out dblInfoY1);

                    string sInfoX2 = infoArr[i + 10];
                    string sInfoY2 = infoArr[i + 11];
                    double dblInfoX2 = 0;
                    double dblInfoY2 = 0;
                    Double.TryParse(sInfoX2, out dblInfoX2);
                    Double.TryParse(sInfoY2, out dblInfoY2);

                    // Revit rejects endpoints closer than its short-curve tolerance, so a record
                    // whose two endpoints coincide makes this call throw.
                    Autodesk.Revit.DB.Line line = Autodesk.Revit.DB.Line.CreateBound(new XYZ(dblInfoX1, dblInfoY1, 0.0), new XYZ(dblInfoX2, dblInfoY2, 0.0));
                    SimAxisLine oAxisLine = new SimAxisLine();
                    oAxisLine.sName = sAxisName;
                    oAxisLine.line = line;
                    axisLineList.Add(oAxisLine);
                }
            }
            else
            {
                // Arc records keep the same endpoint fields as lines and add the start and end
                // angles in fields 19 and 20.
                for (int i = 0; i < infoArr.Length; i = i + 21)
                {
                    if (i + 20 >= infoArr.Length)
                    {
                        break;
                    }
                    string sAxisName = infoArr[i];
                    string sInfoX1 = infoArr[i + 8];
                    string sInfoY1 = infoArr[i + 9];
                    double dblInfoX1 = 0;
                    double dblInfoY1 = 0;
                    Double.TryParse(sInfoX1, out dblInfoX1);
                    Double.TryParse(sInfoY1, out dblInfoY1);

                    string sInfoX2 = infoArr[i + 10];
                    string sInfoY2 = infoArr[i + 11];
                    double dblInfoX2 = 0;
                    double dblInfoY2 = 0;
                    Double.TryParse(sInfoX2, out dblInfoX2);
                    Double.TryParse(sInfoY2, out dblInfoY2);

                    string strStartAngle = infoArr[i + 19];
                    string strEndAngle = infoArr[i + 20];
                    double dblStartAngle = 0;
                    double dblEndAngle = 0;
                    Double.TryParse(strStartAngle, out dblStartAngle);
                    Double.TryParse(strEndAngle, out dblEndAngle);
                    // The third argument is the tangent of a quarter of the sweep. For a sweep of
                    // π it is tan(π/4) = 1, and for a sweep of 0 it is 0.
                    CBimBorder border = new CBimBorder(new XYZ(dblInfoX1, dblInfoY1, 0.0),
                                                                new XYZ(dblInfoX2, dblInfoY2, 0.0),
                                                                Math.Tan((dblEndAngle - dblStartAngle) / 4));
                    SimAxisLine oAxisLine = new SimAxisLine();
                    oAxisLine.sName = sAxisName;
                    oAxisLine.line = border.GetArc();
                    axisLineList.Add(oAxisLine);
                }
            }
        }
        public class SimAxisLine
        {
            public string sName { get; set; }
            public Curve line { get; set; }
            public XYZ IntersectWith(SimAxisLine checkAxisLine)
            {
                IntersectionResultArray resultArr;
                // resultArr is only read when the result is Overlap, which short-circuits past a
                // non-crossing case. Only the first result is used, so a second crossing between
                // an arc and a line is ignored.
                SetComparisonResult result = this.line.Intersect(checkAxisLine.line, out resultArr);
                if (result != SetComparisonResult.Overlap || resultArr.IsEmpty == true)
                {
                    return null;
                }
                else
                {
                    IntersectionResult iPt = resultArr.get_Item(0);
                    return iPt.XYZPoint;
                }
            }
        }
        /// <summary>
        /// An intersection position plus every axis reported at it, duplicates included.
        /// </summary>
        public class SimAxisIntersectPt
        {
            protected List<SimAxisLine> axisLineList;
            public XYZ IntersectPt { get; set; }
            public SimAxisIntersectPt(XYZ pt)
            {
                IntersectPt = pt;
                axisLineList = new List<SimAxisLine>();
            }
            public bool CheckPtSame(XYZ interPt)
            {
                // The tolerance is an absolute distance in the same units as the parsed
                // coordinates.
                if (IntersectPt.DistanceTo(interPt) < 0.03)
                {
                    return true;

                }
                return false;
            }
            public void AddAxisInfo(SimAxisLine axisLine)
            {

                axisLineList.Add(axisLine);


            }
        }
    }

    /// <summary>
    /// Compares a source axis layout with a modified one and reports a score along with any error
    /// records.
    /// </summary>
    class AutoScore_AxisInfo
    {



        /// <summary>
        /// Errors accumulate across calls; nothing here clears them.
        /// </summary>
        public List<SimErrInfo> SimErrInfoArr { get; set; }

        protected SimPBIMAxisInfo pbimAxisInfoSrc = new SimPBIMAxisInfo();
        protected SimPBIMAxisInfo pbimAxisInfoMdf = new SimPBIMAxisInfo();
        public AutoScore_AxisInfo()
        {
            SimErrInfoArr = new List<SimErrInfo>();
        }

        /// <summary>
        /// Stays (0,0,0) unless the comparison succeeds.
        /// </summary>
        protected XYZ axisTransXYZ = new XYZ();
        public XYZ AxisTransXYZ
        {
            get { return axisTransXYZ; }
        }

        /// <summary>
        /// 评比轴线项目
        /// </summary>
        /// <returns></returns>
        public bool CampAxisInfo(PBIMRevitAxisInfo axisInfoSrc, PBIMRevitAxisInfo axisInfoMdf, ref double dCurScore)
        {
            // Always returns true. The outcome is carried in dCurScore (1 or 0) and in
            // SimErrInfoArr.
            dCurScore = 1;
            if (axisInfoSrc == null || axisInfoMdf == null)
            {
                SimErrInfo oSimErrInfo = new SimErrInfo();
                oSimErrInfo.CampErrorMode = CampErrorMode.eProject_AxisInfoErr;
                oSimErrInfo.ErrInfo = string.Format("轴线为空。");
                this.SimErrInfoArr.Add(oSimErrInfo);
                dCurScore = 0;
                return true;
            }
            pbimAxisInfoSrc.InitDataInfo(axisInfoSrc);
            pbimAxisInfoMdf.InitDataInfo(axisInfoMdf);
            // When neither side has any intersection, the score stays 1 with no error, and the
            // offset stays zero.
            if (pbimAxisInfoMdf.AxisIntersectPtList.Count == 0 &&
                pbimAxisInfoSrc.AxisIntersectPtList.Count == 0)
            {
                return true;
            }
            if (pbimAxisInfoSrc.AxisIntersectPtList.Count != pbimAxisInfoMdf.AxisIntersectPtList.Count
                || pbimAxisInfoMdf.AxisIntersectPtList.Count == 0)
                
            {
                SimErrInfo oSimErrInfo = new SimErrInfo();
                oSimErrInfo.CampErrorMode = CampErrorMode.eProject_AxisInfoErr;
                oSimErrInfo.ErrInfo = string.Format("轴线绘制错误。");
                this.SimErrInfoArr.Add(oSimErrInfo);
                dCurScore = 0;
                return true;
            }
            else
            {

                // Matching is one-way and does not consume modified points: each source point only
                // needs some modified point within 0.03.
                foreach (var pt in pbimAxisInfoSrc.AxisIntersectPtList)
                {
                    XYZ ptSrc = pt.IntersectPt;
                    bool bfind = false;
                    foreach (var pt1 in pbimAxisInfoMdf.AxisIntersectPtList)
                    {
                        if (pt1.CheckPtSame(ptSrc))
                        {
                            bfind = true;
                            break;
                        }
                    }
                    if (bfind == false)
                    {
                        SimErrInfo oSimErrInfo = new SimErrInfo();
                        oSimErrInfo.CampErrorMode = CampErrorMode.eProject_AxisInfoErr;
                        oSimErrInfo.ErrInfo = string.Format("轴线绘制错误。");
                        this.SimErrInfoArr.Add(oSimErrInfo);
                        dCurScore = 0;
                        return true;

                    }
                }
                // Source base minus modified base. For example, source (10,5,0) and modified
                // (12,5,0) give (-2,0,0).
                this.axisTransXYZ = this.pbimAxisInfoSrc.AxisBasePt - pbimAxisInfoMdf.AxisBasePt;
            }


            return true;
        }
    }
}
