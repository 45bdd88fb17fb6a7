/*
 * Opens a database connection to the given file, makes sure three tables exist, and fills them
 * from the active Revit document: one row per project-information parameter, three count rows for
 * dimensions, sheets and spatial elements, and one row per schedule holding the cell texts of its
 * first body row. Each table is prepared, bound to the shared connection in standBaseOpr, filled
 * with InsertRow and SetAs calls, then written with DoUpdataSql before the next table starts. The
 * connection is closed only after the third table is written.
 */
using Autodesk.Revit.DB;
using VeldeVo.Common.RevitClass;
using VeldeVo.ImportExport.Data.Data;
using VeldeVo.ImportExport.Data.Standard;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.AccessControl;
namespace ProjectAutoScore.AutoScore
{
    class ExportRevitProjectInfo
    {
        /// <summary>
        /// Protected, so derived classes can reach it; each DoExport call replaces it with a new
        /// connection.
        /// </summary>
        protected CBimConnectOpr standBaseOpr;
        public ExportRevitProjectInfo()
        {

        }

        /// <summary>
        /// Returns false only when the connection fails; otherwise returns true after all three
        /// tables are written.
        /// </summary>
        public bool DoExport(string sPBIMFile, Document docCur)
        {
            standBaseOpr = new CBimConnectOpr();
            // A failed connect returns at once, before any table is touched, so there is nothing
            // to close.
            if (!standBaseOpr.ConnectDb(true, sPBIMFile))
            {
                return false;
            }
            #region 导出项目信息
            RevitProjectInfoTable projectInfoTable = new RevitProjectInfoTable();
            // Each table gets its fields and the shared connection before its existence check and
            // before rows are staged.
            projectInfoTable.InitFieldStr();
            projectInfoTable.SetConnectOpr(standBaseOpr);
            // The table is created only when missing; an existing table is reused, and no rows are
            // deleted here, so new rows are added to it.
            if (!standBaseOpr.IsTableExsit(projectInfoTable.TableName))
            {

                standBaseOpr.DoCreateSQLTable(projectInfoTable);
            }
            ProjectInfo projectInfo = docCur.ProjectInformation;
            ParameterSet parameterSet = (projectInfo as Element).Parameters;
            string parmName;
            string parmValeu;
            // One row per parameter, including parameters whose value is empty; the name comes
            // from the definition and the value is read as text by GetElementValue.
            foreach (Parameter s_parmr in parameterSet)
            {
                parmName = s_parmr.Definition.Name;
                parmValeu = CommonRevitClass.RevitComMethod.GetElementValue(s_parmr);

                int rowid = projectInfoTable.InsertRow();
                // The id column repeats whatever index InsertRow returns, so id always matches the
                // row's own index.
                projectInfoTable.SetAsInteger(RevitProjectInfoTable.CFieldInfo.id, rowid, rowid);
                projectInfoTable.SetAsString(RevitProjectInfoTable.CFieldInfo.parmname, rowid, parmName);
                projectInfoTable.SetAsString(RevitProjectInfoTable.CFieldInfo.parmvalue, rowid, parmValeu);
            }
            // The rows staged above are written to the database here.
            projectInfoTable.DoUpdataSql();
            #endregion

            #region 其他信息统计
            RevitOtherInfoTable otherInfoTable = new RevitOtherInfoTable();
            otherInfoTable.InitFieldStr();
            otherInfoTable.SetConnectOpr(standBaseOpr);
            if (!standBaseOpr.IsTableExsit(otherInfoTable.TableName))
            {
                standBaseOpr.DoCreateSQLTable(otherInfoTable);
            }
            List<Element> eleList = new List<Element>();
            #region 注释统计
            eleList = (new FilteredElementCollector(docCur)
                .OfClass(typeof(Autodesk.Revit.DB.Dimension))).ToList();

            // Each statistic is a single row with a type key and a count; for example, a model
            // with 12 sheets gives the row "dwg" with count 12.
            int rowid2 = otherInfoTable.InsertRow();
            otherInfoTable.SetAsInteger(RevitOtherInfoTable.CFieldInfo.id, rowid2, rowid2);
            otherInfoTable.SetAsString(RevitOtherInfoTable.CFieldInfo.typeName, rowid2, "dim");
            otherInfoTable.SetAsInteger(RevitOtherInfoTable.CFieldInfo.count, rowid2, eleList.Count);
            #endregion

            #region 图纸统计
            eleList = new FilteredElementCollector(docCur)
                .OfClass(typeof(Autodesk.Revit.DB.ViewSheet)).ToList();
            rowid2 = otherInfoTable.InsertRow();
            otherInfoTable.SetAsInteger(RevitOtherInfoTable.CFieldInfo.id, rowid2, rowid2);
            otherInfoTable.SetAsString(RevitOtherInfoTable.CFieldInfo.typeName, rowid2, "dwg");
            otherInfoTable.SetAsInteger(RevitOtherInfoTable.CFieldInfo.count, rowid2, eleList.Count);
            #endregion

            #region 房间统计
            // Stored under "room", counting what the SpatialElement class filter returns.
            eleList = new FilteredElementCollector(docCur)
                 .OfClass(typeof(Autodesk.Revit.DB.SpatialElement)).ToList();
            rowid2 = otherInfoTable.InsertRow();
            otherInfoTable.SetAsInteger(RevitOtherInfoTable.CFieldInfo.id, rowid2, rowid2);
            otherInfoTable.SetAsString(RevitOtherInfoTable.CFieldInfo.typeName, rowid2, "room");
            otherInfoTable.SetAsInteger(RevitOtherInfoTable.CFieldInfo.count, rowid2, eleList.Count);

            #endregion
            otherInfoTable.DoUpdataSql();
            #endregion
            #region 统计报表
            RevitReportInfoTable reportTable = new RevitReportInfoTable();
            reportTable.InitFieldStr();
            reportTable.SetConnectOpr(standBaseOpr);
            if (!standBaseOpr.IsTableExsit(reportTable.TableName))
            {
                standBaseOpr.DoCreateSQLTable(reportTable);
            }
            eleList = (new FilteredElementCollector(docCur)
                .OfClass(typeof(Autodesk.Revit.DB.ViewSchedule))).ToList();
            TableData tableData;
            TableSectionData tableSectionData;
            foreach (ViewSchedule s_ele in eleList)
            {
                tableData = s_ele.GetTableData();
                // Only the body section is read, and row 0 is its first row; each column's text is
                // followed by ";", so columns "Name" and "Area" give "Name;Area;", and zero
                // columns give an empty string.
                tableSectionData = tableData.GetSectionData(SectionType.Body);
                string sValue = "";
                for (int iCol = 0; iCol < tableSectionData.NumberOfColumns; iCol++)
                {
                    sValue += tableSectionData.GetCellText(0, iCol) + ";";
                }
                string sName = s_ele.Name;
                int rowid3 = reportTable.InsertRow();
                reportTable.SetAsInteger(RevitReportInfoTable.CFieldInfo.id, rowid3, rowid3);
                reportTable.SetAsString(RevitReportInfoTable.CFieldInfo.reportName, rowid3, sName);
                reportTable.SetAsString(RevitReportInfoTable.CFieldInfo.info, rowid3, sValue);
            }
            reportTable.DoUpdataSql();
            #endregion
            // Closed only after the report rows are written.
            standBaseOpr.Close();
            return true;
        }
    }
}
