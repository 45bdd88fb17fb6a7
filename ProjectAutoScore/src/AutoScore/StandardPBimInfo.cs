/*
 * Loads a reference PBIM file for scoring and builds a light model of an axis grid from PBIM axis
 * strings. StandardPBimInfo reads the file once in its constructor and hands the loaded data to
 * AutoScore_GJInfo to produce score items. SimPBIMAxisInfo parses arc and line axis records into
 * Revit curves, intersects every pair, merges intersections lying within 0.03 of each other into
 * shared points, and picks a base point from them. SimAxisLine holds one axis and
 * SimAxisIntersectPt holds one merged point.
 */
using VeldeVo.Common.RevitClass;
using VeldeVo.ImportExport.Data.Data;
using VeldeVo.ImportExport.Data.Excel;
using VeldeVo.ImportExport.Data.Geo;
using VeldeVo.ImportExport.Data.PBim;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Linq;
using VeldeVo.ImportExport.Data.ModelProvider;

namespace ProjectAutoScore.AutoScore
{
    class StandardPBimInfo : IDisposable
    {
        protected PBIMDataInfo standPBIMInfo;
        
        /// <summary>
        /// The file is read once here; every GetGjInfo call works from this loaded data.
        /// </summary>
        public StandardPBimInfo(string sStandPBIMPath)
        {
            standPBIMInfo = new PBIMDataInfo();
            standPBIMInfo.InitDataInfo(sStandPBIMPath);
        }


        /// <summary>
        /// Returns false only when no data is loaded. Otherwise AutoScore_GJInfo fills dataItemArr
        /// from the loaded data and the method returns true.
        /// </summary>
        public bool GetGjInfo(ref List<ScoreDataItem> dataItemArr)
        {
          
            if (standPBIMInfo == null)
            {
                return false;
            }

            AutoScore_GJInfo autoScoreGJInfo = new AutoScore_GJInfo();
            autoScoreGJInfo.GetStandardPBimData(standPBIMInfo);
            autoScoreGJInfo.GetStandardPBimGjType(ref dataItemArr);

            return true;
        }



        public void Dispose()
        {
            if (standPBIMInfo != null)
                standPBIMInfo.Dispose();
        }
    }

    //简易的轴线显示
    class SimPBIMAxisInfo
    {
        public class SimAxisLine
        {
            public string sName { get; set; }
            public Curve line{get;set;}

            /// <summary>
            /// Returns the first intersection point only when Revit reports
            /// SetComparisonResult.Overlap with a non-empty result; any other outcome gives null.
            /// Only results[0] is kept, even when the curves meet more than once.
            /// </summary>
            public XYZ IntersectWith(SimAxisLine checkAxisLine)
            {
                IntersectionResultArray results;
                SetComparisonResult sct = this.line.Intersect(checkAxisLine.line, out results);
                if (sct != SetComparisonResult.Overlap || results.IsEmpty)
                {
                    return null;
                }
                return results[0].XYZPoint;
            }
        }

        public  class SimAxisIntersectPt
        {
            public XYZ IntersectPt { get; set; }
            protected List<SimAxisLine> axisLineList;

            public SimAxisIntersectPt(XYZ pt)
            {
                IntersectPt = pt;
                axisLineList = new List<SimAxisLine>();
            }

