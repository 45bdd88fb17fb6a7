/*
 * Writes project node ordering and data-update flags to the SQLite database, mostly through raw
 * SQL. UpdateOrderId compares the incoming nodes with the stored ones, writes changed OrderId and
 * ParentId values, and records each change in DbProjectSyncData inside one transaction. The
 * DataUpdateType methods load DbProjectDatas rows by the nodes' NodeId through
 * GetProjectDataByDbProjectNodes. They merge the requested flags into each row's byte with
 * GetEffectiveDataUpdateType and write the flags when the merge changed them.
 * UpdateProjectTreeIsSync sets the IsSync flag of one project tree row.
 */
using VeldeVo.ZL.DBSqlite.EntityFrameworkBase.Context;
using VeldeVo.ZL.DBSqlite.EntityFrameworkBase.Mge;
using VeldeVo.ZL.DBSqlite.Utils;
using VeldeVo.ZL.Entity.Entities.Project;
using VeldeVo.ZL.Entity.Enum;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Linq;

namespace VeldeVo.ZL.DBSqlite.DbContexts.Project
{
    public partial class ProjectDbContext : SqliteContextBase, IProjectMge
    {
        /// <summary>
        /// 更新节点顺序
        /// </summary>
        /// <param name="nodes"></param>
        /// <returns></returns>
        public bool UpdateOrderId(DbProjectNodes[] nodes)
        {
            // Returns false for a null or empty array, and when the transaction fails and is
            // rolled back.
            bool result = false;

            if (nodes != null && nodes.Length > 0)
            {
                // The incoming nodes are keyed by Id, so the stored rows can be matched to them;
                // two nodes with the same Id make ToDictionary throw before any transaction
                // starts.
                Dictionary<string, DbProjectNodes> nodesDic = nodes.ToDictionary(x => x.Id);

                List<string> updateNodeIds = new List<string>();

                //获取新的顺序
                foreach (DbProjectNodes item in NodesMge.Entities.Where(x => nodesDic.Keys.Contains(x.Id)).OrderBy(x => x.OrderId).ToArray())
                {
                    // Stored rows are walked in their current OrderId order. A row counts as
                    // changed when its OrderId, its ParentId or both differ from the incoming
                    // node, and either difference marks it with the same UpdateOrderId move.
                    DbProjectNodes node = null;
                    nodesDic.TryGetValue(item.Id, out node);

                    if (node != null)
                    {
                        MoveOperationType moveType = MoveOperationType.None;

                        if (item.OrderId != node.OrderId)
                        {
                            item.OrderId = node.OrderId;

                            moveType = MoveOperationType.UpdateOrderId;
                        }

                        if(item.ParentId != node.ParentId)
                        {
                            item.ParentId = node.ParentId;

                            moveType = MoveOperationType.UpdateOrderId;
                        }

                        if (moveType != MoveOperationType.None)
                        {
                            updateNodeIds.Add(item.Id);
                        }
                    }
                }

                // The existing sync rows for these NodeIds in this table are read before the
                // transaction. They are keyed by NodeId, so two sync rows for the same NodeId, or
                // two incoming nodes sharing a NodeId, make ToDictionary throw.
                string[] nodeIdDic = nodes.Select(x => x.NodeId).ToArray();

                //获取需要添加同步的信息
                Dictionary<string, DbProjectSyncData> syncDataDic = SyncDataMge.Entities.Where(x => nodeIdDic.Contains(x.NodeId) && x.TableName == this.SyncDataTableName)
                    .ToDictionary(x => x.NodeId);

                // Every UPDATE and INSERT below runs in this transaction, so the node rows and
                // their sync rows are committed together or all rolled back.
                BeginTransation();

                try
                {
                    #region 修改信息
                    //修改信息
                    foreach (string id in updateNodeIds)
                    {
                        DbProjectNodes item = null;
                        nodesDic.TryGetValue(id, out item);

                        if (item != null)
                        {
                            // The values written come from the incoming node, not from the stored
                            // row, and are passed as parameters; a null ParentId or Id is sent as
                            // an empty string.
                            string executeSql = "UPDATE DbProjectNodes SET OrderId={0} ,ParentId={1} WHERE Id={2}";

                            Database.ExecuteSqlCommand(executeSql, item.OrderId, item.ParentId ?? string.Empty, item.Id ?? string.Empty);

                            string nodeId = item.NodeId;

                            int operType = (int)TableDataOperType.Modify;

                            int moveOper = (int)MoveOperationType.UpdateOrderId;

                            DbProjectSyncData data = null;
                            syncDataDic.TryGetValue(item.NodeId, out data);

                            object[] parameters;

                            // A NodeId with no sync row for this table gets a new Modify row with
                            // a fresh Guid as its Id; an existing row keeps its other data and
                            // only has its MoveOper updated.
                            if (data == null)
                            {
                                executeSql = "INSERT INTO DbProjectSyncData(NodeId,TableName,OptType,MoveOper,Id) VALUES({0},{1},{2},{3},{4})";
                                parameters = new object[] { nodeId ?? string.Empty, this.SyncDataTableName ?? string.Empty, operType, moveOper, Guid.NewGuid().ToString() };
                            }
                            else
                            {
                                // The move flag is OR-ed into the stored bits, so earlier move
                                // kinds survive; for example, stored 4 with move flag 1 gives 5,
                                // and repeating the call leaves 5.
                                int targetMoveOper = data.MoveOper | moveOper;

                                // This update filters by NodeId and TableName, so it changes only
                                // the sync row of this table for that NodeId.
                                executeSql = "UPDATE DbProjectSyncData SET MoveOper={0} WHere NodeId={1} AND TableName={2} ";
                                parameters = new object[] { targetMoveOper, nodeId ?? string.Empty, this.SyncDataTableName ?? string.Empty };
                            }

                            //更新同步信息
                            Database.ExecuteSqlCommand(executeSql, parameters);
                        }
                    }

                    #endregion

                    Commit();

                    result = true;
                }
                catch (Exception ex)
                {
                    //回滚
                    RollBack();

                    // The exception is swallowed, so callers only see the false result.
                    result = false;
                }
            }

            return result;
        }

