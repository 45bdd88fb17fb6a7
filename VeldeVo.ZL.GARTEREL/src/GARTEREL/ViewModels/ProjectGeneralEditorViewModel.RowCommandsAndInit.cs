/*
 * Runs the general project editor's commands: importing a saved project-info file into the node
 * tree, exporting the tree back to a file, adding and deleting rows inside a node's table, and
 * one-time initialization. Import and export mirror each other: top-level nodes become level-1
 * records, their rows become level-2 records linked by ContentParentId, and each row's content
 * carries a ContentDataType tag that decides which collection type is deserialized on the way
 * back. Adding and deleting rows both read the focused row from
 * GeneralCellDataTemplateSelector.CurrentTableView, use the same search predicate to pick a
 * position, re-sort through SortList and mark the row through SetEditModeByRow. Init fills the
 * project types, seed data and InfoStoreModels the other commands work on.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using DevExpress.Xpf.Grid;
using DevExpress.XtraPrinting.Native;
using GalaSoft.MvvmLight;
using VeldeVo.ZL.Bussiness;
using VeldeVo.ZL.CloudService.Common;
using VeldeVo.ZL.Core;
using VeldeVo.ZL.Entity.Enum;
using VeldeVo.ZL.Entity.Models;
using VeldeVo.ZL.Entity.Models.Xml;
using VeldeVo.ZL.GARTEREL.CommonView;
using VeldeVo.ZL.Service;
using System;
using System.IO;
using System.Windows.Forms;

namespace VeldeVo.ZL.GARTEREL.ViewModels
{
    public partial class ProjectGeneralEditorViewModel : ViewModelBase
    {
        #region 命令

        /// <summary>
        /// 导入工程
        /// </summary>
        /// <param name="obj"></param>
        private void OnImportProjectClick(InfoStoreModel obj)
        {
            // The usage event is recorded before the dialog opens, so it is sent even when the
            // user cancels.
            SoftService.SensorsFuncCommand("导入工程信息", "点击导入工程信息按钮");
            var openFileDialog = new OpenFileDialog();
            openFileDialog.Filter = "梓罗工程管理(*.zprojectmange)|*.zprojectmange";
            if (openFileDialog.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            var file = openFileDialog.FileName;
            // A null result ends the import and leaves the current tree untouched.
            var infoStoreModelList = GetInfoStoreModeByXml(file);
            if (infoStoreModelList == null)
            {
                return;
            }
            // Captured before InfoStoreModels is replaced, so the old "工程列表" node's content can be
            // compared with the imported one afterwards to decide whether the project name must be
            // updated.
            var orgInfoStoreModel = InfoStoreModels.FirstOrDefault(t => t.NodeName == "工程列表");

            // Nodes are collected here and assigned to InfoStoreModels once at the end, so the
            // bound tree is swapped in a single step.
            var tempInfoStoreModels = new ObservableCollection<InfoStoreModel>();
            // Top-level records are the ones with NodeParentId -1, and NodeSort restores their
            // display order.
            var fNodes = infoStoreModelList.InfoStoreModelInfoList.Where(t => t.NodeParentId == -1).OrderBy(t => t.NodeSort).ToList();
            // Every imported node is tied to the first loaded project; in create mode _projects is
            // empty, so ProjectId becomes null.
            var projectId = _projects?.FirstOrDefault()?.Id;
            foreach (var fNode in fNodes)
            {
                var node = ConvertTo(fNode);
                node.ProjectId = projectId;
                // Records whose EditMode is None are marked AutoAdd; any other stored mode is
                // kept.
                if (node.EditMode == EditMode.None)
                {
                    node.EditMode = EditMode.AutoAdd;
                }
                // Rows are matched to their parent by ContentParentId, which export sets to the
                // parent record's Id.
                var childs = infoStoreModelList.InfoStoreModelInfoList.Where(t => t.ContentParentId == fNode.Id).OrderBy(t => t.NodeSort).ToList();
                if (childs != null && childs.Count > 0)
                {
                    var cNodes = new ObservableCollection<InfoStoreModel>();
                    foreach (var child in childs)
                    {
                        var node1 = ConvertTo(child);
                        node1.ProjectId = projectId;
                        if (node1.EditMode == EditMode.None)
                        {
                            node1.EditMode = EditMode.AutoAdd;
                        }
                        // The stored ContentDataType picks the collection type ContentDataJson is
                        // deserialized into; a value matching no case leaves Content as ConvertTo
                        // produced it.
                        switch (child.ContentDataType)
                        {
                            case (int)ContentDataType.String:
                                // String rows read ContentInfo rather than ContentDataJson; export
                                // writes the same text into both.
                                node1.Content = child.ContentInfo;
                                break;
                            case (int)ContentDataType.ProjectTable:
                                var projectTableList = JsonHelper.DeserializeObject<ObservableCollection<InfoStoreModel>>(child.ContentDataJson);
                                node1.Content = projectTableList;
                                break;
                            case (int)ContentDataType.InfoStoreModelCompany:
                                var projectInfo = JsonHelper.DeserializeObject<ObservableCollection<CompanyItemModel>>(child.ContentDataJson);
                                node1.Content = projectInfo;
                                break;
                            case (int)ContentDataType.InfoSendTypeList:
                                var infoSendType = JsonHelper.DeserializeObject<ObservableCollection<ProjectTypeModel>>(child.ContentDataJson);
                                node1.Content = infoSendType;
                                break;
                            case (int)ContentDataType.InfoSendBuildTypeList:
                                var infoStructType = JsonHelper.DeserializeObject<ObservableCollection<StructTypeModel>>(child.ContentDataJson);
                                node1.Content = infoStructType;
                                break;
                            case (int)ContentDataType.InfoSendModelCompany:
                                var existCompanyList = JsonHelper.DeserializeObject<ObservableCollection<CompanyModel>>(child.ContentDataJson);
                                node1.Content = existCompanyList;
                                break;

                        }
                        cNodes.Add(node1);
                    }
                    // Content is replaced by the rebuilt rows only when at least one child record
                    // exists.
                    node.Content = cNodes;
                }
                //如果是相关单位信息
                if (node.GridStyle == GridStyle.ConstractTreeGrid && fNode.ContentDataType == (int)ContentDataType.InfoStoreModelCompany)
                {
                    var cNodes = new ObservableCollection<CompanyModel>();
                    // This replaces the list that export serializes back for this node, and
                    // ProjectSelectCompanyModels is cleared so earlier entries are not kept next
                    // to the imported ones.
                    CurrentCompanyItemModels = JsonHelper.DeserializeObject<ObservableCollection<CompanyItemModel>>(fNode.ContentDataJson);
                    ProjectSelectCompanyModels.Clear();
                    foreach (var item in CurrentCompanyItemModels)
                    {
                        // Each company item becomes a CompanyModel sharing the whole item list as
                        // Content; CompanyName comes from the first item with the same Name, so
                        // with duplicate names every copy gets the first one's value.
                        var dw = new CompanyModel
                        {
                            Content = CurrentCompanyItemModels,
                            NodeName = item.Name,
                            CompanyName = CurrentCompanyItemModels.FirstOrDefault(t => t.Name == item.Name)?.Content,
                            NodeGuid = Guid.NewGuid().ToString(),
                            InfoStoreItemKey = node.Id,
                            EditMode = EditMode.AutoUpdate
                        };
                        cNodes.Add(dw);
                        ProjectSelectCompanyModels.Add(dw);
                    }
                    node.Content = cNodes;
                    //重置单位信息修改标记 
                    _isModifiedConstractDetail = false;
                }
                // Nodes are added in NodeSort order, giving the tree the same order as the
                // exported file.
                tempInfoStoreModels.Add(node);
            }
            InfoStoreModels = tempInfoStoreModels;
            // The imported "工程列表" node becomes the selected node, or null if the file has none.
            InfoStoreModel = InfoStoreModels.FirstOrDefault(t => t.NodeName == "工程列表");
            //修改名称
            if (orgInfoStoreModel?.Content != InfoStoreModel?.Content)
            {
                if (InfoStoreModel?.Content is ObservableCollection<InfoStoreModel>)
                {
                    var projectInfos = InfoStoreModel.Content as ObservableCollection<InfoStoreModel>;
                    // UpdateProjectName receives the "工程名称" row, or null when that row or the list
                    // is missing.
                    UpdateProjectName(projectInfos?.FirstOrDefault(t => t.NodeName == "工程名称"));
                }
            }
        }

        /// <summary>
        /// 导出工程
        /// </summary>
        /// <param name="obj"></param>
        private void OnExportProjectClick(InfoStoreModel obj)
        {
            // The event is sent before the folder dialog, whether or not the export goes ahead.
            SoftService.SensorsFuncCommand("导出工程信息", "点击导出工程信息按钮");
            var folderBrowserDialog = new FolderBrowserDialog();
            if (folderBrowserDialog.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            var folderPath = folderBrowserDialog.SelectedPath;
            // The file name base is the current project's database file name without extension; if
            // any link of that chain is null it falls back to "工程列表".
            var dbPath = ProjectService.Instance?.ProjectOpetation?.ProjectMge?.DbFile;
            // For example a DbFile ending in Line1.db gives Line1 followed by the eight-digit
            // yyyyMMdd date and the .zprojectmange extension, so a second export on the same day
            // hits the same path.
            var path = Path.Combine(folderPath, $"{Path.GetFileNameWithoutExtension(dbPath ?? "工程列表")}{DateTime.Now.ToString("yyyyMMdd")}.zprojectmange");
            if (File.Exists(path))
            {
                //覆盖文件
                MessageBoxView messageBox = WindowsLoadManager.CreateWindow<MessageBoxView>();
                messageBox.ViewModel.BoxType = MessageBoxType.YesOrNo;
                messageBox.ViewModel.Message = "文件已存在，是否覆盖现有文件？";
                messageBox.Topmost = true;
                var result = messageBox.ShowDialog();
                // ShowDialog returns a nullable bool, and closing the box without answering (null)
                // is treated the same as No.
                if (result == null || result == false)
                {
                    return;
                }
            }
            var modelList = new InfoStoreModelList();
            var infoStoreModelInfoList = new List<InfoStoreModelInfo>();
            // The tree is flattened to two levels: each top-level node is a level-1 record with
            // IsContent false, and each of its rows a level-2 record whose ContentParentId points
            // at the parent's Id; anything nested deeper travels as JSON inside the row.
            foreach (var infoStore in InfoStoreModels)
            {
                var info = ConvertTo(infoStore);
                info.IsContent = false;
                info.ContentLevel = 1;
                if (infoStore.Content is ObservableCollection<InfoStoreModel>)
                {
                    var items = infoStore.Content as ObservableCollection<InfoStoreModel>;
                    foreach (var item in items)
                    {
                        var info1 = ConvertTo(item);
                        info1.IsContent = true;
                        info1.ContentParentId = info.Id;
                        info1.ContentLevel = 2;
                        if (item.Content is string)
                        {
                            // Plain text is written to both ContentInfo and ContentDataJson with
                            // the String tag, which import reads back from ContentInfo.
                            info1.ContentInfo = item.Content.ToString();
                            info1.ContentDataType = (int)ContentDataType.String;
                            info1.ContentDataJson = info1.ContentInfo;
                        }
                        else if (item.Content is ObservableCollection<InfoStoreModel>)
                        {
                            // Each typed collection is passed with the tag that import's switch
                            // uses to pick the same collection type when reading it back.
                            this.SetContentInfo<InfoStoreModel>(info1,
                                item, ContentDataType.ProjectTable);
                        }
                        else if (item.Content is ObservableCollection<ProjectTypeModel>)
                        {
                            this.SetContentInfo<ProjectTypeModel>(info1,
                                item, ContentDataType.InfoSendTypeList);
                        }
                        else if (item.Content is ObservableCollection<StructTypeModel>)
                        {
                            this.SetContentInfo<StructTypeModel>(info1,
                                item, ContentDataType.InfoSendBuildTypeList);
                        }
                        else if (item.Content is ObservableCollection<CompanyItemModel>)
                        {
                            this.SetContentInfo<CompanyItemModel>(info1,
                                item, ContentDataType.InfoStoreModelCompany);
                        }
                        else if (item.Content is ObservableCollection<CompanyModel>)
                        {
                            this.SetContentInfo<CompanyModel>(info1,
                                item, ContentDataType.InfoSendModelCompany);
                        }
                        // A row whose content matches none of these types is still exported, just
                        // without a data-type tag set here.
                        infoStoreModelInfoList.Add(info1);
                    }
                }
                else if (infoStore.GridStyle == GridStyle.ConstractTreeGrid)
                {
                    // With no company items the node is exported without company JSON, and import
                    // then skips rebuilding its company list.
                    if (CurrentCompanyItemModels?.Count > 0)
                    {
                        //处理相关单位信息
                        var json = JsonHelper.JsonSerializer(CurrentCompanyItemModels);
                        info.ContentDataType = (int)ContentDataType.InfoStoreModelCompany;
                        info.ContentDataJson = json;
                    }
                }
                // The parent record is appended after its rows; import relies on NodeParentId,
                // ContentParentId and NodeSort, not on record position.
                infoStoreModelInfoList.Add(info);
            }
            modelList.InfoStoreModelInfoList = infoStoreModelInfoList;
            SaveInfoStoreModeXml(path, modelList);
        }

        /// <summary>
        /// 表格删除行按钮被单击
        /// </summary>
        /// <param name="obj"></param>
        private void OnDeleteRowChick(InfoStoreModel obj)
        {
            SoftService.SensorsFuncCommand("删除行", "点击删除行按钮");
            // A negative handle means no ordinary data row is focused, so nothing is deleted.
            var focusRowIndex = GeneralCellDataTemplateSelector.CurrentTableView.FocusedRowHandle;
            if (focusRowIndex < 0)
            {
                return;
            }
            if (obj.Content != null)
            {
                // The focused handle is used directly as an index into obj's row list, so the
                // grid's row order has to match that list; if Content is not that list type,
                // curContent is null and the method returns.
                var curContent = (obj.Content as ObservableCollection<InfoStoreModel>)?[focusRowIndex];
                // A plain-text row holds a single value with nothing to remove, and limit nodes
                // keep a fixed structure.
                if (curContent == null || curContent.Content is string || IsLimitNode(curContent))
                {
                    return;
                }
                if (curContent.Content is ObservableCollection<InfoStoreModel>)
                {
                    var tables = curContent.Content as ObservableCollection<InfoStoreModel>;
                    if (tables?.Count > 1)
                    {
                        // The predicate accepts any item with non-empty content or text; an empty
                        // item is accepted only for DendsiteGrid, for AlternationsGrid when the
                        // entry at focusRowIndex + 1 has text, and for other styles when there is
                        // no entry at focusRowIndex + 1. Example: ["", "A"] with a
                        // non-Dendsite/Alternations style and focus 0: index 1 exists, so the
                        // empty item is rejected and index 1 is removed.
                        var findIndex = tables.FindIndex(t =>
                        {
                            var result = true;
                            if (string.IsNullOrEmpty(t.Content as string) &&
                                string.IsNullOrEmpty(t.ToString()))
                            {
                                if (t.GridStyle != GridStyle.DendsiteGrid)
                                {
                                    if (t.GridStyle == GridStyle.AlternationsGrid)
                                    {
                                        result = !string.IsNullOrEmpty(tables?.ElementAtOrDefault(focusRowIndex + 1)?
                                                                         .Content as string) ||
                                                 !string.IsNullOrEmpty(tables?.ElementAtOrDefault(focusRowIndex + 1)?.ToString());
                                    }
                                    else
                                    {
                                        result = tables?.ElementAtOrDefault(focusRowIndex + 1) == null;
                                    }
                                }
                            }
                            return result;
                        });
                        // When no item matches, the list is left as it is.
                        if (findIndex >= 0)
                        {
                            tables.RemoveAt(findIndex);
                            curContent.Content =
                               SortList(tables);
                            SetEditModeByRow(curContent);
                        }
                    }

                    // Once a single item remains the row collapses back to plain text: the item is
                    // removed and its content becomes the row's string, so two items reduced by
                    // one end as text.
                    if (tables?.Count == 1)
                    {
                        var lastNode = tables.LastOrDefault();
                        tables.Remove(lastNode);
                        curContent.Content = lastNode?.Content.ToString();
                        SetEditModeByRow(curContent);
                    }
                }
            }
        }
        /// <summary>
        /// 是否是限制节点
        /// </summary>
        /// <param name="infoStore"></param>
        /// <returns></returns>
        public bool IsLimitNode(InfoStoreModel infoStore)
        {
            // Rows with these names or a map grid style are refused by both add and delete; the
            // lists are rebuilt on every call.
            var restrictNodes = new List<string>();
            restrictNodes.Add("工程列表");
            restrictNodes.Add("电缆走向");
            restrictNodes.Add("线缆变更");
            restrictNodes.Add("任意两点间距离");
            restrictNodes.Add("杆塔坐标及杆塔间距离测量");
            restrictNodes.Add("杆塔与任意两点间距离");
            var tempStyles = new List<GridStyle>
            {
                GridStyle.MapGrid,
                GridStyle.MapGalleryGrid
            };
            return restrictNodes.Contains(infoStore.NodeName)
                || tempStyles.Contains(infoStore.GridStyle);
        }
        /// <summary>
        /// 添加行被单击
        /// </summary>
        /// <param name="obj"></param>
        private void OnAddRowClick(InfoStoreModel obj)
        {
            SoftService.SensorsFuncCommand("添加行", "点击添加行按钮");
            var gridView = GeneralCellDataTemplateSelector.CurrentTableView;
            // A negative focused handle means no data row is selected, so no row is added.
            var focusRowIndex = gridView.FocusedRowHandle;
            var tableView = gridView.FocusedView;
            if (focusRowIndex < 0)
            {
                return;
            }
            if (obj.Content != null)
            {
                // As in delete, the focused handle indexes obj's row list directly, and a missing
                // list or limit node ends the command.
                var curContent = (obj.Content as ObservableCollection<InfoStoreModel>)?[focusRowIndex];
                if (curContent == null || IsLimitNode(curContent))
                {
                    return;
                }
                // A plain-text row becomes a two-item list: the first item keeps the existing text
                // and the second starts empty.
                if (curContent.Content is string)
                {
                    var node1 = CreateInfoStore(curContent,
                        curContent.Content.ToString(), curContent.NodeId);
                    var node2 = CreateInfoStore(curContent, string.Empty, curContent.NodeId);
                    curContent.Content = SortList(new ObservableCollection<InfoStoreModel>
                    {
                        node1,
                        node2
                    });
                    SetEditModeByRow(curContent);
                    return;
                }

                if (curContent.Content is ObservableCollection<InfoStoreModel>)
                {
                    var contentList = curContent.Content as ObservableCollection<InfoStoreModel>;
                    // Uses the same predicate as delete; the new empty item goes directly after
                    // the first match. Example: ["A", "B"] matches at 0 because "A" is non-empty,
                    // giving ["A", "", "B"] before SortList; with no match nothing is inserted.
                    var findIndex = contentList.FindIndex(t =>
                    {
                        var result = true;
                        if (string.IsNullOrEmpty(t.Content as string) &&
                            string.IsNullOrEmpty(t.ToString()))
                        {
                            if (t.GridStyle != GridStyle.DendsiteGrid)
                            {
                                if (t.GridStyle == GridStyle.AlternationsGrid)
                                {
                                    result = !string.IsNullOrEmpty(contentList?.ElementAtOrDefault(focusRowIndex + 1)?
                                                                     .Content as string) ||
                                             !string.IsNullOrEmpty(contentList?.ElementAtOrDefault(focusRowIndex + 1)?.ToString());
                                }
                                else
                                {
                                    result = contentList?.ElementAtOrDefault(focusRowIndex + 1) == null;
                                }
                            }
                        }
                        return result;
                    });
                    if (findIndex >= 0)
                    {
                        var newContent = CreateInfoStore(curContent, string.Empty, curContent.NodeId);
                        contentList?.Insert(findIndex + 1, newContent);
                        curContent.Content = SortList(contentList);
                        SetEditModeByRow(curContent);
                    }
                }
            }
        }
        /// <summary>
        /// 根据当前模式设置编辑模式
        /// </summary>
        /// <param name="curContent"></param>
        private void SetEditModeByRow(InfoStoreModel curContent)
        {
            // Both create and edit modes mark the changed row AutoAdd; any other mode leaves its
            // EditMode unchanged.
            if (CurEditMode == GeneralEditMode.EditProject)
            {
                curContent.EditMode = EditMode.AutoAdd;
            }
            else if (CurEditMode == GeneralEditMode.CreateProject)
            {
                curContent.EditMode = EditMode.AutoAdd;
            }
        }
        #region 初始
        /// <summary>
        /// 初始化
        /// </summary>
        public void Init()
        {
            // _inited is set only after the switch completes, so a repeated call does nothing,
            // while a mode that throws leaves it false.
            if (_inited)
                return;
            switch (CurEditMode)
            {
                case GeneralEditMode.CreateProject:
                    ProjectTypeModels = LoadProjectTypes();
                    // The default project type is "送电线路" when present, otherwise the first loaded
                    // type; it is preselected.
                    var fristData =
                        ProjectTypeModels.FirstOrDefault(t => t.Name == "送电线路") ??
                        ProjectTypeModels.FirstOrDefault();
                    if (fristData != null)
                    {
                        fristData.Selected = true;
                    }
                    StructTypeModels = LoadStructTypes();
                    _seedInfoStoreModels = GetSeedInfoStoresFromSystem();
                    _seedCompanyItemModels = LoadSeedCompanyItems();
                    // A new project starts with an empty project list, so rows imported later get
                    // a null ProjectId.
                    _projects = new List<ProjectTreeModel>();
                    // The initial tree is built from the seed records under the "工程基本信息" heading.
                    InfoStoreModels = CreateMainProjectInfoStoreModels(_seedInfoStoreModels, "工程基本信息");
                    InfoStoreModel = InfoStoreModels.FirstOrDefault(t => t.NodeName == "工程列表");
                    if (fristData == null)
                        break;
                    //初始化显示
                    OnProjectTypeChecked(fristData);
                    break;
                case GeneralEditMode.EditProject:
                    var project = Project;
                    ProjectTypeModels = LoadProjectTypes();
                    StructTypeModels = LoadStructTypes();
                    // Edit mode loads the project tree and the stored info records from the
                    // current Project instead of from seeds alone.
                    _projects = LoadProjectTreeFromProject(project);
                    _seedInfoStoreModels = GetSeedInfoStoresFromSystem();
                    _seedCompanyItemModels = LoadSeedCompanyItems();
                    InfoStoreModels = LoadInfoStoreFromProject(project);
                    //聚焦当前工程
                    FocusProjectNode();
                    //收起节点
                    TreeListControl?.View?.Nodes?.ForEach(t =>
                    {
                        t.IsExpanded = false;
                    });
                    break;
                default:
                    // Any other mode throws, leaving _inited false.
                    throw new ArgumentOutOfRangeException();
            }

            _inited = true;
        }
        #endregion


        #endregion
    }
}
