/*
 * Partial ProjectDbContext members that read and change the project node tree and the data tied to
 * its nodes. Most reads run raw SQLite SQL with a bound parameter and block on the async list for
 * their result. Writes either run in one transaction or go through the Mge entity managers. Node
 * edits in a cloud project also record a sync row through SaveSyncData, which keeps one row per
 * node Id.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Linq;
using VeldeVo.ZL.DBSqlite.EntityFrameworkBase.Context;
using VeldeVo.ZL.DBSqlite.EntityFrameworkBase.ContextMge;
using VeldeVo.ZL.DBSqlite.Extensions;
using VeldeVo.ZL.DBSqlite.Mge;
using VeldeVo.ZL.Entity.Entities.Project;
using VeldeVo.ZL.Entity.Enum;
using Z.EntityFramework.Plus;

namespace VeldeVo.ZL.DBSqlite.DbContexts.Project
{
    /// <summary>
    ///   工程数据上下文
    /// </summary>
    public partial class ProjectDbContext : SqliteContextBase, IProjectMge
    {
        /// <summary>
        ///   The Ids of the node @nodeId and of every node below it (a child holds its parent's NodeId in ParentId).
        /// </summary>
        private const string SubNodeIds = "WITH RECURSIVE Sub(Id, NodeId) AS (SELECT Id, NodeId FROM DbProjectNodes WHERE Id = @nodeId " +
                                          "UNION SELECT n.Id, n.NodeId FROM DbProjectNodes n JOIN Sub ON n.ParentId = Sub.NodeId) SELECT Id FROM Sub";

        /// <summary>
        ///   删除节点对应的信息
        /// </summary>
        /// <param name="nodeId"></param>
        public void DeleteInforWithNodeId(string nodeId)
        {
            // The three deletes share one transaction, so either the whole subtree and its rows go
            // or, after a failure, none do.
            BeginTransation();
            try
            {
                // The subtree is the node and every node below it (SubNodeIds); if nodeId matches
                // no row, nothing is deleted.
                var sql = "DELETE FROM `DbProjectDatas` " +
                          "WHERE NodeId IN (" + SubNodeIds + ");";
                // Each statement re-runs the recursive SubNodeIds query with its own @nodeId
                // parameter, since the parameter object belongs to one command.
                Database.ExecuteSqlCommand(sql, new SQLiteParameter("@nodeId", nodeId));

                sql = "DELETE FROM `DbProjectTable` " +
                      "WHERE NodeIds IN (" + SubNodeIds + ");";
                Database.ExecuteSqlCommand(sql, new SQLiteParameter("@nodeId", nodeId));

                // The nodes are deleted last because SubNodeIds walks DbProjectNodes; deleting
                // them first would leave the two earlier statements with an empty subtree.
                sql = "DELETE FROM `DbProjectNodes` " +
                      "WHERE Id IN (" + SubNodeIds + ");";
                Database.ExecuteSqlCommand(sql, new SQLiteParameter("@nodeId", nodeId));

                Commit();
            }
            catch (Exception)
            {
                // The exception is not rethrown, so the caller gets no sign that the delete was
                // rolled back.
                RollBack();
            }
        }

        /// <summary>
        ///   获取指定节点下的所有工程数据
        /// </summary>
        /// <param name="id"></param>
        /// <param name="isSubentry"></param>
        /// <returns></returns>
        public List<DbProjectDatas> GetAllProjectDataByNodeId(string id, bool isSubentry)
        {
            // Without isSubentry, only rows whose NodeId equals id are returned.
            var sql = "SELECT[DbProjectDatas].* " +
                      "FROM[DbProjectDatas] " +
                      "WHERE NodeId = @id";
            if (isSubentry)
            {
                // With isSubentry, the result holds the node's own data plus the data of its
                // direct children (ParentID equals the node's NodeId), one level only; deeper
                // descendants are not included.
                sql = "SELECT[DbProjectDatas].* " +
                      "FROM[DbProjectNodes] " +
                      "JOIN[DbProjectDatas] ON [DbProjectNodes].Id = [DbProjectDatas].NodeId " +
                      "WHERE (SELECT t.NodeId FROM DbProjectNodes t WHERE t.Id = @id) = DbProjectNodes.ParentID " +
                      "OR (SELECT t.Id FROM DbProjectNodes t WHERE t.Id = @id) = DbProjectNodes.Id";
            }

            // ToListAsync().Result blocks the calling thread until the query finishes.
            var result = Database.SqlQuery<DbProjectDatas>(sql, new SQLiteParameter("@id", id)).ToListAsync().Result;

            return result;
        }

        /// <summary>
        ///   获取指定节点下的的实例
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public List<DbProjectExample> GetAllProjectExampleByNodeId(string id)
        {
            // Only four columns are selected, so other properties of the mapped DbProjectExample
            // objects keep their defaults.
            var sql = "SELECT[DbProjectExample].NodeIds,[DbProjectExample].Id,[DbProjectExample].InstanceCode,[DbProjectExample].InstanceName " +
                      "FROM[DbProjectExample] WHERE NodeIds = @id";

            var result = Database.SqlQuery<DbProjectExample>(sql, new SQLiteParameter("@id", id)).ToListAsync().Result;

            return result;
        }

        /// <summary>
        ///   获取指定节点下的所有节点（不包括自身）
        /// </summary>
        /// <param name="parentId"></param>
        /// <returns></returns>
        public List<DbProjectTreeNodeInfor> GetAllChildNodes(string parentId)
        {
            // This matches rows whose parentId equals the argument directly, which gives one level
            // of children and never the node itself; children store the parent's NodeId in
            // ParentId, so that is the value to pass.
            var sql = "SELECT Id, [ParentID], NodeName, BindingNode, Comments, FrameworkNodeId, [LEVEL] " +
                      "FROM DbProjectNodes WHERE parentId = @parentId";

            var result = Database.SqlQuery<DbProjectTreeNodeInfor>(sql, new SQLiteParameter("@parentId", parentId)).ToListAsync().Result;

            return result;
        }

        /// <summary>
        ///   获取指定节点下的所有节点（包括自己） 
        /// </summary>
        /// <param name="nodeId"></param>
        /// <returns></returns>
        public List<DbProjectTreeNodeInfor> GetNodeWithChildNodes(string nodeId)
        {
            // The subtree by Level and SubEntryIds, columns (like Comments and FrameworkNodeId) that
            // this project model does not have; DeleteInforWithNodeId finds it by ParentId instead.
            var sql = "SELECT Id, ParentID, NodeName, BindingNode, Comments, FrameworkNodeId,[LEVEL], SubEntryLevel, OrderId " +
                      "FROM DbProjectNodes " +
                      "WHERE `Level` >=(SELECT`Level` FROM DbProjectNodes d WHERE d.Id = @nodeId) AND INSTR((SELECT SubEntryIds FROM DbProjectNodes d WHERE d.Id = @nodeId),Id)>0";

            // Rows are kept when their Level is at or below the node's Level and their Id appears
            // as text inside the node's SubEntryIds string.
            var result = Database.SqlQuery<DbProjectTreeNodeInfor>(sql, new SQLiteParameter("@nodeId", nodeId)).ToListAsync().Result;

            return result;
        }

        /// <summary>
        ///   获取自己
        /// </summary>
        /// <param name="nodeId"></param>
        /// <returns></returns>
        public List<DbProjectTreeNodeInfor> GetMySelfNode(string nodeId)
        {
            // The list holds at most the rows with that ID and is empty when nothing matches.
            var sql = "SELECT Id, ParentID, NodeName, BindingNode, Comments, FrameworkNodeId, [LEVEL],SubEntryLevel " +
                      "FROM DbProjectNodes WHERE ID = @nodeId";

            var result = Database.SqlQuery<DbProjectTreeNodeInfor>(sql, new SQLiteParameter("@nodeId", nodeId)).ToListAsync().Result;

            return result;
        }

        #region 工程内部数据管理

        /// <summary>
        ///   删除对应工程的工程内部数据
        /// </summary>
        /// <param name="projectId"></param>
        /// <returns></returns>
        public int DeleteProjectInfoStore(string projectId)
        {
            // The batch Delete from Z.EntityFramework.Plus runs one DELETE without loading the
            // entities and returns the number of rows removed.
            return InfoStoreMge.Entities.Where(_ => _.ProjectId == projectId).Delete();
        }

        #endregion

        #region 工程树结构管理

        /// <summary>
        ///   修改节点名称
        /// </summary>
        /// <param name="id">节点ID</param>
        /// <param name="name">修改后的名称</param>
        /// <returns></returns>
        public int UpdateProjectNode(string id, string name)
        {
            // Only NodeName is set; the other properties of the new DbProjectNodes object only
            // describe the update.
            NodesMge.Update(_ => _.Id == id, _ => new DbProjectNodes {NodeName = name});

            // The sync record is written only for cloud projects; local projects skip it.
            if (PackInfoMge.IsCloudProject())
            {
                SaveSyncData(id, TableDataOperType.Modify, MoveOperationType.None);
            }

            // The result is always 1, whether or not a node with that id existed.
            return 1;
        }

        /// <summary>
        ///   修改节点框架ID服务
        /// </summary>
        /// <param name="id">节点ID</param>
        /// <param name="bindingNode">修改后的结果</param>
        /// <returns></returns>
        public int UpdateProjectNodeBindingNode(string id, string bindingNode)
        {
            NodesMge.Update(_ => _.Id == id, _ => new DbProjectNodes { BindingNode = bindingNode });

            if (PackInfoMge.IsCloudProject())
            {
                SaveSyncData(id, TableDataOperType.Modify, MoveOperationType.None);
            }

            return 1;
        }


        /// <summary>
        ///   修改节点在父节点中的顺序
        /// </summary>
        /// <param name="id">节点ID</param>
        /// <param name="orderId">修改后的结果</param>
        /// <returns></returns>
        public int UpdateProjectNodeOrderId(string id, int orderId)
        {
            NodesMge.Update(_ => _.Id == id, _ => new DbProjectNodes{OrderId = orderId});

            if (PackInfoMge.IsCloudProject())
            {
                SaveSyncData(id, TableDataOperType.Modify, MoveOperationType.None);
            }

            return 1;
        }

        /// <summary>
        ///   保存同步数据
        /// </summary>
        /// <param name="nodeId"></param>
        /// <param name="optType"></param>
        /// <param name="moveOper"></param>
        public void SaveSyncData(string nodeId, TableDataOperType optType,
            MoveOperationType moveOper)
        {
            // There is at most one sync row per node, keyed by the node Id.
            var syncData = SyncDataMge.Get(_ => _.Id == nodeId).FirstOrDefault();
            if (syncData == null)
            {
                // On the first change the operation type and move flags are stored as ints.
                SyncDataMge.Add(new DbProjectSyncData
                {
                    Id = nodeId,
                    TableName = SyncDataTableName,
                    OptType = (int) optType,
                    MoveOper = (int) moveOper
                });
            }
            else
            {
                // Later changes keep the first OptType and OR the move flags together. For
                // example, a stored MoveOper of 1 and a moveOper of 2 give 3. A
                // MoveOperationType.None edit leaves the flags unchanged only if None is 0.
                syncData.MoveOper = syncData.MoveOper | (int) moveOper;
                SyncDataMge.Update(_ => _.Id == nodeId, _ => new DbProjectSyncData
                {
                    MoveOper = syncData.MoveOper
                });
            }
        }

        #endregion
    }
}
