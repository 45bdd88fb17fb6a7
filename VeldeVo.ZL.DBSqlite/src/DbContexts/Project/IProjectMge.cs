/*
 * Declares the project database's top-level manager. It is disposable, inherits ISqliteOperation's
 * transaction and connection calls, and exposes one manager property per project table. Several of
 * those managers also implement IProjectTrigger, so triggers on their tables can be created or
 * dropped through them. Beyond single tables, it declares queries over project tree nodes, their
 * data rows and examples. It also declares updates to node names, binding nodes, order ids, print
 * and sync flags and DataUpdateType. TemplateMgeFactory reaches template databases from here.
 */
using VeldeVo.ZL.DBSqlite.EntityFrameworkBase.Context;
using VeldeVo.ZL.Entity.Entities.Project;
using VeldeVo.ZL.Entity.Enum;
using System;
using System.Collections.Generic;

namespace VeldeVo.ZL.DBSqlite.DbContexts.Project
{
    public interface IProjectMge : IDisposable, ISqliteOperation
    {
        IProjectNodesMge NodesMge { get; }

        IProjectDatasMge DatasMge { get; }

        IProjectTemplatePacksMge TemplatePacksMge { get; }

        IProjectBuildingStructMge BuildingStructMge { get; }

        IProjectExampleMge ExampleMge { get; }

        IProjectExampleMappeMge ExampleMappeMge { get; }

        IProjectInfoStoreMge InfoStoreMge { get; }

        IProjectNodeTypeMge NodeTypeMge { get; }

        IProjectPackInfoMge PackInfoMge { get; }

        IProjectCompaniesMge CompaniesMge { get; }

        IProjectCompanyItemMge CompanyItemMge { get; }

        IProjectTreeMge ProjectTreeMge { get; }

        IProjectPreInfoStoreMge PreInfoStoreMge { get; }

        IProjectDataSampTypeMge ProjectDataSampTypeMge { get; }
        IProjectArchitectureCatalogMge ArchitectureCatalogMge { get; }
        IProjectArchitecturePartsMge ArchitecturePartsMge { get; }
        IProjectDataAttachMge DataAttachMge { get; }

        /// <summary>
        /// Files of the nodes: each data row names its node's file (CellPath), so this is DatasMge.
        /// </summary>
        IProjectDatasMge FilesMge { get; }

        /// <summary>
        /// Pack info of the project (PackInfoMge), read for the pack name and soft/spec/area ids.
        /// </summary>
        IProjectPackInfoMge TemplatePackInfoMge { get; }

        /// <summary>
        /// Opens the template database of a template pack the project uses.
        /// </summary>
        TemplateMgeFactory TemplateMgeFactory { get; }

        IProjectSyncDataMge SyncDataMge { get; }

        string DbFile { get; }

        List<DbProjectTreeNodeInfor> GetAllChildNodes(string parentId);

        /// <summary>
        /// Returns an array of DbProjectTreeNode for a parentId, while GetAllChildNodes above
        /// returns DbProjectTreeNodeInfor items for the same kind of argument.
        /// </summary>
        DbProjectTreeNode[] GetCldTreeNodes(string parentId);

        List<DbProjectTreeNode> GetSafeScoreCells(string nodeName, string bindingNodes, int typeId);

        DbProjectNodes[] GetProjectNodeByProject(string projectId);

        DbProjectTreeNode GetTreeNode(string key);

        List<DbProjectDatas> GetDbProjectData(string nodeId);

        List<DbProjectTreeNode> GetPrintProjectCldNodes(string parentId);

        List<DbProjectTreeNode> GetUpdateDatas(string parentId);

        List<DbProjectTreeNode> GetAllDelayedLoadDatas();

        bool SetPrintStatus(string nodeId);

        DbProjectTreeNode GetFirstTreeNodeByTypeAndParentId(string parentId, int typeId);
        DbProjectTreeNode GetTreeNodeByNodeId(string id);
        int DeleteProjectInfoStore(string projectId);
        void DeleteInforWithNodeId(string nodeId);

        List<DbProjectExample> GetAllProjectExampleByNodeId(string id);

        List<DbProjectDatas> GetAllProjectDataByNodeId(string id, bool isSubentry);

        int UpdateProjectNode(string nodeId, string name);

        int UpdateProjectNodeBindingNode(string id, string bindingNode);

        int UpdateProjectNodeOrderId(string id, int orderId);

        List<DbProjectTreeNode> GetTreeNodeByTemplatePackGuid(string templatePackGuid);

        List<DbProjectDatas> GetDatasByProjectId(string projectId);

        List<DbProjectDatas> GetDelayedDatasByProjectId(List<string> projectIds, FileType dataType);

        List<DbProjectNodes> GetInspectNodes(string nodeId);

        List<DbProjectTreeNodeInfor> GetNodeWithChildNodes(string nodeId);

        List<DbProjectTreeNodeInfor> GetMySelfNode(string nodeId);

        bool UpdateProjectTreeIsSync(string id, bool sync);

        List<DbProjectTreeNode> GetParentNodes(string nodeId);

        /// <summary>
        /// Takes a table name, an entity Type and a separate deleteType, and returns untyped
        /// objects. GetUpdateFileData takes the same pair of types without a table name.
        /// GetUpdateTable returns table names as strings.
        /// </summary>
        List<object> GetUpdateTableData(string tableName, Type type, Type deleteType);

        List<object> GetUpdateFileData(Type type, Type deleteType);

        List<string> GetUpdateTable();

        bool UpdateOrderId(DbProjectNodes[] nodes);

        List<DbProjectDatas> GetProjectDataByDbProjectNodes(DbProjectNodes[] nodes);

        /// <summary>
        /// Several methods here set DataUpdateType. They can work over a node array, optionally
        /// also writing cellData, over one data row, or over a NodeId plus cellPath. Each of these
        /// takes a list of DataUpdateType values.
        /// </summary>
        void UpdateDataUpdateTypeAndCellData(DbProjectNodes[] nodes, List<DataUpdateType> types, string cellData);

        void UpdateDataUpdateType(DbProjectNodes[] nodes, List<DataUpdateType> types);

        void UpdateDataUpdateTypeByData(DbProjectDatas data, List<DataUpdateType> types);

        void UpdateCellDataByData(DbProjectDatas data);

        void UpdateDataUpdateTypeByData(string NodeId, string cellPath, List<DataUpdateType> types);

        /// <summary>
        /// Takes a single byte instead of a list of DataUpdateType values, and a row id instead of
        /// nodes or data.
        /// </summary>
        void UpdateDataUpdateTypeById(string id, byte effectiveDataUpdateType);
    }
}
