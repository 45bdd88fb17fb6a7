using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using FenleVio.Data;
using PmOutPutEnt3d;
using VeldeVo.ImportExport.Data.Data;

namespace FenleVio.DLLImportInterface
{
    /// <summary>
    /// 构件类型的一个参数
    /// </summary>
    public class ParmInfo
    {
        public string Name { get; set; }
        public string Value { get; set; }
    }

    /// <summary>
    /// 模型数据集（pbim，SQLite）的写入：连接一个模型文件后登记楼层、构件（类型，RegGjAz）与构件实体（AddSimEntInfo，
    /// 带明细参数）。类型与实体各在自己的事务中写（Create/DeleteConnect...Transaction），SaveProject 提交未提交的事务。
    /// 查看器读的表（楼层、工程信息与模型版本、显示数据、参数）与 053 的模型相同（PMOutPutInterface.ReaderTables）
    /// </summary>
    public static class CSDataSetExportInterface
    {
        private static SQLiteConnection connection;
        private static SQLiteTransaction transaction;
        private static int comIdBase = -1;

        private static readonly string[] Tables =
        {
            "components (ID integer primary key, ComName text, FloorID integer, ComType integer, Unit text)",
            "comparmsset_comid (comid integer, parmname text, parmvalue text)",
            "gjindexinfo (id integer primary key, comid integer, handle text, floorid integer, comtype integer)",
            "axisshowinfo (id integer, floorid integer, buffer text)",
        };

        /// <summary>
        /// 连接模型文件（不存在时新建），建好缺少的表；成功为 0。sSysPath 为系统数据所在目录
        /// </summary>
        public static int ConnectDataBase(string sSysPath, string sPbimPath)
        {
            DisConnectDataBase();
            try
            {
                connection = new SQLiteConnection(new SQLiteConnectionStringBuilder { DataSource = sPbimPath }.ConnectionString);
                connection.Open();
                foreach (string table in Tables)
                {
                    Execute("create table if not exists " + table);
                }
                foreach (CSQLDataSet table in PMOutPutInterface.ReaderTables())
                {
                    if (Convert.ToInt32(Execute("select count(*) from sqlite_master where type = 'table' and name = @p0 collate nocase", table.TableName)) == 0)
                    {
                        Execute(table.GetCreateSql());
                    }
                }
                AddProjectInfo("DefVersion", PMOutPutInterface.ModelVersion);
                return 0;
            }
            catch (SQLiteException)
            {
                DisConnectDataBase();
                return 1;
            }
        }

        public static void DisConnectDataBase()
        {
            SaveProject();
            if (connection != null)
            {
                connection.Dispose();
                connection = null;
            }
            comIdBase = -1;
        }

        /// <summary>
        /// 构件编号自动生成：登记的编号已被占用时改用大于 iBase 与已有编号的下一个
        /// </summary>
        public static void ComIDAutoCreate(int iBase)
        {
            comIdBase = iBase;
        }

        public static void ClearTable(string sTable)
        {
            if (connection != null)
            {
                Execute("delete from " + sTable);
            }
        }

        /// <summary>
        /// 提交未提交的事务
        /// </summary>
        public static void SaveProject()
        {
            if (transaction != null)
            {
                transaction.Commit();
                transaction.Dispose();
                transaction = null;
            }
        }

        public static void CreateConnectTransaction() { Begin(); }
        public static void DeleteConnectTransaction() { SaveProject(); }
        public static void CreateConnectBIMTransaction() { Begin(); }
        public static void DeleteConnectBIMTransaction() { SaveProject(); }

        private static void Begin()
        {
            if (connection != null && transaction == null)
            {
                transaction = connection.BeginTransaction();
            }
        }

        private static object Execute(string sql, params object[] values)
        {
            using (var cmd = new SQLiteCommand(sql, connection, transaction))
            {
                for (int i = 0; i < values.Length; i++)
                {
                    cmd.Parameters.AddWithValue("@p" + i, values[i] ?? DBNull.Value);
                }
                return cmd.ExecuteScalar();
            }
        }

