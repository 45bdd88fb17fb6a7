/*
 * Picks the node builder for a node type. A subentry type gets a PartSubentryNodeBuilder, and any
 * other type id gets a CommonCellNodeBuilder. Both are built with the same project manager, copier
 * and top project node.
 */
using VeldeVo.ZL.DBSqlite.DbContexts.Project;
using VeldeVo.ZL.DBSqlite.DbContexts.Template;
using VeldeVo.ZL.Entity.Entities.Project;
using VeldeVo.ZL.Entity.Entities.Template;
using VeldeVo.ZL.Library.IO;

namespace VeldeVo.ZL.Bussiness.CellNodeBuilder
{
    public static class CellNodeBuilderFactory
    {
        /// <summary>
        /// 创建一个节点生成器
        /// </summary>
        /// <param name="typeId">类型id 分项目管理节点 模板管理节点 分项节点等</param>
        /// <param name="projectMge">工程管理接口</param>
        /// <param name="copier">文件拷贝器</param>
        /// <param name="projectNode">实例化构造时需要设置 即为最上级节点的工程负节点</param>
        /// <returns></returns>
        public static ICellNodeBuilder Create(int typeId, IProjectMge projectMge, FileCopier copier, DbProjectNodes projectNode)
        {
            if (typeId == NodeType.Subentry)
            {
                return new PartSubentryNodeBuilder(projectMge, copier, projectNode);
            }
            return new CommonCellNodeBuilder(projectMge, copier, projectNode);
        }

        /// <summary>
        /// Makes the same choice as Create, so either entry point returns the same builder type for
        /// a given typeId.
        /// </summary>
        public static ICellNodeBuilder CreateFrom(int typeId, IProjectMge projectMge,  FileCopier copier, DbProjectNodes projectNode)
        {
            if (typeId == NodeType.Subentry)
            {
                return new PartSubentryNodeBuilder(projectMge, copier, projectNode);
            }
            return new CommonCellNodeBuilder(projectMge, copier, projectNode);
        }
    }
}
