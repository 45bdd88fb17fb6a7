/*
 * Reads and edits a tree of project nodes kept in one table, where a child's ParentId holds its
 * parent's NodeId, Id is a separate key, and OrderId orders siblings. Single-level lookups use the
 * inherited Get helpers or the _Entities query. Subtree lookups run a recursive SQL query
 * (GetAllCldNodes) that returns a flat set, and AllNodesSort then rebuilds it into a
 * parent-before-children list. CreateTrigger installs four SQLite triggers that keep a per-table
 * change counter in DataVersions, and DropTrigger removes them by the same generated names.
 */
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Data.SQLite;
using System.Linq;
using VeldeVo.ZL.Entity.Entities.Project;

namespace VeldeVo.ZL.DBSqlite.DbContexts.Project
{
    /// <summary>
    /// Nodes表操作
    /// </summary>
    public class ProjectNodesMge : DbOperationBase<string, DbProjectNodes>, IProjectNodesMge, ITableOperationBase<string, DbProjectNodes>, IProjectTrigger
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="nodes">当前Entity上下文</param>
        /// <param name="context">节点Dbcontext数据上下文</param>
        public ProjectNodesMge(IQueryable<DbProjectNodes> nodes, DbContext context)
            : base(nodes, context)
        {
        }

        /// <summary>
        /// 根据父节点ID获取其下子节点列表
        /// </summary>
        /// <param name="parentId">父节点ID</param>
        /// <returns>节点数组</returns>
        public DbProjectNodes[] GetChildNodes(string parentId)
        {
            // Matches on ParentId, so parentId must be the parent's NodeId, not its Id; siblings
            // come back in ascending OrderId.
            return Get(m => m.ParentId == parentId).OrderBy(x => x.OrderId).ToArray();
        }

        /// <summary>
        /// 修改节点中values所列的属性
        /// </summary>
        /// <param name="id">节点ID</param>
        /// <param name="values">属性名和新值</param>
        /// <returns>是否修改成功</returns>
        public bool Update(string id, object values)
        {
            // The node is loaded first so that the generic Update below saves a complete entity
            // with only the listed properties changed.
            var node = Get(id);
            if (node == null) return false;
            // values is usually an anonymous object; for example, new { ParentId = "p", OrderId =
            // 3, Extra = 1 } sets ParentId and OrderId and skips Extra, because the ?. ignores
            // names DbProjectNodes lacks.
            foreach (var p in values.GetType().GetProperties())
            {
                // SetValue throws if a value's type can't be assigned to the matching node
                // property.
                typeof(DbProjectNodes).GetProperty(p.Name)?.SetValue(node, p.GetValue(values));
            }
            return Update(node);
        }

        /// <summary>
        /// 根据父节点ID获取其下子节点数量
        /// </summary>
        /// <param name="parentId">节点ID</param>
        /// <returns>节点数量</returns>
        public int GetChildNodeCount(string parentId)
        {
            // The count runs on the IQueryable, so no node rows are loaded.
            return _Entities.Count(m => m.ParentId == parentId);
        }

        /// <summary>
        /// 根据节点ID获取父节点
        /// </summary>
        /// <param name="parentId">节点ID</param>
        /// <returns>父节点</returns>
        public DbProjectNodes GetParentNode(string parentId)
        {
            // Despite the parameter name, this finds the node whose NodeId equals the argument, so
            // callers pass a child's ParentId to get its parent; it returns null when none
            // matches.
            DbProjectNodes[] nodes = Get(m => m.NodeId == parentId);
            if (nodes != null && nodes.Length > 0)
            {
                return nodes[0];
            }
            return null;
        }

