/*
 * Keeps one pending-sync record per pair of row id and table name, creating a Modify record only
 * when none exists yet, and can wipe every record with a raw SQL delete.
 */
using System.Linq;
using VeldeVo.ZL.Entity.Entities.Project;

namespace VeldeVo.ZL.DBSqlite.DbContexts.Project
{
    /// <summary>
    /// 工程数据信息存储类
    /// </summary>
    public class ProjectSyncDataMge : DbOperationBase<string, DbProjectSyncData>, IProjectSyncDataMge
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="datas"></param>
        /// <param name="context"></param>
        public ProjectSyncDataMge(IQueryable<DbProjectSyncData> datas, global::System.Data.Entity.DbContext context) : base(datas, context) { }

        /// <summary>
        /// 清空数据
        /// </summary>
        public void ClearData()
        {
            // Raw SQL skips the change tracker, so entities already loaded in this context stay
            // tracked after the delete.
            Context.Database.ExecuteSqlCommand($"delete from DbProjectSyncData");
        }

        /// <summary>
        /// 设置更新操作数据
        /// </summary>
        /// <param name="id"></param>
        /// <param name="tableName"></param>
        /// <returns></returns>
        public bool SetUpdateOper(string id, string tableName)
        {
            // Matches on Id and TableName together, so the same id in two tables gets separate
            // records.
            var info = Get(p => p.Id == id && p.TableName == tableName).FirstOrDefault();
            if (info == null)
            {
                DbProjectSyncData data = new DbProjectSyncData();
                data.Id = id;
                data.TableName = tableName;
                data.OptType = (int)VeldeVo.ZL.Entity.Enum.TableDataOperType.Modify;
                data.MoveOper = (int)VeldeVo.ZL.Entity.Enum.MoveOperationType.None;

                this.Add(data);
                return true;
            }

            // An existing record is left untouched; a second call with the same pair returns false
            // and keeps the earlier OptType.
            return false;
        }
    }
}