        /// <summary>
        /// Runs without its own transaction. Every matched row gets the new CellData (null becomes
        /// an empty string), and DataUpdateType is rewritten only when merging the given types
        /// added at least one flag.
        /// </summary>
        public void UpdateDataUpdateTypeAndCellData(DbProjectNodes[] nodes, List<DataUpdateType> types, string cellData)
        {
            List<DbProjectDatas> dataList = GetProjectDataByDbProjectNodes(nodes);

            if (dataList != null)
            {
                for (int i = 0; i < dataList.Count; i++)
                {
                    byte curType = dataList[i].DataUpdateType;

                    byte addTypes = GetEffectiveDataUpdateType(types, curType);


                    if (curType != addTypes)
                    {
                        string executeSql = "UPDATE DbProjectDatas SET DataUpdateType={0} ,CellData={1} WHERE Id={2}";

                        Database.ExecuteSqlCommand(executeSql, addTypes, cellData ?? string.Empty, dataList[i].Id ?? string.Empty);
                    }
                    else
                    {
                        string executeSql = "UPDATE DbProjectDatas SET CellData={0} WHERE Id={1}";

                        Database.ExecuteSqlCommand(executeSql, cellData ?? string.Empty, dataList[i].Id ?? string.Empty);
                    }
                }
            }
        }


        /// <summary>
        /// Applies the flag merge row by row, so each changed row is written by its own UPDATE
        /// statement.
        /// </summary>
        public void UpdateDataUpdateType(DbProjectNodes[] nodes, List<DataUpdateType> types)
        {
            List<DbProjectDatas> dataList = GetProjectDataByDbProjectNodes(nodes);

            if (dataList != null)
            {
                for (int i = 0; i < dataList.Count; i++)
                {
                    UpdateDataUpdateTypeByData(dataList[i], types);
                }
            }
        }

        /// <summary>
        /// Issues no SQL when every requested flag is already set in the row.
        /// </summary>
        public void UpdateDataUpdateTypeByData(DbProjectDatas data, List<DataUpdateType> types)
        {
            byte curType = data.DataUpdateType;

            byte addTypes = GetEffectiveDataUpdateType(types, curType);

            if (curType != addTypes)
            {
                UpdateDataUpdateTypeById(data.Id, addTypes);
            }
        }

        public void UpdateDataUpdateTypeById(string id, byte effectiveDataUpdateType)
        {
            string executeSql = "UPDATE DbProjectDatas SET DataUpdateType={0}  WHERE Id={1}";

            Database.ExecuteSqlCommand(executeSql, effectiveDataUpdateType, id ?? string.Empty);
        }