        /// <summary>
        /// 根据节点ID获取实际节点ID
        /// </summary>
        /// <param name="id">节点ID</param>
        /// <returns>实际节点ID</returns>
        public string GetNodeId(string id)
        {
            // Maps the Id key to the NodeId used for parent links, projecting only that column; it
            // returns an empty string when no row has this Id.
            string[] nodeIds = _Entities.Where(x => x.Id == id).Select(m => m.NodeId).ToArray();
            if (nodeIds.Length == 0)
            {
                return string.Empty;
            }
            return nodeIds[0];
        }
        /// <summary>
        /// 根据节点ID获取实际的ParentId
        /// </summary>
        /// <param name="id">节点ID</param>
        /// <returns>实际节点ParentId</returns>
        public string GetParentId(string id)
        {
            // An unknown id gives an empty string rather than null.
            var node = Get(id);
            if (node != null)
            {
                return node.ParentId;
            }
            return string.Empty;
        }
        /// <summary>
        /// 根据ParentId获取最大的OrderId
        /// </summary>
        /// <param name="parentId">父节点ID</param>
        /// <returns>最大OrderId</returns>
        public int GetMaxOrderId(string parentId)
        {
            var nodes = Get(m => m.ParentId == parentId);
            // Returns the highest OrderId among the children, or 0 when there are none; for
            // example, children with OrderIds 1, 4 and 2 give 4.
            if (nodes.Length != 0) return nodes.Max(x => x.OrderId);
            return 0;
        }


        /// <summary>
        /// 根据项目Id获取项目根节点
        /// </summary>
        /// <param name="projectId">项目Id</param>
        /// <returns>实际节点</returns>
        public DbProjectNodes GetProjectRootById(string projectId)
        {
            var dnType = new[] { 1, 2, 3 };
            // Takes the first node of the project whose TypeId is one of the listed values, in the
            // order Get returns them, or null.
            var node = Get(m => m.ProjectId == projectId && dnType.Contains(m.TypeId));
            if (node.Length > 0)
            {
                return node[0];
            }
            return null;
        }
        /// <summary>
        /// 根据Node节点ID获取Node节点
        /// </summary>
        /// <param name="id">节点Id</param>
        /// <returns>实际节点</returns>
        public DbProjectNodes GetProjectNodeById(string id)
        {
            var node = Get(m => m.Id == id);
            if (node.Length > 0)
            {
                return node[0];
            }
            return null;
        }
        /// <summary>
        /// 根据节点ID获取所有子节点(本地数据库)
        /// </summary>
        /// <param name="nodeId">节点ID</param>
        /// <returns>子节点数组</returns>
        public DbProjectNodes[] GetAllCldNodesByNodeIdDbHelper(string nodeId)
        {
            // Fetches every descendant of nodeId in one query; the starting node itself is not
            // included.
            DbProjectNodes[] allNodes = GetAllCldNodes(nodeId)?.ToArray();
            // Only the direct children are sorted by OrderId; deeper levels keep the order the
            // recursive query produced.
            DbProjectNodes[] nodesAll = allNodes?.Where(m => m.ParentId == nodeId)?.OrderBy(x => x.OrderId)?.ToArray();
            if (nodesAll != null)
            {
                var returnList = new List<DbProjectNodes>();
                foreach (var item in nodesAll)
                {
                    returnList.Add(item);
                    // Each direct child is followed immediately by its whole subtree. For example,
                    // with direct children A and B and grandchild A1 under A, the result is A, A1,
                    // B.
                    AllNodesSort(allNodes, item.NodeId, ref returnList);
                }
                return returnList.ToArray();
            }

            return allNodes;
        }
        /// <summary>
        /// 获取所有节点
        /// </summary>
        /// <param name="allNodes">全部节点数据</param>
        /// <param name="parentId">当前父节点ID</param>
        /// <param name="returnList">排序好的节点返回</param>
        private void AllNodesSort(DbProjectNodes[] allNodes, string parentId, ref List<DbProjectNodes> returnList)
        {
            // Linear scan of the flat array at every level, so the cost grows with the number of
            // nodes times the number of visited parents.
            var childs = allNodes.Where(m => m.ParentId == parentId).ToList();
            if (childs == null) childs = new List<DbProjectNodes>();
            if (childs.Count > 0)
            {
                foreach (var child in childs)
                {
                    returnList.Add(child);
                    // Recursing before the next sibling gives pre-order: a node always precedes
                    // its descendants, and the recursion depth equals the tree depth.
                    AllNodesSort(allNodes, child.NodeId, ref returnList);
                }
            }
        }
        /// <summary>
        /// 获取节点下的所有子节点
        /// </summary>
        /// <param name="nodeId">节点ID</param>
        /// <returns>子节点集</returns>
        private DbProjectNodes[] GetAllCldNodes(string nodeId)
        {
            // The table name is spliced into the SQL text, while the parent id is bound as a
            // parameter. This recursive query returns all descendants of nodeId.
            var sql = $"WITH RECURSIVE sub AS (SELECT * FROM {TableName} WHERE ParentId = @nodeId" +
                      $" UNION SELECT t.* FROM {TableName} t JOIN sub s ON t.ParentId = s.NodeId) SELECT * FROM sub";
            // The recursive part joins rows whose ParentId equals a found row's NodeId. UNION
            // drops rows already produced, which also ends the recursion when a row repeats.
            DbRawSqlQuery<DbProjectNodes> nodes = Context.Database.SqlQuery<DbProjectNodes>(sql, new SQLiteParameter("@nodeId", nodeId));
            // Blocks on the async list until the query completes.
            List<DbProjectNodes> nodesAll = nodes.ToListAsync().Result;
            // Falls back to an empty array so callers can enumerate without a null check.
            return nodesAll?.ToArray() ?? new List<DbProjectNodes>().ToArray();
        }

