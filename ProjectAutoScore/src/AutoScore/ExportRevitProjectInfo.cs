/*
 * Writes project information from an open Revit document into three tables of a PBIM database
 * file. It stores each project-information parameter as a name/value pair, counts of dimensions,
 * sheets and spatial elements, and the column headings of each schedule. The three CSQLDataSet
 * subclasses each define an integer primary key plus two columns, and set their table name in
 * InitFieldStr, which must run before TableName is read or the table is created. DoExport
 * connects, creates each table only when it is missing, fills rows in memory, writes them with
 * DoUpdataSql, and closes the connection at the end.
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
    /// <summary>
    /// Schema for project parameters: id as the integer primary key, with the parameter name and
    /// its value as text.
    /// </summary>
    class RevitProjectInfoTable : CSQLDataSet
    {
        public RevitProjectInfoTable()
        {
        }

        /// <summary>
        /// Returns 0 in every case; the table name is assigned here rather than in the constructor.
        /// </summary>
        public virtual int InitFieldStr()
        {
            AddField(CFieldInfo.id, FieldType.eFT_Int);
            AddField(CFieldInfo.parmname, FieldType.eFT_CharArr);
            AddField(CFieldInfo.parmvalue, FieldType.eFT_CharArr);
            SetFieldPK(GetFieldIndex(CFieldInfo.id));

            this.TableName = "revitProjectInfo";
            return 0;
        }
        /// <summary>
        /// Column names are shared by the schema setup and the SetAs calls, so renaming one changes
        /// both the created column and the field written.
        /// </summary>
        public struct CFieldInfo
        {
            public static readonly string id = "id";
            public static readonly string parmname = "parmname";
            public static readonly string parmvalue = "parmvalue";
        }
    }

    /// <summary>
    /// Schema for schedules: id, the schedule name, and a text summary of its columns.
    /// </summary>
    class RevitReportInfoTable : CSQLDataSet
    {
        public RevitReportInfoTable()
        {
        }

        public virtual int InitFieldStr()
        {
            AddField(CFieldInfo.id, FieldType.eFT_Int);
            AddField(CFieldInfo.reportName, FieldType.eFT_CharArr);
            AddField(CFieldInfo.info, FieldType.eFT_CharArr);
            SetFieldPK(GetFieldIndex(CFieldInfo.id));

            this.TableName = "revitReportInfo";
            return 0;
        }
        public struct CFieldInfo
        {
            public static readonly string id = "id";
            public static readonly string reportName = "reportName";
            public static readonly string info = "info";
        }
    }

    /// <summary>
    /// Schema for element counts: id, a short type label, and an integer count.
    /// </summary>
    class RevitOtherInfoTable : CSQLDataSet
    {
        public RevitOtherInfoTable()
        {
        }

        public virtual int InitFieldStr()
        {
            AddField(CFieldInfo.id, FieldType.eFT_Int);
            AddField(CFieldInfo.typeName, FieldType.eFT_CharArr);
            AddField(CFieldInfo.count, FieldType.eFT_Int);
            SetFieldPK(GetFieldIndex(CFieldInfo.id));

            this.TableName = "revitOtherInfo";
            return 0;
        }
        public struct CFieldInfo
        {
            public static readonly string id = "id";
            public static readonly string typeName = "typeName";
            public static readonly string count = "count";
        }
    }

    class ExportRevitProjectInfo
    {

        protected VeldeVo.ImportExport.Data.Data.CBimConnectOpr standBaseOpr;
        public ExportRevitProjectInfo()
        {
        }

        /// <summary>
        /// Returns false only when the database connection fails, before anything is written.
        /// Otherwise it returns true after all three tables are written and the connection is
        /// closed. Each row's id is the index returned by InsertRow, so ids follow insertion order
        /// within one dataset.
        /// </summary>
        public bool DoExport(string sPBIMFile, Document docCur)
        {
            standBaseOpr = new VeldeVo.ImportExport.Data.Data.CBimConnectOpr();
            if (!standBaseOpr.ConnectDb(true, sPBIMFile))
            {
                return false;
            }
            RevitProjectInfoTable revitProjectInfoTable = new RevitProjectInfoTable();
            revitProjectInfoTable.InitFieldStr();

            revitProjectInfoTable.SetConnectOpr(standBaseOpr);
            // An existing table is neither dropped nor recreated here; only a missing one is
            // created.
            if (!standBaseOpr.IsTableExsit(revitProjectInfoTable.TableName))
            {
                standBaseOpr.DoCreateSQLTable(revitProjectInfoTable);
            }
            //保存项目属性
            foreach (Parameter iter in docCur.ProjectInformation.Parameters)
            {
                string sName = iter.Definition.Name;
                
                // The value text comes from the shared helper GetElementValue, so its formatting
                // for each parameter follows that helper.
                string sValue = VeldeVo.Common.RevitClass.CommonRevitClass.RevitComMethod.GetElementValue(iter);

                int idx = revitProjectInfoTable.InsertRow();
                revitProjectInfoTable.SetAsInteger(RevitProjectInfoTable.CFieldInfo.id, idx, idx);
                revitProjectInfoTable.SetAsString(RevitProjectInfoTable.CFieldInfo.parmname, idx, sName);
                revitProjectInfoTable.SetAsString(RevitProjectInfoTable.CFieldInfo.parmvalue, idx, sValue);
            }
            // The rows set above exist only in memory until this call writes them to the database.
            revitProjectInfoTable.DoUpdataSql();

            //统计尺寸标注、图纸、房间数量
            RevitOtherInfoTable revitOtherInfoTableTable = new RevitOtherInfoTable();
            revitOtherInfoTableTable.InitFieldStr();

            revitOtherInfoTableTable.SetConnectOpr(standBaseOpr);
            if (!standBaseOpr.IsTableExsit(revitOtherInfoTableTable.TableName))
            {
                standBaseOpr.DoCreateSQLTable(revitOtherInfoTableTable);
            }
            //尺寸标注
            FilteredElementCollector  dimviews = new FilteredElementCollector(docCur);
            List<Element> dims = dimviews.OfClass(typeof(Dimension)).ToList();

            // Each count gets its own row, labelled "dim", "dwg" and "room" in that order.
            int idx1 = revitOtherInfoTableTable.InsertRow();
            revitOtherInfoTableTable.SetAsInteger(RevitOtherInfoTable.CFieldInfo.id, idx1, idx1);
            revitOtherInfoTableTable.SetAsString(RevitOtherInfoTable.CFieldInfo.typeName, idx1, "dim");
            revitOtherInfoTableTable.SetAsInteger(RevitOtherInfoTable.CFieldInfo.count, idx1, dims.Count);

            idx1 = revitOtherInfoTableTable.InsertRow();
            revitOtherInfoTableTable.SetAsInteger(RevitOtherInfoTable.CFieldInfo.id, idx1, idx1);
            revitOtherInfoTableTable.SetAsString(RevitOtherInfoTable.CFieldInfo.typeName, idx1, "dwg");
            //图纸
            FilteredElementCollector dwView = new FilteredElementCollector(docCur);
            List<Element> dws = dwView.OfClass(typeof(ViewSheet)).ToList();
            // The "dwg" row's count is the number of ViewSheet elements, filled in after the row
            // has been created.
            revitOtherInfoTableTable.SetAsInteger(RevitOtherInfoTable.CFieldInfo.count, idx1, dws.Count);

            //房间
            FilteredElementCollector roomView = new FilteredElementCollector(docCur);
            // SpatialElement is the Revit base class of rooms, areas and spaces, so this count
            // covers all of them, not rooms alone.
            List<Element> rooms = roomView.OfClass(typeof(SpatialElement)).ToList();
            idx1 = revitOtherInfoTableTable.InsertRow();
            revitOtherInfoTableTable.SetAsInteger(RevitOtherInfoTable.CFieldInfo.id, idx1, idx1);
            revitOtherInfoTableTable.SetAsString(RevitOtherInfoTable.CFieldInfo.typeName, idx1, "room");
            revitOtherInfoTableTable.SetAsInteger(RevitOtherInfoTable.CFieldInfo.count, idx1, rooms.Count);

            revitOtherInfoTableTable.DoUpdataSql();

            //计划明细表
            RevitReportInfoTable revitReportInfoTable = new RevitReportInfoTable();
            revitReportInfoTable.InitFieldStr();

            revitReportInfoTable.SetConnectOpr(standBaseOpr);
            if (!standBaseOpr.IsTableExsit(revitReportInfoTable.TableName))
            {
                standBaseOpr.DoCreateSQLTable(revitReportInfoTable);
            }
            FilteredElementCollector schedules = new FilteredElementCollector(docCur);
            List<Element> list = schedules.OfClass(typeof(ViewSchedule)).ToList();
           
            foreach (ViewSchedule iter in list)
            {
                TableData table = iter.GetTableData();
                TableSectionData section = table.GetSectionData(SectionType.Body);
                // Only row 0 of each schedule's body section is read, and its cells are joined
                // with a trailing semicolon. For example, cells "Level" and "Area" give
                // "Level;Area;", and a schedule with no columns yields an empty string.
                string sInfo = "";
                for (int i = 0; i < section.NumberOfColumns; i++)
                {
                    sInfo = sInfo + section.GetCellText(0, i)+";";
                }

                string sScheduleWithName = iter.Name;

                int idx = revitReportInfoTable.InsertRow();
                revitReportInfoTable.SetAsInteger(RevitReportInfoTable.CFieldInfo.id, idx, idx);
                revitReportInfoTable.SetAsString(RevitReportInfoTable.CFieldInfo.reportName, idx, sScheduleWithName);
                revitReportInfoTable.SetAsString(RevitReportInfoTable.CFieldInfo.info, idx, sInfo);
            }
            revitReportInfoTable.DoUpdataSql();

            // Closing releases the file; a later export opens a new connection through a new
            // CBimConnectOpr.
            standBaseOpr.Close();
            return true;
        }

    }
}
