/*
 * Opens a modal dialog for choosing a section and, if it is confirmed, hides the catalog view,
 * builds one entry for each part of the chosen section and broadcasts them through the MVVM Light
 * messenger before closing the view. GetSelectModel first lifts the tree selection to an enclosing
 * node so that the dialog starts from it. Both steps read the shared ProjectTree and ProjectPart
 * collections. GetParts is a predicate that compares a part's Index with the _startIndex field.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight;
using System.Windows;
using VeldeVo.ZL.Entity.Constant;
using VeldeVo.ZL.Architecture.Model;
using GalaSoft.MvvmLight.Messaging;
using VeldeVo.ZL.Library;
using VeldeVo.ZL.Library.CommonParam;
using VeldeVo.ZL.Objects.Convert;
using VeldeVo.ZL.Entity.Entities.Project;
using VeldeVo.ZL.Entity.Entities.Template;
using VeldeVo.ZL.Objects;
using VeldeVo.ZL.Service;
using VeldeVo.ZL.Core;
using VeldeVo.ZL.Architecture.Views;
using VeldeVo.ZL.Entity.EntityFrameworkBase.Entity;
using DevExpress.Xpf.Printing;
using DevExpress.XtraPrinting;
using VeldeVo.ZL.DBSqlite.DbContexts;
using VeldeVo.ZL.GARTEREL.Controls.CommonControls.DXSplashScreen;
using DevExpress.Xpf.Core;

namespace VeldeVo.ZL.Architecture.ViewModels
{
    public partial class ArchitetureCatalogViewModel : ViewModelBase
    {
        #region 功能函数
        /// <summary>
        /// 设计单元工作台-合并计划测试功能
        /// </summary>
        private void DoPlanCreateCell()
        {
            // The dialog is created with View as its argument and loaded with the current tree and
            // parts before it is shown.
            var SectionClassify = WindowsLoadManager.CreateWindow<PlanCreateCellView>(View);
            var CurSelectSection = GetSelectModel(SelectedNode);
            SectionClassify.ViewModel.InitLoadFromArchitecture(ProjectTree, ProjectPart, CurSelectSection);
            // ShowDialog returns a nullable bool. Only an explicit true continues, so false or
            // null leaves everything unchanged.
            bool? dialogResult = SectionClassify.ShowDialog();
            if (dialogResult == true)
            {
                // The options and the section are read back from the dialog's view model after it
                // closes, not from SelectedNode.
                var ExcludeSameIsCheck = SectionClassify.ViewModel.ExcludeSameIsCheck;
                var CreatedPSAuditIsCheck = SectionClassify.ViewModel.CreatedPSAuditIsCheck;
                VeldeVo.ZL.Architecture.Model.ArchitectureCatalogModel model = SectionClassify.ViewModel.CurSelectSection;
                // A null section skips all the work, and the catalog view stays visible.
                if (model != null)
                {
                    //为了避免打开其他的视图，这里将当前的模块隐藏并且调用打开界面
                    View.Hide();
                    //打开设计单元工作台开始合并计划测试
                    //发送参数列表
                    var treePro = ProjectTree?.FirstOrDefault(m => m.NodeId == model.ParentId);
                    // Parts are matched to the chosen section by SectionId, as the dialog counts them; with no
                    // parts or no matches the list is empty and the message still carries an empty array.
                    var plist = ProjectPart?.Where(m => m.SectionId == model.Id.ToString() && !string.IsNullOrEmpty(m.PartId))?.ToList() ?? new List<Part>();
                    List<PlanCreateCellInfo> planCreateCellInfo = new List<PlanCreateCellInfo>();
                    foreach (var item in plist)
                    {
                        // The part's entry node (SubentryPartId) gives the template ids; a part
                        // with no matching node still gets sent with null template ids.
                        var treeNodeInfo = ProjectTree.FirstOrDefault(m => m.Id.ToString() == item.SubentryPartId);

                        // The capacity fields are copied from the part itself, while the template
                        // ids come from the tree node.
                        PlanCreateCellInfo planInfo = new PlanCreateCellInfo
                        {
                            PartTemplateId = treeNodeInfo?.TemplateNodeId.ToString(),
                            TemplatePackId = treeNodeInfo?.TemplatePackId.ToString(),
                            PartName = item.PartName,
                            CapacityJson = item.CapacityJson,
                            Capacity = item.Capacity//必须传递对应的单元技术条件，不然无法查询
                        };
                        planCreateCellInfo.Add(planInfo);
                    }
                    // The list is sent as a single JSON string. Only recipients registered with
                    // StartPlanCreateCellToken receive it, and ProjectId comes from the section's
                    // parent node.
                    Messenger.Default.Send<Library.CommonParam.PlanCreateCellMessage>(new Library.CommonParam.PlanCreateCellMessage()
                    {
                        planCreateCellMessage =  Converter<List<PlanCreateCellInfo>>.JsonSerialize(planCreateCellInfo),
                        ProjectId = treePro.TemplateNodeId.ToString(),
                        ExcludeSameIsCheck = ExcludeSameIsCheck,
                        CreatedPSAuditIsCheck = CreatedPSAuditIsCheck
                    }, Constant.MessageTokens.StartPlanCreateCellToken);
                    // The view is closed only after Send has returned.
                    View.Close();
                }
            }
        }

        /// <summary>
        /// 获取选中的model，如果为空 获取其上级的model
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        private ArchitectureCatalogModel GetSelectModel(ArchitectureCatalogModel model)
        {
            // A null model falls through and is returned as null.
            if (model != null)
            {
                // For example, a Subentry under a SubSectionClassify under a section node recurses
                // twice and returns the section node. If a parent is missing from ProjectTree, the
                // recursion receives null and returns null.
                if (model.TypeId == (int)TreeNodeType.SubSectionClassify || model.TypeId == (int)TreeNodeType.Subentry ||
                    model.TypeId == (int)TreeNodeType.ParSubentry)
                {
                    var pNode = ProjectTree.FirstOrDefault(m => m.NodeId == model.ParentId);
                    return this.GetSelectModel(pNode);
                }
            }
            // Any other node type is returned as it is.
            return model;
        }

        /// <summary>
        /// 获取项目部件
        /// </summary>
        /// <param name="m"></param>
        /// <returns></returns>
        private bool GetParts(Part m)
        {
            // This is true only for the part whose Index equals _startIndex.
            return m.Index == _startIndex;
        }
        #endregion
    }
}
