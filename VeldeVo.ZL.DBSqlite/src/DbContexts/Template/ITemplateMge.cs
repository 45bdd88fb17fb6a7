using VeldeVo.ZL.DBSqlite.EntityFrameworkBase.Context;
using VeldeVo.ZL.Entity.Entities.Template;
using System;
using System.Collections.Generic;

namespace VeldeVo.ZL.DBSqlite.DbContexts.Template
{
    /// <summary>
    /// 模板表操作接口封装
    /// </summary>
    public interface ITemplateMge : IDisposable, ISqliteOperation
    {
        /// <summary>
        /// 节点操作接口
        /// </summary>
        INode NodeMge { get; }

        /// <summary>
        /// 检测数据操作接口
        /// </summary>
        IData DataMge { get; }

        /// <summary>
        /// 节点信息管理接口
        /// </summary>
        IBuildingStruct BuildingStructMge { get; }

        /// <summary>
        /// 示例管理接口
        /// </summary>
        IExample ExampleMge { get; }

        /// <summary>
        /// 示例与结点关系管理
        /// </summary>
        IExampleMappe ExampleMappeMge { get; }

        /// <summary>
        /// 结点存储结构设置接口
        /// </summary>
        IInfoStore InfoStoreMge { get; }

        /// <summary>
        /// 结点映射管理接口
        /// </summary>
        INodeMappe NodeMappeMge { get; }

        /// <summary>
        /// 结点类型管理接口
        /// </summary>
        INodeType NodeTypeMge { get; }

        /// <summary>
        /// 模板信息管理接口
        /// </summary>
        IPackInfo PackInfoMge { get; }

        /// <summary>
        /// 预设结点存储结构设置接口
        /// </summary>
        IPreInfoStore PreInfoStoreMge { get; }

        /// <summary>
        /// 高级曲线管理
        /// </summary>
        IFormula FormulaMge { get; }

        /// <summary>
        /// 构件配置统一编号
        /// </summary>
        ITemplateArchitectureCatalogMge ArchitectureCatalogMge { get; }
        /// <summary>
        /// Architecture parts used with the catalog.
        /// </summary>
        ITemplateArchitecturePartsMge ArchitecturePartsMge { get; }

        //报告单模板映射接口
        IReportManageMapperMge ReportManageMapperMge { get; }

        //报告单管理接口
        IReportManagementMge ReportManagementMge { get; }

        /// <summary>
        /// Path of the template SQLite file.
        /// </summary>
        string DbFile { get; }

        /// <summary>
        /// Template trees use int node ids, while project trees use string ids.
        /// </summary>
        DbTemplateTreeNode[] GetCldTreeNodes(int parentId);

        /// <summary>
        /// All tree nodes that belong to one template.
        /// </summary>
        DbTemplateTreeNode[] GetTreeNodesByTemplateId(string templateId);

        /// <summary>
        /// Every template node of the given type.
        /// </summary>
        List<DbTemplateTreeNode> GetTreeNodeByTypeId(int typeId);

        /// <summary>
        /// Children of parentId, narrowed further by filter.
        /// </summary>
        DbTemplateTreeNode[] GetCldTreeNodes(int parentId, global::System.Linq.Expressions.Expression<Func<DbTemplateTreeNode, bool>> filter);

        /// <summary>
        /// Nodes for several string keys in a single call.
        /// </summary>
        DbTemplateTreeNode[] GetTreeNodes(string[] keys);

        DbTemplateTreeNode GetTreeNode(string key);

        /// <summary>
        /// Same lookup as GetTreeNode(string), by int node id.
        /// </summary>
        DbTemplateTreeNode GetTreeNode(int nodeId);

        /// <summary>
        /// Ancestors of nodeId up the tree, read from the tables of another template schema that
        /// the template databases of this code don't hold; GetAncestorNodes reads this one's.
        /// </summary>
        DbTemplateTreeNode[] GetParentNodes(int nodeId);

        /// <summary>
        /// Ancestors of nodeId up to the root, nearest first, over this template's own tree.
        /// </summary>
        DbTemplateTreeNode[] GetAncestorNodes(int nodeId);

        /// <summary>
        /// First pack info row; templates are expected to hold one.
        /// </summary>
        DbTemplatePackInfo GetFirstPackInfo();

        /// <summary>
        /// Every pack info row.
        /// </summary>
        List<DbTemplatePackInfo> GetAllPackInfo();

        /// <summary>
        /// Examples attached to the node.
        /// </summary>
        List<DbTemplateExample> GetExamplePath(string nodeId);

        /// <summary>
        /// 返回根据父节点和类型返回第一个节点
        /// </summary>
        /// <param name="parentId">父节点类型</param>
        /// <param name="typeId">节点类型</param>
        /// <returns></returns>
        DbTemplateTreeNode GetFirstTreeNodeByTypeAndParentId(int parentId, int typeId);

        /// <summary>
        /// 获取某个节点的所有子节点
        /// 不包括父节点
        /// </summary>
        /// <param name="templateId"></param>
        /// <returns></returns>
        List<DbTemplateTreeNodeInfor> GetAllChildren(string templateId);

        /// <summary>
        /// 获得所有第二层子节点（下位机信息）
        /// </summary>
        /// <returns></returns>
        DbTemplateTreeNode[] GetAllChildren();
    }
}