        public static void AddFloor(int iFloorId, string sName, double dElevation, double dHeight)
        {
            Execute("insert or replace into floor (ID, ShowID, LCMC, CS, CG, LDMBG) values (@p0, @p0, @p1, @p0, @p2, @p3)",
                iFloorId, sName, Math.Round(dHeight).ToString(System.Globalization.CultureInfo.InvariantCulture), (int)Math.Round(dElevation));
        }

        public static void AddProjectInfo(string sName, string sValue)
        {
            Execute("delete from ProjectCode where ParmName = @p0", sName);
            Execute("insert into ProjectCode (ParmName, ParmValue) values (@p0, @p1)", sName, sValue);
        }

        public static void SetAxisInfo(int iFloorId, string sBuffer)
        {
            Execute("delete from axisshowinfo where floorid = @p0", iFloorId);
            Execute("insert into axisshowinfo (id, floorid, buffer) values ((select ifnull(max(id), 0) + 1 from axisshowinfo), @p0, @p1)", iFloorId, sBuffer);
        }

        /// <summary>
        /// 登记一个安装构件（类型）：名称、类型号、楼层、单位与参数。编号被占用且开启了自动生成时改用新编号（由 iComId 带回）；
        /// 成功为 0，没有连接为 1，编号被占用为 2
        /// </summary>
        public static int RegGjAz(string sName, int iComType, int iFloorId, string sUnit, List<ParmInfo> parms, ref int iComId)
        {
            if (connection == null)
            {
                return 1;
            }
            if (Convert.ToInt32(Execute("select count(*) from components where ID = @p0", iComId)) > 0)
            {
                if (comIdBase < 0)
                {
                    return 2;
                }
                iComId = Math.Max(comIdBase, Convert.ToInt32(Execute("select ifnull(max(ID), 0) from components"))) + 1;
            }
            Execute("insert into components (ID, ComName, FloorID, ComType, Unit) values (@p0, @p1, @p2, @p3, @p4)", iComId, sName, iFloorId, iComType, sUnit);
            foreach (ParmInfo p in parms)
            {
                Execute("insert into comparmsset_comid (comid, parmname, parmvalue) values (@p0, @p1, @p2)", iComId, p.Name, p.Value);
            }
            return 0;
        }

        /// <summary>
        /// 加一个构件实体（楼层、类型号、构件编号、句柄）及其明细参数，返回实体编号；没有连接或没有参数时为 -1（iErrCode 为 1）。
        /// bReplace 为真时先删去同一句柄的实体
        /// </summary>
        public static int AddSimEntInfo(int iFloorId, int iComType, int iComId, string sHandle, ref CBim_DetailParmMap parmMap, ref int iErrCode, bool bReplace)
        {
            if (connection == null || parmMap == null)
            {
                iErrCode = 1;
                return -1;
            }
            if (bReplace)
            {
                Execute("delete from gjparminfo where gjid in (select id from gjindexinfo where handle = @p0)", sHandle);
                Execute("delete from gjindexinfo where handle = @p0", sHandle);
            }
            int id = Convert.ToInt32(Execute("select ifnull(max(id), 0) + 1 from gjindexinfo"));
            Execute("insert into gjindexinfo (id, comid, handle, floorid, comtype) values (@p0, @p1, @p2, @p3, @p4)", id, iComId, sHandle, iFloorId, iComType);
            // 参数如 053 的模型：类型 2（属性），名称为参数号，名称与值记在参数文字表中
            foreach (KeyValuePair<uint, string> v in parmMap.Values)
            {
                Execute("insert into gjparminfo (gjid, parmtype, parmnameid, parmvalueid) values (@p0, @p1, @p2, @p3)", id, 2, TextId(v.Key.ToString()), TextId(v.Value));
            }
            iErrCode = 0;
            return id;
        }

        private static long TextId(string sText)
        {
            object id = Execute("select id from parmtextid where name = @p0", sText);
            if (id == null)
            {
                Execute("insert into parmtextid (name) values (@p0)", sText);
                id = connection.LastInsertRowId;
            }
            return Convert.ToInt64(id);
        }
    }
}
