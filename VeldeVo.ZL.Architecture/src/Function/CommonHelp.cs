/*
 * Shared helpers for the architecture catalog. They copy objects by reflection, queue message
 * boxes on the UI dispatcher with CatalogView passed to window creation, and walk the parent-child
 * links of flat DbProjectArchitectureCatalog lists. They also resolve template node source ids and
 * data file paths.
 */
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid.TreeList;
using VeldeVo.ZL.Architecture.Model;
using VeldeVo.ZL.Architecture.Views;
using VeldeVo.ZL.Core;
using VeldeVo.ZL.Core.Log;
using VeldeVo.ZL.Entity.Entities.Project;
using VeldeVo.ZL.Entity.Entities.Template;
using VeldeVo.ZL.Entity.Enum;
using VeldeVo.ZL.GARTEREL.Pack;
using VeldeVo.ZL.GARTEREL.Pack.TreeListOper;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.IO;

namespace VeldeVo.ZL.Architecture.Function
{
    /// <summary>
    /// 公共方法
    /// </summary>
    public static class CommonHelp
    {
        /// <summary>
        /// 目录树视图对象
        /// </summary>
        public static DXWindow CatalogView { get; set; }

        /// <summary>
        /// 自动拷贝信息
        /// </summary>
        public static void AutoCopy<T1, T2>(T1 source, ref T2 destination)
        {
            try
            {
                if (source != null && destination != null)
                {
                    var stype = typeof(T1);
                    var PropertyList = stype.GetProperties();
                    foreach (var field in PropertyList)
                    {
                        if (field.CanRead && field.CanWrite)
                        {
                            // The PropertyInfo objects come from T1, so destination must be an
                            // instance of the type that declares them; otherwise SetValue throws
                            // and the catch below runs.
                            field.SetValue(destination, field.GetValue(source, null), null);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // On any exception the caller's variable is reset to default(T2), which is null
                // for reference types, so the caller loses its reference to the partly copied
                // object.
                destination = default(T2);
                PmLogFactory.Instance.Fatal(ex.Message, ex);
            }
        }

        public static void ShowConfirmBox(MessageBoxType type, string message)
        {
            if (Application.Current == null) return;

            // BeginInvoke queues the box on the UI thread and returns at once, so callers continue
            // before the user answers; without an Application this method does nothing.
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                var msgView = WindowsLoadManager.CreateWindow<MessageBoxView>(CatalogView);
                msgView.ViewModel.BoxType = type;
                msgView.ViewModel.Message = message;
                msgView.Topmost = true;
                msgView.ShowDialog();
            }));
        }

        /// <summary>
        ///  获取子节点数据信息
        /// </summary>
        /// <param name="model">项目数模型</param>
        /// <param name="allModels">所有的数据项目数模型</param>
        /// <param name="list">返回所有符合条件的数据</param>
        public static void GetCldSource(DbProjectArchitectureCatalog model, List<DbProjectArchitectureCatalog> allModels, ref List<DbProjectArchitectureCatalog> list)
        {
            // Example: for a root R with children A (OrderId 1) and B (OrderId 2), where A has
            // child A1, list receives A, B, then A1. Each level's children are added sorted by
            // OrderId before recursing into them, and model itself is never added.
            List<DbProjectArchitectureCatalog> objModels = allModels.Where(m => m.ParentId == model.NodeId)?.OrderBy(m => m.OrderId)?.ToList();
            if (objModels == null)
            {
                objModels = new List<DbProjectArchitectureCatalog>();
            }

            list.AddRange(objModels);
            foreach (DbProjectArchitectureCatalog dbModel in objModels)
            {
                GetCldSource(dbModel, allModels, ref list);
            }
        }

        /// <summary>
        /// 根据节点类型，获取对应的源数据的id
        /// </summary>
        /// <param name="node">节点</param>
        public static Guid GetStructIdByNode(DbTemplateNodes node)
        {
            Guid structId = Guid.Empty;
            switch (node.TypeId)
            {
                case (int)TreeNodeType.Section:
                    // TryParse leaves structId as Guid.Empty when the text is not a Guid, and
                    // other node types, MultiEntry included, also return Guid.Empty.
                    Guid.TryParse(node.Section, out structId);
                    break;
                case (int)TreeNodeType.SubSection:
                    Guid.TryParse(node.SubSection, out structId);
                    break;
                case (int)TreeNodeType.Subentry:
                    Guid.TryParse(node.Subentry, out structId);
                    break;
                case (int)TreeNodeType.InspectionLot:
                    Guid.TryParse(node.InspectionLot, out structId);
                    break;
                case (int)TreeNodeType.MultiEntry:
                    break;
                default:
                    break;
            }

            return structId;
        }

        public static string GetDataPath(string templateFile, string relativePath)
        {
            // Doubled backslashes are collapsed, so a relativePath that begins with a backslash
            // still yields a single separator after the template's folder.
            return string.Format(@"{0}\{1}", Path.GetDirectoryName(templateFile), relativePath).Replace(@"\\", @"\");
        }
    }
}