            /// <summary>
            /// Two points count as the same when their distance is under 0.03, in the same units as
            /// the parsed coordinates. This tolerance governs both the merging here and the
            /// matching between two grids.
            /// </summary>
            public bool CheckPtSame(XYZ interPt)
            {
                if (this.IntersectPt.DistanceTo(interPt) < 0.03)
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

        /// <summary>
        /// Both lists only grow and nothing clears them, so a second InitDataInfo call adds to the
        /// existing grid.
        /// </summary>
        protected List<SimAxisLine> axisLineList;
        protected List<SimAxisIntersectPt> axisIntersectPtList;
        public List<SimAxisIntersectPt> AxisIntersectPtList { get { return this.axisIntersectPtList; } }
        public XYZ AxisBasePt { get; set; }
        public SimPBIMAxisInfo()
        {
            axisLineList = new List<SimAxisLine>();
            axisIntersectPtList = new List<SimAxisIntersectPt>();
        }

        /// <summary>
        /// ARC is read as arcs and HOR, OBL, OTHER and VER as straight lines, all at Z = 0. Every
        /// ordered pair (i, j) with i ≠ j is intersected, so each pair is tested twice and both
        /// lines are added to the merged point on each hit. Always returns true.
        /// </summary>
        public bool InitDataInfo(PBIMRevitAxisInfo axisInfo)
        {
            //构件轴线信息
          
            BuildAxisInfo(axisInfo.ARC, false);
            BuildAxisInfo(axisInfo.HOR, true);
            BuildAxisInfo(axisInfo.OBL, true);
            BuildAxisInfo(axisInfo.OTHER, true);
            BuildAxisInfo(axisInfo.VER, true);

            for(int i = 0;i<this.axisLineList.Count;i++)
            {
                for(int j= 0;j<this.axisLineList.Count;j++)
                {
                    if(i !=j)
                    {
                        XYZ interPt = this.axisLineList[i].IntersectWith(this.axisLineList[j]);
                        if (interPt != null)
                        {
                            // Returns the existing point within tolerance, or a newly added one.
                            SimAxisIntersectPt curIntersectPt = TryGetIntersectPtPtr(interPt);
                            if (curIntersectPt != null)
                            {
                                curIntersectPt.AddAxisInfo(this.axisLineList[i]);
                                curIntersectPt.AddAxisInfo(this.axisLineList[j]);
                            }
                        }
                    }

                }
            }

            // The base point is the intersection with the smallest X, with ties broken by the
            // smallest Y; for example, (1,5), (1,2) and (3,0) give (1,2). The tie test uses exact
            // equality on X. With no intersections, AxisBasePt stays unset.
            if(axisIntersectPtList.Count > 0)
            {
                this.AxisBasePt = axisIntersectPtList[0].IntersectPt;
                for (int i = 1; i < axisIntersectPtList.Count; i++)
                {
                    XYZ pttemp = axisIntersectPtList[i].IntersectPt;
                    if(this.AxisBasePt.X > pttemp.X || (this.AxisBasePt.X == pttemp.X && this.AxisBasePt.Y > pttemp.Y))
                    {
                        this.AxisBasePt = pttemp;
                    }
                }
            }

            return true;
        }
        protected SimAxisIntersectPt TryGetIntersectPtPtr(XYZ interPt)
        {
            foreach (SimAxisIntersectPt iter in this.axisIntersectPtList)
            {
                if (iter.CheckPtSame(interPt))
                {
                    return iter;
                }
            }

            SimAxisIntersectPt newPt = new SimAxisIntersectPt(interPt);
            this.axisIntersectPtList.Add(newPt);
            return newPt;
        }

        protected void BuildAxisInfo(string sAxisInfo, bool bIsLine)
        {
            // An empty string adds nothing.
            if (sAxisInfo.Length <=0)
            {
                return;
            }

            // Fields are separated by '|' and read in fixed-size records: 12 fields per line
            // record and 21 per arc record.
            string[] sGroupInfoArr = sAxisInfo.Split('|');

            if(bIsLine)
            {
                for (int i = 0; i < sGroupInfoArr.Length; i += 12)
                {
                    // An incomplete trailing record is dropped. For example, 30 line fields give
                    // records starting at 0 and 12; the record at 24 would need index 35, so the
                    // loop stops.
                    if (i + 11 >= sGroupInfoArr.Length)
                    {
                        break;
                    }
                    // Field 0 is the name, fields 8 and 9 are the start X and Y, and fields 10 and
                    // 11 are the end X and Y; any field that does not parse stays 0.
                    string sName = sGroupInfoArr[i];
                    string sCenterX = sGroupInfoArr[i+8];
                    string sCenterY = sGroupInfoArr[i + 9];
                    double dCenterX=0;
                    double dCenterY=0;
                    double.TryParse(sCenterX, out dCenterX);
                    double.TryParse(sCenterY, out dCenterY);

                    string sEndX = sGroupInfoArr[i + 10];
                    string sEndY = sGroupInfoArr[i + 11];
                    double dEndX = 0;
                    double dEndY = 0;
                    double.TryParse(sEndX, out dEndX);
                    double.TryParse(sEndY, out dEndY);

                    XYZ startPt = new XYZ(dCenterX, dCenterY, 0);
                    XYZ endPt = new XYZ(dEndX, dEndY, 0);
                    // Revit refuses a bound line whose endpoints nearly coincide, so a record with
                    // equal start and end points throws here.
                    Line curLine = Line.CreateBound(startPt, endPt);
                    SimAxisLine curAxisLinetemp = new SimAxisLine();
                    curAxisLinetemp.sName = sName;
                    curAxisLinetemp.line = curLine;
                    axisLineList.Add(curAxisLinetemp);
                }
            }
            else
            {
                for (int i = 0; i < sGroupInfoArr.Length; i += 21)
                {
                    if (i + 20 >= sGroupInfoArr.Length)
                    {
                        break;
                    }
                    string sName = sGroupInfoArr[i];

                    string sCenterX = sGroupInfoArr[i + 8];
                    string sCenterY = sGroupInfoArr[i + 9];
                    double dCenterX = 0;
                    double dCenterY = 0;
                    double.TryParse(sCenterX, out dCenterX);
                    double.TryParse(sCenterY, out dCenterY);

                    string sEndX = sGroupInfoArr[i + 10];
                    string sEndY = sGroupInfoArr[i + 11];
                    double dEndX = 0;
                    double dEndY = 0;
                    double.TryParse(sEndX, out dEndX);
                    double.TryParse(sEndY, out dEndY);

                    // Fields 19 and 20 are the two values whose difference sets the arc parameter
                    // below.
                    string sJD1 = sGroupInfoArr[i + 19];
                    string sJD2 = sGroupInfoArr[i + 20];
                    double dJD1 = 0;
                    double dJD2 = 0;
                    double.TryParse(sJD1, out dJD1);
                    double.TryParse(sJD2, out dJD2);

                    XYZ startPt = new XYZ(dCenterX, dCenterY, 0);
                    XYZ endPt = new XYZ(dEndX, dEndY, 0);

                    // The value passed to CBimBorder is the tangent of a quarter of dJD2 minus
                    // dJD1; for example, dJD1 = 0 and dJD2 = π give tan(π/4) = 1.
                    double rBd =Math.Tan((dJD2 - dJD1) / 4);
                    VeldeVo.ImportExport.Data.Geo.CBimBorder border = new VeldeVo.ImportExport.Data.Geo.CBimBorder(startPt, endPt, rBd);
                    Curve curLine = border.GetArc();

                    SimAxisLine curAxisLinetemp = new SimAxisLine();
                    curAxisLinetemp.sName = sName;
                    curAxisLinetemp.line = curLine;
                    axisLineList.Add(curAxisLinetemp);
                }

            }
          
        }
    }
}
