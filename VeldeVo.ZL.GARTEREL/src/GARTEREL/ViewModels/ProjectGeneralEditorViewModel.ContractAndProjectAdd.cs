/*
 * Edits contract companies and creates new projects and sub-projects in the general editor's
 * information-store tree. Contract fields are edited in CurrentCompanyItemModels, a collection
 * that is wrapped in a CompanyModel as its Content and linked to that company through its
 * NodeGuid. SaveCompanyInfo later finds the company by comparing collection references.
 * _isModifiedConstractDetail decides whether continue-add or save also creates the company node;
 * continue-add, cancel and a successful save all clear it. The project commands open a dialog,
 * build entries from a deep copy of either _seedInfoStoreModels or a chosen project's entries,
 * append them to InfoStoreModels and focus the last project created.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using DevExpress.Xpf.CodeView;
using DevExpress.Xpf.Grid;
using DevExpress.XtraPrinting.Native;
using GalaSoft.MvvmLight;
using VeldeVo.ZL.Core;
using VeldeVo.ZL.Entity.Models;
using VeldeVo.ZL.GARTEREL.Bussiness;
using VeldeVo.ZL.Entity.Enum;
using VeldeVo.ZL.GARTEREL.Pack.TreeListOper;
using VeldeVo.ZL.GARTEREL.Views;

namespace VeldeVo.ZL.GARTEREL.ViewModels
{
    public partial class ProjectGeneralEditorViewModel : ViewModelBase
    {
        /// <summary>
        /// 合约详情添加命令 
        /// </summary>
        /// <param name="item"></param>
        private void OnConstractContinueAddClick(InfoStoreModel item)
        {
            // When the flag is set, the fields already belong to an existing company, so no node
            // is created and only the save below runs.
            if (!_isModifiedConstractDetail)
            {
                var items = item.Content as ObservableCollection<CompanyModel>;
                if (items != null)
                {
                    // The new model's Content is the same collection instance still held in
                    // CurrentCompanyItemModels, which is what lets SaveCompanyInfo below find it
                    // by reference.
                    var model = GetCompanyModel(item, CurrentCompanyItemModels);
                    items.Add(model);
                    SynchronizeSubConstructUp(item, model);
                    SynchronizeSubConstructDown(item, model);
                    ProjectSelectCompanyModels.Add(model);
                }
            }
            SaveCompanyInfo(item, CurrentCompanyItemModels);
            // A fresh field collection is loaded only after saving, so the next entry cannot
            // overwrite the company just stored.
            CurrentCompanyItemModels = LoadCompanyItems();
            CurrentGridStyle = GridStyle.ConstractDetailAdd;
            //点击连续添加的时候 要重置场景
            _isModifiedConstractDetail = false;
        }

        /// <summary>
        /// 根据合约信息显示列定义配置创建信息存储Model
        /// </summary>
        /// <param name="item"></param>
        /// <param name="_companyItemModels"></param>
        /// <returns></returns>
        private CompanyModel GetCompanyModel(InfoStoreModel item, ObservableCollection<CompanyItemModel> _companyItemModels)
        {
            // CompanyName is the Content of the field keyed Name, or null when no such field
            // exists.
            var newCompanyModel = new CompanyModel
            {
                Content = _companyItemModels,
                NodeName = RelationPointer.ConstructionCompanyName,
                CompanyName = _companyItemModels.FirstOrDefault(a => a.Key == CompanyItemKey.Name)?.Content,
                NodeGuid = Guid.NewGuid().ToString(),
                InfoStoreItemKey = item.Id,
                EditMode = EditMode.Add
            };
            // Every field is tied to this company through the company's newly generated GUID.
            _companyItemModels.ForEach(i => i.InfoStoreItemKey = newCompanyModel.NodeGuid);
            return newCompanyModel;
        }

        /// <summary>
        /// 合约详情取消命令 
        /// </summary>
        /// <param name="item"></param>
        private void OnConstractCancelAddClick(InfoStoreModel item)
        {
            // Only the editing state is reset; the companies already stored under the item are not
            // touched.
            CurrentCompanyItemModels = null;
            CurrentGridStyle = item.GridStyle;
            _isModifiedConstractDetail = false;
        }

        /// <summary>
        /// 保存合约详情 
        /// </summary>
        /// <param name="item"></param>
        /// <param name="companyItemModels"></param>
        private void SaveCompanyInfo(InfoStoreModel item, ObservableCollection<CompanyItemModel> companyItemModels)
        {
            // Companies are matched by reference, not by value: only the CompanyModel whose
            // Content is this exact collection instance is updated.
            var items = item.Content as ObservableCollection<CompanyModel>;
            if (items != null)
            {
                foreach (var i in items)
                {
                    if (i.Content == companyItemModels)
                    {
                        i.CompanyName = companyItemModels.FirstOrDefault(a => a.Key == CompanyItemKey.Name)?.Content;
                        // An Add mode is left as Add, so a new company stays new; only Browse is
                        // promoted to Edit.
                        if (i.EditMode == EditMode.Browse)
                        {
                            i.EditMode = EditMode.Edit;
                        }
                    }
                }
                // The parent item is marked edited whenever it holds a company collection, even if
                // no company matched.
                if (item.EditMode == EditMode.Browse)
                {
                    item.EditMode = EditMode.Edit;
                }
            }
        }

        /// <summary>
        /// 保存合约单位 
        /// </summary>
        /// <param name="item"></param>
        private void OnSaveConstractClick(InfoStoreModel item)
        {
            // 判断是否有合约单位名称
            var nameItem = CurrentCompanyItemModels.FirstOrDefault(_ => _.Key == CompanyItemKey.Name);
            // Without a Name field nothing happens: no message, no save, and the grid keeps its
            // editing style.
            if (nameItem != null)
            {
                // A name made only of spaces counts as empty.
                if (string.IsNullOrEmpty(nameItem.Content.Trim()))
                {
                    PmShowBox.ShowConfirmBox(MessageBoxType.Warning, "请输入合约单位名称");
                    return;
                }
                // The company being edited is excluded by its Content reference. Names are
                // compared exactly, untrimmed, so "A" and "A " count as different.
                if (_projectSelectCompanyModels.Any(_ => _.Content != CurrentCompanyItemModels && _.CompanyName == nameItem.Content))
                {
                    PmShowBox.ShowConfirmBox(MessageBoxType.Warning, $"[{nameItem.Content}]合约单位已存在");
                    return;
                }

                if (!_isModifiedConstractDetail)
                {
                    var items = item.Content as ObservableCollection<CompanyModel>;
                    if (items != null)
                    {
                        //新加的就创建新的
                        var newCompanyModel = items.FirstOrDefault(a => a.Content == CurrentCompanyItemModels);
                        if (newCompanyModel == null)
                        {
                            var temp = new CompanyModel
                            {
                                Content = CurrentCompanyItemModels,
                                NodeName = RelationPointer.ConstructionCompanyName,
                                CompanyName = CurrentCompanyItemModels.FirstOrDefault(a => a.Key == CompanyItemKey.Name)?.Content,
                                InfoStoreItemKey = item.Id,
                                NodeGuid = Guid.NewGuid().ToString(),
                                EditMode = EditMode.Add,
                                OrderId = (items.Count == 0 ? 0 : items.Select(_ => _.OrderId).Max()) + 1,
                            };
                            newCompanyModel = temp;
                            items.Add(newCompanyModel);
                        }
                        else
                        {
                            newCompanyModel.CompanyName = CurrentCompanyItemModels.FirstOrDefault(a => a.Key == CompanyItemKey.Name)?.Content;
                        }
                        // The fields are relinked to the company's GUID in both the new and the
                        // reused case.
                        CurrentCompanyItemModels.ForEach(c => c.InfoStoreItemKey = newCompanyModel.NodeGuid);
                        SynchronizeSubConstructUp(item, newCompanyModel);
                        SynchronizeSubConstructDown(item, newCompanyModel);
                        // This guard stops repeated saves from listing the same company twice.
                        if (!ProjectSelectCompanyModels.Contains(newCompanyModel))
                        {
                            ProjectSelectCompanyModels.Add(newCompanyModel);
                        }
                    }
                }
                SaveCompanyInfo(item, CurrentCompanyItemModels);
                CurrentGridStyle = item.GridStyle;
                _isModifiedConstractDetail = false;
            }
        }

        private void OnAddProjectClick(InfoStoreModel item)
        {
            // The hint texts and the shared _projects list are set before the dialog is shown.
            var view = WindowsLoadManager.CreateWindow<NewParentProjectWindow>();
            view.ViewModel.HintCopyFromMainProject = "默认为单项工程临时位置树下的主工程";
            view.ViewModel.HintCopyFromProject = "默认为当前所在位置树下的起始工程";
            view.Projects = _projects;
            if (view.ShowDialog() == true)
            {
                // A confirmed dialog with no project names returns without any change.
                if (view.NewProjects == null)
                    return;

                int i;
                string newProject;
                // The Default source builds each project from the seed template; any other source
                // copies an existing project chosen in the dialog.
                if (view.DataSourceType == DataSourceType.Default)
                {
                    for (i = 0; i < view.NewProjects.Count; i++)
                    {
                        newProject = view.NewProjects[i];
                        //创建新主工程信息存储
                        var newInfoStoreModels =
                            CreateProjectInfoStoreModels(DeepCopy(_seedInfoStoreModels), 
                            InfoStoreModels.Where(_ => _.ParentId == "").Max(_ => _.OrderId) + 1,
                            item, newProject);

                        InfoStoreModels.AddRange(newInfoStoreModels);

                        // Only the last project is focused, so the selection ends on the final
                        // name in the list.
                        if (i == view.NewProjects.Count - 1)
                        {
                            //显示在树中的最后一个工程
                            FocusNode(newInfoStoreModels);
                        }
                    }
                    return;
                }

                var sourceProject = view.SelectedProjectTreeModel;
                if (sourceProject == null)
                    return;

                // The source entries are collected once, before any copies are added, and each new
                // project deep-copies them separately.
                ObservableCollection<InfoStoreModel> selectedProjectInfoSotres = GetInfoStoreByProject(InfoStoreModels, sourceProject);

                for (i = 0; i < view.NewProjects.Count; i++)
                {
                    newProject = view.NewProjects[i];
                    var newInfoStoreModels =
                      CreateProjectInfoStoreModels(DeepCopy(selectedProjectInfoSotres), 
                      InfoStoreModels.Where(_ => _.ParentId == "").Max(_ => _.OrderId) + 1, item, 
                      newProject);
                    InfoStoreModels.AddRange(newInfoStoreModels);

                    if (i == view.NewProjects.Count - 1)
                    {
                        //显示在树中的最后一个工程
                        FocusNode(newInfoStoreModels);
                    }
                }
            }
        }

        /// <summary>
        /// 获取工程的所有信息存储
        /// </summary>
        /// <param name="source"></param>
        /// <param name="project"></param>
        /// <returns></returns>
        private ObservableCollection<InfoStoreModel> GetInfoStoreByProject(ObservableCollection<InfoStoreModel> source, ProjectTreeModel project)
        {
            ObservableCollection<InfoStoreModel> projects = new ObservableCollection<InfoStoreModel>();
            ObservableCollection<InfoStoreModel> result = new ObservableCollection<InfoStoreModel>();
            // Only entries carrying this project's Id as NodeGuid are kept at each level. Children
            // are searched only below those matches, and a child is kept only if it carries the
            // same NodeGuid.
            projects.AddRange(source.Where(_ => _.NodeGuid == project.Id));
            foreach (var item in projects)
            {
                var items = item.Content as ObservableCollection<InfoStoreModel>;
                if (items != null)
                {
                    var tempItems = new ObservableCollection<InfoStoreModel>();
                    foreach (var tempItem in items)
                    {
                        // Rejected children are dropped together with their whole subtree.
                        if (tempItem.EditMode != EditMode.Reject)
                        {
                            tempItems.Add(tempItem);
                        }
                    }
                    result.AddRange(GetInfoStoreByProject(tempItems, project));
                }
            }
            // Matches at this level come first, then their descendants. For example, R with
            // matching children A and B, where A has matching child C, yields R, A, B, C.
            projects.AddRange(result.ToArray());

            return projects;
        }

        /// <summary>
        /// 获取工程的根节点
        /// </summary>
        /// <param name="source"></param>
        /// <param name="project"></param>
        /// <param name="rootType"></param>
        /// <returns></returns>
        private InfoStoreModel GetInfoStoreRootByProject(ObservableCollection<InfoStoreModel> source, ProjectTreeModel project, GridStyle rootType)
        {
            // Only the top level of source is searched; the result is null when no entry matches
            // both the project and the grid style.
            return source
                .Where(_ => _.NodeGuid == project.Id)
                .FirstOrDefault(item => item.GridStyle == rootType);
        }

        private void OnAddCldProjectClick(InfoStoreModel item)
        {
            var view = WindowsLoadManager.CreateWindow<NewCldProWindow>();

            view.ViewModel.HintCopyFromMainProject = "默认为单项工程临时位置树下的主工程";
            view.ViewModel.HintCopyFromProject = "默认为当前所在位置树下的起始工程";
            view.ViewModel.HintCopyFromCldProject = "默认为父工程下的所有子工程中位置序号最大的工程";
            // Every project is unchecked and collapsed, then the roots are expanded, so the dialog
            // opens showing only the root level. This changes the same _projects objects that the
            // project dialog also receives.
            _projects.ForEach(_ =>
            {
                _.SingleChecked = false;
                _.Expanded = false;
            });
            _projects.Where(_ => _.IsRoot).ForEach(_ => _.Expanded = true);
            view.Projects = _projects;
            if (view.ShowDialog() == true)
            {
                if (view.NewSubProjects == null)
                    return;

                var parentProject = view.ParentProject;
                if (parentProject == null)
                    return;

                // The parent project's RootTreeGrid entry becomes the parent of every new
                // sub-project.
                var source = GetInfoStoreRootByProject(InfoStoreModels, parentProject, GridStyle.RootTreeGrid);

                int i;
                string newProject;

                if (view.DataSourceType == DataSourceType.Default)
                {
                    for (i = 0; i < view.NewSubProjects.Count; i++)
                    {
                        newProject = view.NewSubProjects[i];
                        //创建新子工程信息存储
                        var newInfoStoreModels =
                            CreateSubProjectInfoStoreModels(DeepCopy(_seedInfoStoreModels),
                               InfoStoreModels.Where(_ => _.ParentId == source.Id)
                               .Max(_ => _.OrderId) + 1, source, newProject);

                        InfoStoreModels.AddRange(newInfoStoreModels);

                        if (i == view.NewSubProjects.Count - 1)
                        {
                            //显示在树中的最后一个工程
                            FocusNode(newInfoStoreModels);
                        }
                    }
                    return;
                }

                // In copy mode the dialog's SourceProject supplies the entries; without one,
                // nothing is created.
                var sourceProject = view.SourceProject;
                if (sourceProject == null)
                    return;

                ObservableCollection<InfoStoreModel> selectedProjectInfoSotres = GetInfoStoreByProject(InfoStoreModels, sourceProject);

                for (i = 0; i < view.NewSubProjects.Count; i++)
                {
                    newProject = view.NewSubProjects[i];
                    var newInfoStoreModels = CreateSubProjectInfoStoreModels(DeepCopy(selectedProjectInfoSotres),
                        InfoStoreModels.Where(_ => _.ParentId == source.Id).Max(_ => _.OrderId) + 1, source, newProject);
                    InfoStoreModels.AddRange(newInfoStoreModels);

                    if (i == view.NewSubProjects.Count - 1)
                    {
                        //显示在树中的最后一个工程
                        FocusNode(newInfoStoreModels);
                    }
                }
            }
        }

        /// <summary>
        /// 在树里显示新建的工程或子工程
        /// </summary>
        /// <param name="newInfoStoreModels"></param>
        private void FocusNode(ObservableCollection<InfoStoreModel> newInfoStoreModels)
        {
            // The last entry named GeneralEditorName is preferred, falling back to the last entry.
            // An empty collection leaves the current selection unchanged.
            var newInfoStoreModel = newInfoStoreModels.LastOrDefault(_ => _.NodeName == RelationPointer.GeneralEditorName);
            if (newInfoStoreModel == null)
            {
                newInfoStoreModel = newInfoStoreModels.LastOrDefault();
            }

            if (newInfoStoreModel != null)
            {
                InfoStoreModel = newInfoStoreModel;
                // The tree selection follows the new current entry only when a tree control is
                // attached.
                if (TreeListControl != null)
                {
                    var otherTree = new OtherTree(TreeListControl);
                    otherTree.DoSelectItemByFocusedNode();
                }
            }
        }
    }
}