        /// <summary>
        /// Works on the first DbProjectDatas row with this NodeId inside its own transaction; with
        /// no such row it only commits. Errors are rolled back and swallowed, and no result is
        /// returned.
        /// </summary>
        public void UpdateDataUpdateTypeByData(string NodeId, string cellPath, List<DataUpdateType> types)
        {
            try
            {
                BeginTransation();

                DbProjectDatas data =  DatasMge.Get(x => x.NodeId == NodeId).FirstOrDefault();

                if (data != null)
                {
                    data.CellPath = cellPath;

                    UpdateDataUpdateTypeByData(data, types);
                }

                Commit();
            }
            catch (Exception ex)
            {
                RollBack();
            }
        }

        public void UpdateCellDataByData(DbProjectDatas data)
        {
            #region 更改状态
            // Edit and UpdateFont are always merged into the row's flags before the whole entity
            // is saved through DatasMge.Update.
            List<VeldeVo.ZL.Entity.Entities.Project.DataUpdateType> types = new List<VeldeVo.ZL.Entity.Entities.Project.DataUpdateType>();
            types.Add(VeldeVo.ZL.Entity.Entities.Project.DataUpdateType.Edit);
            types.Add(VeldeVo.ZL.Entity.Entities.Project.DataUpdateType.UpdateFont);

            byte curType = data.DataUpdateType;

            byte addTypes = GetEffectiveDataUpdateType(types, curType);

            data.DataUpdateType = addTypes;

            //更新数据
            DatasMge.Update(data);
            #endregion
        }


        /// <summary>
        /// Returns an empty list, never null, when nodes is null or empty, or when the query yields
        /// null.
        /// </summary>
        public List<DbProjectDatas> GetProjectDataByDbProjectNodes(DbProjectNodes[] nodes)
        {
            List<DbProjectDatas> dataList = new List<DbProjectDatas>();
            if (nodes != null && nodes.Length > 0)
            {
                string whereStr = string.Empty;

                foreach (var node in nodes)
                {
                    // Single quotes are doubled so each NodeId stays inside its quoted SQL
                    // literal. A null NodeId becomes '' in the IN list, so the list is never empty
                    // once there is at least one node.
                    string nodeId = node.NodeId == null ? null : node.NodeId.Replace("'", "''");

                    if (string.IsNullOrEmpty(whereStr))
                    {
                        whereStr = "'" + nodeId + "'";
                    }
                    else
                    {
                        whereStr = whereStr + "," + "'" + nodeId + "'";
                    }
                }

                if (!string.IsNullOrEmpty(whereStr))
                {
                    string executeSql = string.Format("SELECT * FROM  DbProjectDatas WHERE NodeId IN({0}) ", whereStr);

                    DbRawSqlQuery<DbProjectDatas> query = Database.SqlQuery<DbProjectDatas>(executeSql);

                    // Blocks on the async query until the rows are loaded.
                    dataList = query.ToListAsync().Result;

                    if (dataList == null)
                    {
                        dataList = new List<DbProjectDatas>();
                    }
                }
            }

            return dataList;
        }

        /// <summary>
        /// Merges flag values into the current byte: a flag is added only when all of its bits are
        /// missing from the byte, so a repeated or already present flag does not add its value
        /// twice. For example, current 1 with types 2 and 2 gives 3, not 5.
        /// </summary>
        private byte GetEffectiveDataUpdateType(List<VeldeVo.ZL.Entity.Entities.Project.DataUpdateType> addDataUpdateTypes, byte curDataUpdateType)
        {
            foreach (VeldeVo.ZL.Entity.Entities.Project.DataUpdateType updateType in addDataUpdateTypes)
            {
                byte type = (byte)updateType;

                //类型不包含，则添加
                if ((curDataUpdateType & type) != type)
                {
                    curDataUpdateType = (byte)(curDataUpdateType + type);
                }
            }

            return curDataUpdateType;
        }

        /// <summary>
        /// Updates the tree row with this Id through ProjectTreeMge and returns whatever bool that
        /// call reports.
        /// </summary>
        public bool UpdateProjectTreeIsSync(string id, bool sync)
        {
            return ProjectTreeMge.Update(x => x.Id == id, x => new DbProjectProjectTree
            {
                IsSync = sync
            });
        }
    }
}
