/*
 * Declares how project tree nodes (DbProjectNodes) are built from template nodes through an
 * ITemplateMge: as a sequence for several parts, as nodes for one bound part, or as a single node
 * from a plan carrying capacity values.
 */
using VeldeVo.ZL.DBSqlite.DbContexts.Project;
using VeldeVo.ZL.DBSqlite.DbContexts.Template;
using VeldeVo.ZL.Entity.Entities.Project;
using VeldeVo.ZL.Objects;
using System.Collections;
using System.Collections.Generic;
using System.Data.Entity;

namespace VeldeVo.ZL.Bussiness.CellNodeBuilder
{
    public interface ICellNodeBuilder
    {
        IEnumerable<DbProjectNodes> Build(TemplateTreeNodeBindingChildren parentNode, ITemplateMge templateMge, IEnumerable<string> parts);

        IEnumerable<DbProjectNodes> BuildBindingNode(DbProjectNodes parentNode, ITemplateMge templateMge, string part);

        DbProjectNodes BuildFromPlan(TemplateTreeNodeBindingChildren parentNode, ITemplateMge templateMge, IEnumerable<string> parts, bool excludeSameIsCheck, string capacity, string capacityJson);

        /// <summary>
        /// Exposes the project manager that the builder works with.
        /// </summary>
        IProjectMge ProjectMge { get; }
    }
}