        /// <summary>
        /// 获取节点下的节点
        /// </summary>
        /// <param name="nodes">子节点数组</param>
        /// <returns>当前节点下的所有子节点</returns>
        public DbProjectNodes[] GetAllCldNodesByNodeList(DbProjectNodes[] nodes)
        {
            // Builds one flat pool from the given nodes plus every descendant of each, which needs
            // one recursive query per input node; a null input yields null.
            DbProjectNodes[] nodesAll = nodes?.Concat(nodes?.SelectMany(t => GetAllCldNodes(t.NodeId)))?.ToArray();
            if (nodes != null)
            {
                var returnList = new List<DbProjectNodes>();
                foreach (var item in nodes)
                {
                    returnList.Add(item);
                    // The given nodes become the roots in their input order, and each is followed
                    // by its subtree taken from the pool.
                    AllNodesSort(nodesAll, item.NodeId, ref returnList);
                }
                return returnList.ToArray();
            }

            return nodesAll;
        }

        /// <summary>
        /// 根据节点ID获取该节点下的所有子节点(一级子节点中排除指定类型)
        /// </summary>
        /// <param name="nodeId">节点ID</param>
        /// <param name="type">排除的节点类型</param>
        /// <returns>子节点数组</returns>
        public DbProjectNodes[] GetAllCldNodesByNodeIdAndFirstCldNotContainTypeId(string nodeId, int type)
        {
            // The type filter applies only to direct children; descendants of a kept child are
            // included whatever their TypeId.
            var firstNodes = GetChildNodes(nodeId).Where(m => m.TypeId != type).ToArray();
            // Each kept child costs one recursive query; the pooled result is then flattened into
            // pre-order like GetAllCldNodesByNodeList.
            var nodesAll = firstNodes?.Concat(
                    firstNodes?.SelectMany(t => GetAllCldNodes(t.NodeId)))
                ?.ToArray();
            if (firstNodes != null)
            {
                var returnList = new List<DbProjectNodes>();
                foreach (var item in firstNodes)
                {
                    returnList.Add(item);
                    AllNodesSort(nodesAll, item.NodeId, ref returnList);
                }
                return returnList.ToArray();
            }
            return nodesAll;
        }

        /// <summary>
        /// 创建自定义触发器
        /// </summary>
        public void CreateTrigger()
        {
            var tableName = TableName;
            // The insert and delete pairs are independent; each pair splits on whether
            // DataVersions already has a row for this table.
            CreateInsertTriggerForNoData($"{tableName}_InsertForNoData_Trigger", tableName);
            CreateInsertTriggerForExistData($"{tableName}_InsertForExistData_Trigger", tableName);
            CreateDeleteTriggerForNoData($"{tableName}_DeleteForNoData_Trigger", tableName);
            CreateDeleteTriggerForExistData($"{tableName}_DeleteForExistData_Trigger", tableName);
        }

