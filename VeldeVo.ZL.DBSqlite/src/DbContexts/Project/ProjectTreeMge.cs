using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Linq;
using VeldeVo.ZL.Entity.Entities.Project;

namespace VeldeVo.ZL.DBSqlite.DbContexts.Project
{

    //
    // 摘要:
    //     工程树管理类，实现增删改查操作。
    public class ProjectTreeMge: DbOperationBase<string, DbProjectProjectTree>, IProjectTreeMge
    {
        /// <summary>
        /// 构造函数。
        /// </summary>
        /// <param name="projectTrees">工程树节点集。</param>
        /// <param name="context">上下文</param>
        public ProjectTreeMge(IQueryable<DbProjectProjectTree> projectTrees, global::System.Data.Entity.DbContext context) : base(projectTrees, context) { }

        /// <summary>
        /// 获取最大排序号
        /// </summary>
        /// <param name="parentId">父节点Id</param>
        /// <returns></returns>
        public int GetMaxOrderId(string parentId)
        {
            // Checks for children first, because EF's Max over an empty set for a non-nullable int
            // throws instead of returning 0.
            var count = _Entities.Count(p => p.ParentId == parentId);

            if (count > 0)
            {
                // A second query runs here; only children of this parent are considered. For
                // example, if the children have OrderId 1, 3 and 2, this returns 3.
                return _Entities.Where(p => p.ParentId == parentId).Max(p => p.OrderId);
            }

            // No children gives 0, so a caller adding 1 starts the numbering at 1.
            return 0;
        }

        /// <summary>
        /// 获取所有节点集合
        /// </summary>
        /// <returns></returns>
        public List<DbProjectProjectTree> GetAll()
        {
            // Loads every tree node in one query; the caller builds the hierarchy from ParentId.
            return _Entities.ToList();
        }


        /// <summary>
        /// 创建触发器
        /// </summary>
        public void CreateTrigger()
        {
            // The trigger is created for the entity's mapped table (TableName).
            base.CreateTrigger(TableName);
        }

        /// <summary>
        /// 删除触发器
        /// </summary>
        public void DropTrigger()
        {
            // Must use the same name as CreateTrigger so that the drop finds the trigger that was
            // created.
            base.DropTrigger(TableName);
        }
    }
}
