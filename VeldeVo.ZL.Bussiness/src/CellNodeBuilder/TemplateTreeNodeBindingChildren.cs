/*
 * Pairs a template tree node with its child template nodes, as passed to the builders' Build and
 * BuildFromPlan methods.
 */
using System.Collections.Generic;
using VeldeVo.ZL.DBSqlite.DbContexts.Project;
using VeldeVo.ZL.DBSqlite.DbContexts.Template;
using VeldeVo.ZL.Entity.Entities.Project;
using VeldeVo.ZL.Service.TreeListOper;

namespace VeldeVo.ZL.Bussiness.CellNodeBuilder
{
    public class TemplateTreeNodeBindingChildren
    {
        public TemplateTreeNode Node { get; set; }
        public List<TemplateTreeNode> Children { get; set; }
    }
}
