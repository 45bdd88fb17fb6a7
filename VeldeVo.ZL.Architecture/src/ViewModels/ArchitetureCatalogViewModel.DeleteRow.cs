/*
 * Builds catalog tree items from a chosen node type and deletes catalog or part rows from the
 * grid. ConvertSelectModel rejects a node already present under the same parent. It then fills the
 * item from a template catalog entry matched by type and name, falling back to the template node
 * with the chosen id. DoDelRowData asks for confirmation, then uses the grid's current column to
 * pick which id on the row to delete. DeleteCatalog and DeletePart both refresh the view with the
 * id their delete step yields.
 */
using System;
using System.Linq;
using System.Windows;
using DevExpress.Xpf.Grid;
using GalaSoft.MvvmLight;
using VeldeVo.ZL.Architecture.Function;
using VeldeVo.ZL.Architecture.Model;
using VeldeVo.ZL.Architecture.Views;
using VeldeVo.ZL.Core;
using VeldeVo.ZL.DBSqlite.DbContexts.Project;
using VeldeVo.ZL.DBSqlite.DbContexts.Template;
using VeldeVo.ZL.Entity.Entities.Project;
using VeldeVo.ZL.Entity.Entities.Template;
using VeldeVo.ZL.Entity.Enum;

namespace VeldeVo.ZL.Architecture.ViewModels
{
    /// <summary>
    /// 分部分项目录管理视图模型
    /// </summary>
    public partial class ArchitetureCatalogViewModel : ViewModelBase
    {
        /// <summary>
        /// 转化数据模型
        /// 转化选择的目录类型项
        /// </summary>
        /// <param name="typeid">目录类型</param>
        /// <param name="parentid">父节点id</param>
        /// <param name="dto">选择的数据</param>
        /// <returns></returns>
        CatalogTreeModel ConvertSelectModel(int typeid, string parentid, NodeTypeSelectDto dto)
        {
            // Any project catalog entry with the same type, parent and template node id counts as
            // a duplicate and yields null.
            var count =
                ProjectMge.ArchitectureCatalogMge.Entities.Count(
                    w => w.TypeId == typeid && w.ParentId == parentid && w.TemplateNodeId == dto.TempId);
            //判断重复
            if (count > 0)
            {
                return null;
            }
            // The template lookup uses the id returned by ConvertType, while the new item still
            // keeps the caller's typeid.
            var rid = ConvertType(typeid);
            var nName = dto.NodeName;
            // If several template entries share the type and name, the first one found is used.
            var node = TemplateMge.ArchitectureCatalogMge.Entities.FirstOrDefault(
                w => w.TypeId == rid && w.NodeName == nName);
            if (node != null)
            {
                // new Guid throws FormatException when parentid, TemplatePackId, StructId or
                // BindingNodeId is not a valid GUID string. TemplateNodeId comes from
                // BindingNodeId here, not from dto.TempId.
                var item = new CatalogTreeModel
                {
                    NodeId = Guid.NewGuid(),
                    ParentId = new Guid(parentid),
                    PackId = new Guid(node.TemplatePackId),
                    OrderId = node.OrderId,
                    BindingNode =node.BindingNodeId,
                    NodeName = node.NodeName,
                    StructId = new Guid(node.StructId),
                    TemplateNodeId = new Guid(node.BindingNodeId),
                    TypeId = typeid
                };
                return item;
            }
            else
            {
                // SingleOrDefault throws if more than one template node has this id.
                var tNode =
                    TemplateMge.NodeMge.Entities.SingleOrDefault(
                        w => w.Id == dto.TempId);
                if (tNode == null)
                {
                    // Null here means neither the template catalog nor the template nodes have a
                    // match.
                    return null;
                }
                // This branch sets no PackId, and the StructId is derived from the template node
                // instead of being read from a catalog entry.
                var item = new CatalogTreeModel
                {
                    NodeId = Guid.NewGuid(),
                    ParentId = new Guid(parentid),
                    OrderId = tNode.OrderId,
                    BindingNode = tNode.Id,
                    NodeName = tNode.NodeName,
                    TemplateNodeId = new Guid(tNode.Id),
                    TypeId = typeid,
                    StructId =VeldeVo.ZL.Architecture.Function.CommonHelp.GetStructIdByNode(tNode)
                };
                return item;
            }
        }

        /// <summary>
        /// 处理删除数据
        /// </summary>
        /// <param name="model"></param>
        private void DoDelRowData(Part model)
        {
            //创建提示窗口
            var msg = WindowsLoadManager.CreateWindow<MessageBoxView>(View);
            msg.ViewModel.BoxType = MessageBoxType.Ok_and_cancel;
            msg.ViewModel.Message = "确定删除当前行吗？";
            msg.Topmost = true;
            // ShowDialog returns bool?, so only an explicit true continues; cancel or closing the
            // window (false or null) leaves the row untouched.
            if (msg.ShowDialog() != true)
                return;
            if (model != null && CurrColumn != null)
            {
                // The clicked column decides the level that is removed: clicking FxAll deletes the
                // catalog whose id is in SubSectionId. Field names not listed here do nothing.
                switch (CurrColumn.FieldName)
                {
                    case "SdvAll":
                        {
                            DeleteCatalog(model.SectionId);
                            break;
                        }
                    case "FxAll":
                        {
                            DeleteCatalog(model.SubSectionId);
                            break;
                        }
                    case "RxWorkAll":
                        {

                            DeleteCatalog(model.SubentryId);
                            break;
                        }
                    case "FxProjectAll":
                        {
                            DeleteCatalog(model.SubentryPartId);
                            break;
                        }
                    // JD deletes only the part record, not any catalog.
                    case "JD":
                        {
                            DeletePart(model.PartId);
                            break;
                        }
                }
            }
        }


        /// <summary>
        /// 删除分部分项
        /// </summary>
        /// <param name="id"></param>
        private void DeletePart(string id)
        {
            // ArchitectureId is read before the delete because the record is gone afterwards. An
            // unknown id gives null, and the refresh still runs.
            var pid =
                ProjectMge.ArchitecturePartsMge.Entities.Where(w => w.Id == id)
                    .Select(s => s.ArchitectureId)
                    .FirstOrDefault();
            ProjectMge.ArchitecturePartsMge.Delete(s => s.Id == id);
            ReflashView(pid);
        }

        /// <summary>
        /// 删除目录
        /// </summary>
        /// <param name="id"></param>
        private void DeleteCatalog(string id)
        {
            var oper = new ArchitetureDbOper(ProjectMge);
            // The id returned by DeleteCatalog is what the view is refreshed with.
            var pid = oper.DeleteCatalog(id);
            ReflashView(pid);
        }
    }
}
