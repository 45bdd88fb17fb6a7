/*
 * Rebuilds a fixed set of tables in the SQLite database given at construction by copying them from
 * a second database file. IniDB drops each listed table, attaches the source file as schema "A",
 * then, in one transaction, recreates every listed table from A and merges comparmsset_base rows.
 * Any failure rolls the transaction back and rethrows.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using VeldeVo.Common.CloudLink.DataBaseHandle;

namespace CyreFen.Forms
{
    /// <summary>
    /// 模型导出服务 
    /// </summary>
    class ExportPbimService : SqliteDataBase
    {
        
        /// <summary>
        /// 需要导出的数据
        /// </summary>
        List<string> tableList = new List<string>()
        {
            "floor","pm_az_ffcd", "pmaz_com_qdde","pmaz_gdzj",
            "pmaz_xmtz","components","comparmsset_comid","swlresult5D"
        };
        public ExportPbimService(string dataSourceStr) : base(dataSourceStr)
        {
        }

        public bool IniDB(string copyConnetPath)
        {
            using (SQLiteConnection connection = new SQLiteConnection(ConnetStr))
            {
                connection.Open();
                var sqliteHelper = new SQLiteHelper(connection.CreateCommand());
                foreach (string table in this.tableList)
                {
                    // These drops run before the transaction begins, so the rollback below does
                    // not undo them.
                    base.DropTable(sqliteHelper, table);
                }
                sqliteHelper.AttachDatabase(copyConnetPath, "A");
                using (SQLiteTransaction transaction1 = connection.BeginTransaction())
                {
                    try
                    {
                        foreach (string table in this.tableList)
                        {
                            // CREATE TABLE AS copies columns and rows, but not constraints or
                            // indexes.
                            sqliteHelper.Select(string.Format("create table {0} as select* from A.{0}", table));
                        }
                        // comparmsset_base is neither dropped nor created here, so it must already
                        // exist in both databases; rows that conflict with existing ones are
                        // skipped.
                        sqliteHelper.Select(string.Format("insert or ignore INTO {0} select * from A.{0}", "comparmsset_base"));
                        transaction1.Commit();
                    }
                    catch (Exception ex)
                    {
                        transaction1.Rollback();

                        throw ex;
                    }
                }

                return true;
            }
        }
    }
}
