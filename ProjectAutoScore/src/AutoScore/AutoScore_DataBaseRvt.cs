/*
 * Declares three table schemas for Revit project data. Each has an integer primary key named id,
 * and each sets its own table name in InitFieldStr, so callers do not assign TableName as they do
 * for the component tables.
 */
using VeldeVo.ImportExport.Data.Data;
using VeldeVo.ImportExport.Data.Mdb;
using System;

namespace ProjectAutoScore.AutoScore
{
    /// <summary>
    /// Stores project parameters as name/value string pairs in "revitProjectInfo".
    /// </summary>
    class RevitProjectInfoTable : CSQLDataSet
    {

        public struct CFieldInfo
        {
            public static readonly string id = "id";
            public static readonly string parmname = "parmname";
            public static readonly string parmvalue = "parmvalue";
        };
        public RevitProjectInfoTable()
        {

        }
        /// <summary>
        /// This has to run before the table is created; it always returns 0.
        /// </summary>
        public virtual int InitFieldStr()
        {
            AddField(CFieldInfo.id, FieldType.Integer);
            AddField(CFieldInfo.parmname, FieldType.String);
            AddField(CFieldInfo.parmvalue, FieldType.String);
            SetFieldPK(GetFieldIndex(CFieldInfo.id));
            this.TableName = "revitProjectInfo";
            return 0;
        }
       
    }

    /// <summary>
    /// Stores named report text in "revitReportInfo".
    /// </summary>
    class RevitReportInfoTable : CSQLDataSet
    {

        public struct CFieldInfo
        {
            public static readonly string id = "id";
            public static readonly string reportName = "reportName";
            public static readonly string info = "info";
        };
        public RevitReportInfoTable()
        {

        }
        public virtual int InitFieldStr()
        {
            AddField(CFieldInfo.id, FieldType.Integer);
            AddField(CFieldInfo.reportName, FieldType.String);
            AddField(CFieldInfo.info, FieldType.String);
            SetFieldPK(GetFieldIndex(CFieldInfo.id));
            this.TableName = "revitReportInfo";
            return 0;
        }
    }

    /// <summary>
    /// Stores an integer count per type name in "revitOtherInfo".
    /// </summary>
    class RevitOtherInfoTable : CSQLDataSet
    {

        public struct CFieldInfo
        {
            public static readonly string id = "id";
            public static readonly string typeName = "typeName";
            public static readonly string count = "count";
        };
        public RevitOtherInfoTable()
        {

        }
        public virtual int InitFieldStr()
        {
            AddField(CFieldInfo.id, FieldType.Integer);
            AddField(CFieldInfo.typeName, FieldType.String);
            AddField(CFieldInfo.count, FieldType.Integer);
            SetFieldPK(GetFieldIndex(CFieldInfo.id));
            this.TableName = "revitOtherInfo";
            return 0;
        }
    }
}
