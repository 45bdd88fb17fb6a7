/*
 * Reads the project package's details from the first row of its table. An empty table gives
 * version 0 and empty strings. The cloud flag is derived from the version. It also creates or
 * drops one database trigger, named by the same helper value in both calls.
 */
using System;
using System.Data.Entity;
using System.Linq;
using VeldeVo.ZL.DBSqlite.EntityFrameworkBase.Context;
using VeldeVo.ZL.Entity.Entities.Project;
using VeldeVo.ZL.Entity.EntityFrameworkBase.Implement;
using BlockHelper = btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9;

namespace VeldeVo.ZL.DBSqlite.DbContexts.Project
{
    /// <summary>
    /// 工程包信息数据操作类
    /// </summary>
    public class ProjectPackInfoMge : DbOperationBase<string, DbProjectPackInfo>, IProjectPackInfoMge
    {
        /// <summary>
        /// 构造函数   
        /// </summary>
        /// <param name="packInfo">数据源列表</param>
        /// <param name="context">数据操作实例</param>
        public ProjectPackInfoMge(IQueryable<DbProjectPackInfo> packInfo, DbContext context) : base(packInfo, context)
        {

        }


        public bool IsCloudProject()
        {
            // Only a version above zero counts as cloud. An empty table, version 0 or a negative
            // version gives false.
            return GetPackVersion()>0;
        }

        /// <summary>
        /// 获取工程包 Version 值  
        /// </summary>
        /// <returns></returns>
        public int GetPackVersion()
        {
            // The always-true predicate fetches every row, and index 0 is used. No order is
            // requested, so with several rows the chosen one is not fixed.
            var datas = Get(p=>true);
            if (datas.Length > 0)
                return datas[0].PackVersion;
            return 0;
        }


        /// <summary>
        /// 获取工程包Guid
        /// </summary>
        /// <returns>包Guid，注意：兼容老版本，不存在该属性，则反之String.Empty;</returns>
        public string GetPackGuid()
        {
            var datas = Get(p => true);
            if (datas.Length > 0)
            {
                // Returned as stored. The String.Empty fallback covers only an empty table.
                return datas[0].PackGuid;
            }
            return String.Empty;
        }


        public string GetPackName()
        {
            var datas = Get(p => true);
            if (datas.Length > 0)
            {
                return datas[0].PackName;
            }
            return String.Empty;
        }

        public DbProjectPackInfo GetFirstPackInfo()
        {
            // Uses the same first row as the other getters but returns null, not defaults, when
            // the table is empty.
            return Get(p => true).FirstOrDefault();
        }

        public void CreateTrigger()
        {
            // CreateTrigger and DropTrigger pass the same helper value, so they act on the same
            // trigger.
            CreateTrigger(BlockHelper.ol99ukmDA(63204));
        }

        public void DropTrigger()
        {
            DropTrigger(BlockHelper.ol99ukmDA(63204));
        }
    }
}