        /// <summary>
        /// 删除自定义触发器
        /// </summary>
        public void DropTrigger()
        {
            var tableName = TableName;
            // These names must match the ones CreateTrigger builds, or the triggers stay in place.
            PerformDropTrigger($"{tableName}_InsertForNoData_Trigger");
            PerformDropTrigger($"{tableName}_InsertForExistData_Trigger");
            PerformDropTrigger($"{tableName}_DeleteForNoData_Trigger");
            PerformDropTrigger($"{tableName}_DeleteForExistData_Trigger");
        }

        /// <summary>
        /// 创建插入触发器若DVarStore表无数据
        /// </summary>
        /// <param name="triggerName">触发器名称</param>
        /// <param name="dTableName">插入DVarStore的表名</param>
        protected void CreateInsertTriggerForNoData(string triggerName, string dTableName)
        {
            // Called before CREATE TRIGGER because SQLite rejects a trigger name that already
            // exists, so running this again rebuilds the trigger.
            PerformDropTrigger(triggerName);
            // This trigger fires only while DataVersions holds no row for this table. It then
            // seeds this table's counter at version 1. Later inserts are handled by the ExistData
            // trigger.
            var sql =
                $"CREATE TRIGGER {triggerName} AFTER INSERT ON {dTableName} WHEN (SELECT count(*) FROM DataVersions WHERE DataVersions.TableName ='{dTableName}') = 0" +
                $" BEGIN INSERT INTO DataVersions(TableName,Version) VALUES('{dTableName}',1); END;";
            Context.Database.ExecuteSqlCommand(sql);
        }

        /// <summary>
        /// 创建插入触发器若有数据
        /// </summary>
        /// <param name="triggerName">触发器名称</param>
        /// <param name="dTableName">插入DVarStore的表名</param>
        protected void CreateInsertTriggerForExistData(string triggerName, string dTableName)
        {
            PerformDropTrigger(triggerName);
            // Fires per inserted row once the counter exists. For example, the first insert seeds
            // Version 1, the next insert raises it to 2, and a later delete raises it to 3.
            var sql =
                $"CREATE TRIGGER {triggerName} AFTER INSERT ON {dTableName} WHEN (SELECT count(*) FROM DataVersions WHERE DataVersions.TableName ='{dTableName}') >0" +
                $" BEGIN UPDATE DataVersions SET Version = Version+1 WHERE DataVersions.TableName='{dTableName}'; END;";
            Context.Database.ExecuteSqlCommand(sql);
        }

        /// <summary>
        /// 创建删除触发器若DataVersions表无数据
        /// </summary>
        /// <param name="triggerName">触发器名称</param>
        /// <param name="dTableName">删除数据的表名</param>
        protected override void CreateDeleteTriggerForNoData(string triggerName, string dTableName)
        {
            // The same table name is embedded both in the WHEN test and in the inserted row, so
            // the counter row's key is exactly dTableName.
            PerformDropTrigger(triggerName);
            // Same as the insert trigger: seeds the counter while this table has no DataVersions row.
            var sql =
                $"CREATE TRIGGER {triggerName} AFTER DELETE ON {dTableName} WHEN (SELECT count(*) FROM DataVersions WHERE DataVersions.TableName ='{dTableName}') = 0" +
                $" BEGIN INSERT INTO DataVersions(TableName,Version) VALUES('{dTableName}',1); END;";
            Context.Database.ExecuteSqlCommand(sql);
        }

        /// <summary>
        /// 创建删除触发器若有数据
        /// </summary>
        /// <param name="triggerName">触发器名称</param>
        /// <param name="dTableName">删除数据的表名</param>
        protected override void CreateDeleteTriggerForExistData(string triggerName, string dTableName)
        {
            // Deletes bump the same counter row as inserts, so Version counts both kinds of change
            // together.
            PerformDropTrigger(triggerName);
            var sql =
                $"CREATE TRIGGER {triggerName} AFTER DELETE ON {dTableName} WHEN (SELECT count(*) FROM DataVersions WHERE DataVersions.TableName ='{dTableName}') >0" +
                $" BEGIN UPDATE DataVersions SET Version = Version+1 WHERE DataVersions.TableName='{dTableName}'; END;";
            Context.Database.ExecuteSqlCommand(sql);
        }
    }
}
