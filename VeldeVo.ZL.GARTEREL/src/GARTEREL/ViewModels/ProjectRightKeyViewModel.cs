/*
 * Backs the project tree's right-click menu: most command properties are RelayCommands created in
 * the constructor, and their handlers act on the tree node last announced through
 * ChangeProjectNodeMessage. Handlers read and write the project database through the
 * ProjectOperation held by ProjectService, change the DevExpress tree list owned by that
 * operation, and open modal windows for new cells, properties, summaries and exports. Register
 * must run before the commands are used, because its messages supply currentNode and
 * _currentCellOper. Multi-step database edits run between BeginTransation and Commit with RollBack
 * on failure, often paired with a FileCopier that commits or rolls back file copies alongside.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using System.Windows;


using System.IO;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Messaging;
using VeldeVo.ZL.Entity.Entities.Project;
using VeldeVo.ZL.GARTEREL.Pack;
using VeldeVo.ZL.Service;
using VeldeVo.ZL.Service.TreeListOper;
using VeldeVo.ZL.Service.Configuration.UserConfigService;
using GalaSoft.MvvmLight.Command;
using System.Windows.Controls;
using VeldeVo.ZL.Bussiness;
using DevExpress.Xpf.Grid;
using AutoMapper;
using VeldeVo.ZL.Bussiness.CellNodeBuilder;
using VeldeVo.ZL.GARTEREL.Pack.ConfigOper;
using VeldeVo.ZL.Bussiness.Message;
using VeldeVo.ZL.IModule;
using VeldeVo.ZL.Entity.Constant;
using VeldeVo.ZL.Entity.Models;
using VeldeVo.ZL.Entity.Entities.System;
using VeldeVo.ZL.Bussiness.ConfigOper;
using VeldeVo.ZL.Bussiness.TreeListBestFit;
using VeldeVo.ZL.Bussiness.PrintDocument;
using VeldeVo.ZL.GARTEREL.Bussiness;
using VeldeVo.ZL.GARTEREL.Views;
using VeldeVo.ZL.Entity.Enum;
using VeldeVo.ZL.GARTEREL.Controls.CommonControls;
using VeldeVo.ZL.Bussiness.CellSummary;
using VeldeVo.ZL.Entity.Entities.Template;
using VeldeVo.ZL.Library.IO;
using VeldeVo.ZL.Library.CommonParam;
using VeldeVo.ZL.Bussiness.PDFCreator;
using VeldeVo.ZL.Objects.Convert;
using System.Text.RegularExpressions;
using TemplateOperation = VeldeVo.ZL.Bussiness.TemplateOperation;
using ProjectOper = VeldeVo.ZL.GARTEREL.Pack.ProjectOper;
using DXSplashScreen = VeldeVo.ZL.GARTEREL.Controls.CommonControls.DXSplashScreen;

namespace VeldeVo.ZL.GARTEREL.ViewModels
{
    /// <summary>
    /// Implements IMessageRegistor so its owner can attach and detach the three message handlers
    /// through Register and Unregister; until Register has run and the messages have arrived,
    /// currentNode and _currentCellOper stay null.
    /// </summary>
    public class ProjectRightKeyViewModel : PMBaseViewModel, IMessageRegistor
    {

        /// <summary>
        /// Node the commands act on. ChanegProjectNode replaces it on each
        /// ChangeProjectNodeMessage, and the delete paths replace it after they move focus. Most
        /// commands dereference it directly, so it must be set before they run.
        /// </summary>
        private ProjectTreeNode currentNode;
        /// <summary>
        /// Read from the ProjectService singleton on every access rather than cached, so the
        /// commands always reach the operation for whichever project is loaded at that moment.
        /// </summary>
        private ProjectOperation projectOperation
        {
            get { return ProjectService.Instance.ProjectOpetation; }
        }

        /// <summary>
        /// Tree list owned by the current operation's project tree; the setter writes through to
        /// that tree, so this property and the tree always refer to the same control.
        /// </summary>
        private DevExpress.Xpf.Grid.TreeListControl TreeListControl
        {
          
            get
            {

                return projectOperation.ProjectTree.TreeList;
            }
            set
            {
                projectOperation.ProjectTree.TreeList = value;
            }
        }

        /// <summary>
        /// Template operation shared by the audit-cell and summary paths; SetTemplateOperation
        /// opens the project's mapped template packs into it so that lookups of template nodes by
        /// id can succeed.
        /// </summary>
        private TemplateOperation _templateOperation;

        private NodeAttributeModel _nodeAttribute;
        /// <summary>
        /// Node details shown by NodeAttributeView; NodeProperty fills it, and the setter raises
        /// change notification so the bound window shows the new values.
        /// </summary>
        public NodeAttributeModel NodeAttribute
        {
            get
            {
                return _nodeAttribute;
            }
            set
            {
                _nodeAttribute = value;
                RaisePropertyChanged("NodeAttribute");
            }
        }

        /// <summary>
        /// 当前单元格操作对象
        /// </summary>
        private ICellOper _currentCellOper;

        #region 命令

        private ICommand updateProjectCommand;
        private ICommand expandNodeCommand;
        private ICommand flodNodeCommand;
        private ICommand searchCommand;
        private ICommand deleteCommand;
        private ICommand renameCommand;
        private ICommand exportAsExcelCommand;
        private ICommand exportAsPdfCommand;
        private ICommand exportChildPdfCommand;
        private ICommand newCellCommand;
        private ICommand nodePropertyCommand;
        private ICommand importAssameNodeCommand;
        private ICommand importAsChildNodeCommand;
        private ICommand saveAsExampleCommand;
        private ICommand summaryStaticCommand;
        private ICommand quickAddCellCommand;
        private ICommand subentryQuickAddCellCommand;
        private ICommand uploadProjectCommand;
        private ICommand numRefreshCommand;
        private ICommand safeScoreSummary;

        public ICommand UpdateProjectCommand
        {
            get { return updateProjectCommand; }
        }

        public ICommand ExpandNodeCommand
        {
            get { return expandNodeCommand; }
        }

        public ICommand FlodNodeCommand
        {
            get { return flodNodeCommand; }
        }

        public ICommand SearchCommand
        {
            get { return searchCommand; }
        }

        public ICommand DeleteCommand
        {
            get { return deleteCommand; }
        }

        public ICommand RenameCommand
        {
            get { return renameCommand; }
        }

        public ICommand NodePropertyCommand
        {
            get { return nodePropertyCommand; }
        }

        public ICommand ImportAssameNodeCommand
        {
            get { return importAssameNodeCommand; }
        }

        public ICommand ImportAsChildNodeCommand
        {
            get { return importAsChildNodeCommand; }
        }

        public ICommand ExportAsExcelCommand
        {
            get { return exportAsExcelCommand; }
        }

        public ICommand ExportAsPdfCommand
        {
            get { return exportAsPdfCommand; }
        }

        public ICommand NewCellCommand
        {
            get { return newCellCommand; }
        }
        public ICommand ExportChildPdfCommand
        {
            get { return exportChildPdfCommand; }
        }
        public ICommand SaveAsExampleCommand
        {
            get { return saveAsExampleCommand; }
        }
        public ICommand SummaryStaticCommand
        {
            get { return summaryStaticCommand; }
        }
        public ICommand QuickAddCellCommand
        {
            get { return quickAddCellCommand; }
        }
        public ICommand SubentryQuickAddCellCommand
        {
            get { return subentryQuickAddCellCommand; }
        }
        public ICommand UploadProjectCommand
        {
            get { return uploadProjectCommand; }
        }
        public ICommand NumRefreshCommand
        {
            get { return numRefreshCommand; }
        }
        /// <summary>
        /// 通过依规
        /// </summary>
        public ICommand CreatedAuditCellCommand
        {
            get;
            set;
        }
        /// <summary>
        /// 单元同步
        /// </summary>
        public ICommand SynchronismCellCommand { get; set; }
        /// <summary>
        /// 安全评分汇总
        /// </summary>
        public ICommand SafeScoreSummary
        {
            get { return safeScoreSummary; }
        }
        #endregion

        /// <summary>
        /// 多选删除
        /// </summary>
        public ICommand DeleteMultiSelectCommand { get; set; }

        /// <summary>
        /// 上移
        /// </summary>
        public ICommand MoveUpCommand { get; set; }

        /// <summary>
        /// 下移
        /// </summary>
        public ICommand MoveDownCommand { get; set; }

        /// <summary>
        /// 初始化
        /// </summary>
        public ProjectRightKeyViewModel()
            : base()
        {
            // Each RelayCommand wraps a parameterless call, so the bound views pass no command
            // parameter and every handler works from currentNode, the tree selection or the shared
            // cell operator instead.
            updateProjectCommand = new RelayCommand(() => UpdateProject());
            expandNodeCommand = new RelayCommand(() => ExpandNode());
            flodNodeCommand = new RelayCommand(() => FlodNode());
            renameCommand = new RelayCommand(() => Rename());
            deleteCommand = new RelayCommand(() => OnDelete());
            importAssameNodeCommand = new RelayCommand(() => ImportAssameNode());
            importAsChildNodeCommand = new RelayCommand(() => ImportAsChildNode());
            exportAsExcelCommand = new RelayCommand(() => ExportAsExcel());
            exportAsPdfCommand = new RelayCommand(() => ExportAsPdf());
            exportChildPdfCommand = new RelayCommand(() => ExportChildAsPdf());
            saveAsExampleCommand = new RelayCommand(() => SaveAsExample());
            summaryStaticCommand = new RelayCommand(() => SummaryStatic());
            newCellCommand = new RelayCommand(() => NewCell());
            nodePropertyCommand = new RelayCommand(() => NodeProperty());
            quickAddCellCommand = new RelayCommand(() => QuickAddCell());
            subentryQuickAddCellCommand = new RelayCommand(() => SubentryQuickAddCell());
            numRefreshCommand = new RelayCommand(() => NumRefresh());
            uploadProjectCommand = new RelayCommand(() => UploadProject());
            CreatedAuditCellCommand = new RelayCommand(() => DoCreatedAuditCellCommand());
            SynchronismCellCommand = new RelayCommand(() => DoSynchronismCellCommand());
            safeScoreSummary = new RelayCommand(() => SummarySafeScore());

            DeleteMultiSelectCommand = new RelayCommand(() => OnDeleteMultiSelectCommand());

            // Created once here and reused for the life of the view model; SetTemplateOperation
            // opens packs into this instance rather than replacing it.
            _templateOperation = new TemplateOperation();
            MoveUpCommand = new RelayCommand(() => OnMoveUpCommand());
            MoveDownCommand = new RelayCommand(() => OnMoveDownCommand());
        }

        /// <summary>
        /// 下移
        /// </summary>
        private void OnMoveDownCommand()
        {
            // Both move commands pass straight to static methods on ProjectPackViewModel and use
            // neither currentNode nor the selection here.
            ProjectPackViewModel.DoMoveDown();
        }
        /// <summary>
        /// 上移
        /// </summary>
        private void OnMoveUpCommand()
        {
            ProjectPackViewModel.DoMoveUp();
        }

        /// <summary>
        /// 新建单元
        /// </summary>
        public void NewCell()
        {
            //保存当前节点路径
            ProjectPackViewModel.SetSaveTreeNodePathFlag(true);

            // Chooses which new-cell window to show. A node with no template id gets the window
            // listing all mapped templates. Otherwise the node's mapped pack is opened and the
            // template node with the same TemplateId decides: an inspection-lot template goes to
            // DisplayCurCell under a module and to DisplayNewCell elsewhere, a template carrying a
            // DataId goes to DisplayCommNewCell, and any other to DisplayCurNewCell. The save-path
            // flag is raised before this choice and lowered at the end.
            if (currentNode.TemplateId != string.Empty)
            {
                PackFileModel mappeTemplate = projectOperation.GetMappeTemplate(currentNode.NodeId);
                if (mappeTemplate != null)
                {
                    // The pack is opened in a new TemplateOperation local to this call, not in the
                    // shared _templateOperation.
                    TemplateOperation templateOperation = new TemplateOperation();
                    string templatePackGUID = templateOperation.OpenTemplate(mappeTemplate.File);
                    // An empty pack GUID means the pack did not open; then no window is shown and
                    // the method goes on to lower the flag.
                    if (templatePackGUID != string.Empty)
                    {
                        VeldeVo.ZL.Service.TreeListOper.TemplateTreeNode selectedNode = templateOperation.GetTemplateTreeNodeById(currentNode.TemplateId, templatePackGUID);

                        if (selectedNode == null)
                        {
                            PmShowBox.ShowConfirmBox(MessageBoxType.Information, "模板未加载.");
                            return;
                        }
                        else if (selectedNode.TypeId == (int)FixedNodeTypes.InspectionLot)
                        {
                            if (currentNode.TypeId == (int)FixedNodeTypes.Modules)
                            {
                                DisplayCurCell();
                            }
                            else
                            {
                                DisplayNewCell();
                            }
                        }
                        else if (selectedNode != null && selectedNode.DataId != System.Guid.Empty)
                        {
                            DisplayCommNewCell();
                        }
                        else
                        {
                            DisplayCurNewCell();
                        }
                    }

                }
                else
                {
                    PmShowBox.ShowConfirmBox(MessageBoxType.Information, "模板未加载.");
                    return;
                }
            }
            else
            {
                DisplayAllNewCell();
            }

            ProjectPackViewModel.SetSaveTreeNodePathFlag(false);
        }

        /// <summary>
        ///  通过依规
        /// </summary>
        private void DoCreatedAuditCellCommand()
        {
            // Creates the 通过依规 cells configured for the current node, or focuses one that already
            // exists. Templates are opened first so that the ids listed in the node's BindingNode
            // can be resolved against the opened packs.
            SetTemplateOperation();
            if (currentNode != null)
            {
                // pId starts as the current node's Id and is overwritten by each CreateAuditCell
                // call, so after the loop it holds the id from the last call; with no call made,
                // the current node itself is looked up and focused.
                var pId = currentNode.Id.ToString();
                var node = TreeListControl?.View?.GetNodeByCellValue("Id", currentNode.Id);
                if (node != null)
                {
                    List<ProjectTreeNode> pNodes = new List<ProjectTreeNode>();
                    // A module searches its own children for an existing audit cell; any other
                    // node searches its siblings, that is, the children of its parent.
                    if (currentNode.TypeId == (short)FixedNodeTypes.Modules)
                    {
                        var nodeinfor = projectOperation.ProjectMge.GetCldTreeNodes(currentNode.NodeId);
                        pNodes = Mapper.Map<DbProjectTreeNode[], List<ProjectTreeNode>>(nodeinfor);
                    }
                    else
                    {
                        var nodeinfor = projectOperation.ProjectMge.GetCldTreeNodes(currentNode.ParentId);
                        pNodes = Mapper.Map<DbProjectTreeNode[], List<ProjectTreeNode>>(nodeinfor);
                    }
                    if (pNodes != null)
                    {
                        // The audit cell's node type is derived from the AuditTemplate type
                        // through GetCldNodeType, so the existence check and the creation below
                        // use the same type id.
                        var auditCellTypeId = Functions.GetCldNodeType((short)FixedNodeTypes.AuditTemplate);
                        var existNode = pNodes.FirstOrDefault(m => m.TypeId == auditCellTypeId);
                        TreeListNode focusNode;
                        // An existing audit cell wins: the subtree is expanded, the existing cell
                        // is focused, and nothing new is created.
                        if (existNode != null && TreeListControl != null)
                        {
                            node.ExpandAll();
                            focusNode = TreeListControl?.View?.GetNodeByCellValue("Id", existNode.Id);
                            projectOperation.ProjectTree.FocusNode(focusNode, true);
                            return;
                        }
                        FileCopier fileCopier = new FileCopier();

                        // The database transaction and the file copier start together; both commit
                        // on success or both roll back in the catch, so stored rows and copied
                        // files stay in step.
                        try
                        {
                            projectOperation.ProjectMge.BeginTransation();
                            fileCopier.BeginTask();
                            var parentNode = node;
                            var projectNode = projectOperation.ProjectMge.NodesMge.Get(m => m.NodeId == currentNode.NodeId).FirstOrDefault();
                            var targetNode = projectNode;
                            string name = "通过依规";
                            // Under a module the cell is created beneath the module and named
                            // after it plus the suffix, for example a module called A gives A通过依规.
                            // For a section, subsection or subentry the cell is created beneath
                            // the parent node and prefixed with the matching building-structure
                            // name from GetBuildingStructName.
                            if (currentNode.TypeId == (short)FixedNodeTypes.Modules)
                            {
                                name = currentNode.NodeName + name;
                            }
                            else
                            {
                                parentNode = node.ParentNode;
                                targetNode = projectOperation.ProjectMge.NodesMge.Get(m => m.NodeId == currentNode.ParentId).FirstOrDefault();
                                if (targetNode != null)
                                {
                                    var entity = DelayedLoad.GetBuildingStructName(targetNode);
                                    if (currentNode.TypeId == (short)FixedNodeTypes.Section)
                                    {
                                        name = entity.Section + name;
                                    }
                                    else if (currentNode.TypeId == (short)FixedNodeTypes.SubSection)
                                    {
                                        name = entity.SubSection + name;
                                    }
                                    else if (currentNode.TypeId == (short)FixedNodeTypes.Subentry)
                                    {
                                        name = entity.Subentry + name;
                                    }
                                }
                            }

                            if (projectNode != null)
                            {
                                var creatAuditList = projectNode.BindingNode;
                                if (!string.IsNullOrEmpty(creatAuditList))
                                {
                                    // BindingNode holds template node ids separated by ';'. Each
                                    // id that resolves in the project's pack to an AuditTemplate
                                    // node yields one new cell; ids that do not resolve, or
                                    // resolve to another type, are skipped.
                                    var auditCellIds = Functions.SplitString(creatAuditList, ";");
                                    for (int i = 0; i < auditCellIds.Count; i++)
                                    {
                                        var model = _templateOperation?.GetTemplateTreeNodeById(auditCellIds[i], projectNode.PackId);
                                        if (model != null && model.TypeId == (short)FixedNodeTypes.AuditTemplate)
                                        {
                                            var templateNode = model.TemplateMge.NodeMge.Get(model.Id.ToString());
                                            var result = CreateAuditCell(fileCopier, targetNode, name, auditCellTypeId, templateNode, model.TemplateMge, false, false, 0, out pId);
                                            // CreateAuditCell returns false only when no project
                                            // database is loaded; the message is then shown once
                                            // per id and the loop continues.
                                            if (!result)
                                            {
                                                PmShowBox.ShowConfirmBox(MessageBoxType.Information, "配置通过依规单元不存在或者已经删除");
                                            }
                                        }
                                    }
                                }
                            }
                            

                            // The parent's child rows are reloaded before the new node is looked
                            // up in the view, so its row is present for the lookup and the focus
                            // below.
                            projectOperation.ReflashChildNodes(parentNode);
                            //找到新建的节点
                            var pn = Mapper.Map<DbProjectTreeNode, ProjectTreeNode>(projectOperation.ProjectMge.GetTreeNode(pId));
                            var pNode = TreeListControl?.View?.GetNodeByCellValue("Id", pn.Id);
                            var curProjectNode = projectOperation.ProjectMge.NodesMge.GetProjectNodeById(pn.Id.ToString());
                            List<DbProjectNodes> strList = new List<DbProjectNodes>();
                            strList.Add(curProjectNode);
                            //返回延迟节点
                            var dNodes = StaticCommon.GetDelayedNodeList(projectOperation.ProjectMge, strList, false);
                            //更新状态
                            if (dNodes.Length > 0)
                            {
                                // Delayed nodes tied to the new cell are flagged with the 报送表状态改变
                                // update type inside the same transaction.
                                List<DataUpdateType> list = new List<DataUpdateType>();
                                list.Add(DataUpdateType.报送表状态改变);
                                projectOperation.ProjectMge.UpdateDataUpdateType(dNodes, list);
                            }
                            // The database commits before the files, and the new node is focused
                            // only after both commits.
                            projectOperation.ProjectMge.Commit();
                            fileCopier.Commit();
                            projectOperation.ProjectTree.FocusNode(pNode, true);
                        }
                        catch (Exception e)
                        {
                            // Both sides roll back and the exception is not rethrown, so the
                            // command ends without a message.
                            projectOperation.ProjectMge.RollBack();
                            fileCopier.RollBack();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 单元同步
        /// </summary>
        private void DoSynchronismCellCommand()
        {
            // Copies the current cell's file over other cells built from the same template.
            // Candidates are all nodes under the root returned by StaticCommon.GetNode that share
            // the current node's TypeId and TemplateId, excluding the node itself; an empty set
            // ends with a tip and no dialog.
            if (currentNode != null)
            {
                var node = projectOperation.ProjectMge.NodesMge.GetProjectNodeById(currentNode.Id.ToString());
                var rNode = StaticCommon.GetNode(projectOperation.ProjectMge, node);
                var allNodes = projectOperation.ProjectMge.NodesMge.GetAllCldNodesByNodeIdDbHelper(rNode.NodeId);
                var nodes = allNodes?.Where(m => m.TypeId == node.TypeId && m.TemplateId == node.TemplateId && m.Id != node.Id)?.ToArray();
                if (nodes == null || nodes.Length == 0)
                {
                    PmShowBox.ShowConfirmBox(MessageBoxType.Tip, "没有格式相同的单元可以复制");
                }
                else
                {
                    // The dialog lists the candidates with a Selected flag; only rows the user
                    // ticked are copied, and only when the dialog returns true.
                    var view = Core.WindowsLoadManager.CreateWindow<SynchronismCellView>();
                    view.ViewModel.LoadData(node, nodes);
                    var ret = view.ShowDialog();
                    if (ret == true)
                    {
                        var oldProjectData = projectOperation.ProjectMge.DatasMge.Get(m => m.NodeId == node.Id).FirstOrDefault();
                        var result = view.ViewModel.SynchronismCellNodes?.Where(m => m.Selected)?.ToList();
                        if (result?.Count > 0)
                        {
                            DXSplashScreen.WaitingView.Show("同步中..");
                            FileCopier fileCopier = new FileCopier();

                            // The current cell is saved first through the shared cell operator:
                            // the cell config is opened, GetNewCellData merges the operator's
                            // values into the stored CellData, and the record is updated, so the
                            // file copied below carries the latest edits. This save happens before
                            // BeginTransation, so a later rollback does not undo it.
                            try
                            {
                                //保存数据库
                                _currentCellOper.PmPack.OpenCellConfig();
                                oldProjectData.CellData = DocumentViewModel.GetNewCellData(_currentCellOper, _currentCellOper.PmPack.CellConfig, oldProjectData?.CellData);
                                _currentCellOper.PmPack.DelayedSave();
                                projectOperation.ProjectMge.DatasMge.Update(oldProjectData);
                                projectOperation.ProjectMge.BeginTransation();
                                fileCopier.BeginTask();
                                var pNodes = new List<DbProjectNodes>();
                                foreach (var item in result)
                                {
                                    var curNode = item.Node;
                                    if (curNode != null)
                                    {
                                        var cNode = projectOperation.GetProjectNode(curNode.Id);
                                        var copyTo = cNode.CellPath;
                                        // Any folder data\CellconfigOld\<target cell file name>
                                        // beside the database is removed before the copy for that
                                        // target is queued.
                                        var deleteDir = Path.Combine(Path.GetDirectoryName(projectOperation.ProjectMge.DbFile), "data", "CellconfigOld", Path.GetFileNameWithoutExtension(copyTo));
                                        if (Directory.Exists(deleteDir))
                                        {
                                            Directory.Delete(deleteDir, true);
                                        }
                                        // Queues a copy from the current cell's data file to the
                                        // target's data file, both resolved against the database
                                        // path, on the copier that is committed or rolled back
                                        // together with the transaction.
                                        fileCopier.PostOne(ProjectOper.GetDataPath(projectOperation.ProjectMge.DbFile, currentNode.CellPath), ProjectOper.GetDataPath(projectOperation.ProjectMge.DbFile, cNode.CellPath), FileCopyOperation.Delete);
                                        pNodes.Add(curNode);
                                    }
                                }
                                // Targets are flagged for Excel, 报送表状态改变, 验收 and 单位工程数据 updates;
                                // PPT is added only when the source node is a PPT node.
                                var updateTypes = new List<DataUpdateType>();
                                updateTypes.Add(DataUpdateType.Excel);
                                updateTypes.Add(DataUpdateType.报送表状态改变);
                                updateTypes.Add(DataUpdateType.验收);
                                updateTypes.Add(DataUpdateType.单位工程数据);
                                if (node.TypeId == (int)FixedNodeTypes.PPT)
                                {
                                    updateTypes.Add(DataUpdateType.PPT);
                                }
                                // Here the files commit before the database, the reverse of the
                                // order in the audit-cell path.
                                fileCopier.Commit();
                                projectOperation.ProjectMge.UpdateDataUpdateType(pNodes.ToArray(), updateTypes);
                                projectOperation.ProjectMge.Commit();
                            }
                            catch (Exception exp)
                            {
                                fileCopier.RollBack();
                                projectOperation.ProjectMge.RollBack();
                            }
                            finally
                            {
                                // The waiting splash closes in finally whether the copy succeeded
                                // or rolled back.
                                DXSplashScreen.WaitingView.Close();
                            }
                        }
                    }
                }

            }


        }




        /// <summary>
        /// 创建通过依规单元
        /// </summary>
        /// <param name="_copier"></param>
        /// <param name="parentNode"></param>
        /// <param name="nodeName"></param>
        /// <param name="typeId"></param>
        /// <param name="templateNode"></param>
        /// <param name="templateMge"></param>
        /// <param name="onlyAddNode"></param>
        /// <param name="onlyNewNode"></param>
        /// <param name="orderId"></param>
        /// <param name="id"></param>
        private bool CreateAuditCell(FileCopier _copier, DbProjectNodes parentNode, string nodeName, int typeId, DbTemplateNodes templateNode, VeldeVo.ZL.DBSqlite.DbContexts.Template.ITemplateMge templateMge, bool onlyAddNode, bool onlyNewNode, int orderId, out string id)
        {
            // Builds one audit cell under parentNode with SummaryNodeBuilder, rooted at the
            // project root of parentNode's project, and passes the new node id out. It reports
            // true whenever a project database is loaded, whatever SummaryBuild produced; false
            // leaves id empty.
            id = string.Empty;
            if (projectOperation.ProjectMge != null)
            {
                var prentRootNode = projectOperation.ProjectMge.NodesMge.GetProjectRootById(parentNode.ProjectId);
                var summaryNode = new SummaryNodeBuilder(projectOperation.ProjectMge, _copier, prentRootNode);
                summaryNode?.SummaryBuild(parentNode, nodeName, typeId, templateNode, templateMge, onlyAddNode, onlyNewNode, orderId, out id);
                return true;
            }
            else
            {
                return false;
            }
        }

        public void DisplayCommNewCell()
        {
            // Opens NewCommCellView in CreateCommNewCell mode; the view model receives the
            // operation and current node through SetCondition and a reference to its own window
            // before the modal dialog opens.
            var currentInputView = Core.WindowsLoadManager.CreateWindow<NewCommCellView>();
            var dc = currentInputView.DataContext as NewCommCellViewModel;
            dc.NewCellType = NewCellType.CreateCommNewCell;
            dc.NewCellTitle = "新建定制独立单元格";
            currentInputView.ViewModel.SetCondition(projectOperation, currentNode);
            currentInputView.ViewModel.View = currentInputView;
            currentInputView.ShowDialog();
        }

        /// <summary>
        ///  快速新建单元
        /// </summary>
        public void QuickAddCell()
        {
            // When the current node has data and a cell operator is shared, the open cell's edits
            // are written back to its data record first, with the same open, merge, save and
            // update sequence used by synchronisation.
            if (currentNode?.DataId != Guid.Empty && _currentCellOper != null)
            {
                var oldProjectData = projectOperation.ProjectMge.DatasMge.Get(m => m.NodeId == currentNode.NodeId).FirstOrDefault();
                _currentCellOper.PmPack.OpenCellConfig();
                oldProjectData.CellData = DocumentViewModel.GetNewCellData(_currentCellOper, _currentCellOper.PmPack.CellConfig, oldProjectData?.CellData);
                _currentCellOper.PmPack.DelayedSave();
                projectOperation.ProjectMge.DatasMge.Update(oldProjectData);
            }

            // Same window as DisplayCommNewCell, only in QuickAddCell mode and with its own title.
            var currentInputView = Core.WindowsLoadManager.CreateWindow<NewCommCellView>();
            var dc = currentInputView.DataContext as NewCommCellViewModel;
            dc.NewCellType = NewCellType.QuickAddCell;
            dc.NewCellTitle = "快速新建独立单元格";
            currentInputView.ViewModel.SetCondition(projectOperation, currentNode);
            currentInputView.ViewModel.View = currentInputView;
            currentInputView.ShowDialog();
        }

        /// <summary>
        ///  Word列表信息单项快速新建
        /// </summary>
        public void SubentryQuickAddCell()
        {
            // The view model is loaded with the operation and current node and linked to its
            // window, and InitEvent runs after that and before ShowDialog.
            var win = Core.WindowsLoadManager.CreateWindow<SubentryQuickAddView>();
            win.ViewModel.LoadData(projectOperation, currentNode);
            win.ViewModel.View = win;
            win.InitEvent();
            win.ShowDialog();
        }



        public void DisplayAllNewCell()
        {
            // Offers every template file mapped to the project, not only the current node's, and
            // targets the new cell at the current node's project.
            var list = projectOperation.GetMappeTemplates().Select(x => x.File).ToList();
            var view = Core.WindowsLoadManager.CreateWindow<NewCellView>();
            view.ViewModel.ProjectOperation = projectOperation;
            view.ViewModel.TargetProjectId = currentNode.ProjectId;
            view.LoadTemplates(list);
            view.ViewModel.View = view;
            view.ShowDialog();
        }

        public void DisplayCurCell()
        {
            // The three template-tree variants share this shape and differ in what the window
            // shows: this one sets NewPartCell and CurProjectNode, hides the template tree and the
            // part area with a zero GridLength and collapses the input container; DisplayNewCell
            // hides only the template tree; DisplayCurNewCell hides nothing. Each shows the
            // template-lost message when the node has no mapped template.
            PackFileModel mappeTemplate = projectOperation.GetMappeTemplate(currentNode.NodeId);
            if (mappeTemplate != null)
            {
                var view = Core.WindowsLoadManager.CreateWindow<NewCellView>();
                view.ViewModel.ProjectOperation = projectOperation;
                view.ViewModel.TargetProjectId = currentNode.ProjectId;
                view.ViewModel.View = view;
                view.ViewModel.NewPartCell = true;
                view.ViewModel.CurProjectNode = currentNode;
                view.LoadTemplateTree(mappeTemplate.File, mappeTemplate.TemplateId);
                view.SetTemplateTreeVisible(new GridLength(0));
                view.SetPartVisible(new GridLength(0));
                view.SetInputContainerEnable(System.Windows.Visibility.Collapsed);
                view.ShowDialog();
            }
            else
            {
                PmShowBox.ShowConfirmBox(MessageBoxType.Information, "模板已丢失，重新加载模板或重新拉取工程.");
            }
        }

        /// <summary>
        /// 显示新建单元模式窗口
        /// </summary>
        public void DisplayNewCell()
        {
            PackFileModel mappeTemplate = projectOperation.GetMappeTemplate(currentNode.NodeId);
            if (mappeTemplate != null)
            {
                var view = Core.WindowsLoadManager.CreateWindow<NewCellView>();
                view.ViewModel.ProjectOperation = projectOperation;
                view.ViewModel.TargetProjectId = currentNode.ProjectId;
                view.ViewModel.View = view;
                view.LoadTemplateTree(mappeTemplate.File, mappeTemplate.TemplateId);
                view.SetTemplateTreeVisible(new GridLength(0));
                view.ShowDialog();
            }
            else
            {
                PmShowBox.ShowConfirmBox(MessageBoxType.Information, "模板已丢失，重新加载模板或重新拉取工程.");
            }
        }

        public void DisplayCurNewCell()
        {
            PackFileModel mappeTemplate = projectOperation.GetMappeTemplate(currentNode.NodeId);
            if (mappeTemplate != null)
            {
                var view = Core.WindowsLoadManager.CreateWindow<NewCellView>();
                view.ViewModel.ProjectOperation = projectOperation;
                view.ViewModel.TargetProjectId = currentNode.ProjectId;
                view.ViewModel.View = view;
                view.LoadTemplateTree(mappeTemplate.File, mappeTemplate.TemplateId);
                view.ShowDialog();
            }
            else
            {
                PmShowBox.ShowConfirmBox(MessageBoxType.Information, "模板已丢失，重新加载模板或重新拉取工程.");
            }
        }

        /// <summary>
        /// 编辑工程
        /// </summary>
        public void UpdateProject()
        {
            // Only sends EditProjectGeneralMessage on its token; the listener for that token does
            // the editing.
            Messenger.Default.Send(new EditProjectGeneralMessage(), Constant.MessageTokens.EditProjectGeneralMessageToken);
        }

        /// <summary>
        /// 上传工程(响应工程属性变更的消息)
        /// </summary>
        /// <param name="projectMessage"></param>
        public void UploadProject(UploadCloudProjectMessage projectMessage)
        {
            // Handler for UploadCloudProjectMessage; the message content is ignored and the normal
            // upload runs.
            UploadProject();
        }

        /// <summary>
        /// 上传工程
        /// </summary>
        public void UploadProject()
        {
            // Guards run in order: network check, cloud login where a login dialog is offered and
            // anything but a confirmed login stops here, then the check for another logged-in
            // user.
            if (!CheckNetWork())
            {
                return;
            }

            if (!ModuleService.Current.CloudService.IsLogined)
            {
                if (Core.WindowsLoadManager.CreateWindow<LoginView>(Application.Current.MainWindow).ShowDialog() != true)
                {
                    return;
                }
            }

            if (IsOtherUserLogined())
            {
                return;
            }

            // Open cells are asked to save through SaveCellMessage before anything is read for the
            // sync.
            Messenger.Default.Send(new SaveCellMessage(), Constant.MessageTokens.SaveDataMessageToken);

            ProgressView.ShowTitle("更新延迟加载数据.");

            //处理所有数据
            if (FunctionLimitConfigService.Current.Config.OpenCellDelayedLoadByUploadCloud)
            {
                // With delayed loading on upload enabled, all delayed cells are processed first.
                // Error closes the progress view and explains how to switch the feature back on;
                // any result other than Success also stops the upload.
                var ret = CellDelayedLoadService.ProcessAll(projectOperation.ProjectMge);
                if (ret == TaskExecuteResult.Error)
                {
                    ProgressView.Close();
                    PmShowBox.ShowConfirmBox(MessageBoxType.Information, "初始化延迟节点错误，已经关闭延迟加载功能。可以在配置 -> 功能限制(功能限制暂时改为开放模块分析器中)里面在次打开。");
                    return;
                }
                else if (ret != TaskExecuteResult.Success)
                {
                    return;
                }
            }

            ProgressView.Show("工程云同步中......");

            var msg = string.Empty;
            // Each sync gets its own folder Temp\<new GUID> under the application path; it is
            // passed on in ReloadProjectMessage after a successful sync.
            var tempPath = Path.Combine(FileHelper.GetAppPath(), "Temp", Guid.NewGuid().ToString());
            if (ModuleService.Current.CloudService != null)
            {
                // The progress handler is attached before the sync starts and detached in the
                // continuation, on the UI thread, once the sync task has finished.
                ModuleService.Current.CloudService.SyncEvent += CloudService_SyncEvent;
                // StartSync runs on a pool thread and fills msg, a captured local, through its out
                // argument; the continuation reads msg only after the task has completed. The
                // continuation marshals to the UI dispatcher because it closes the progress view
                // and shows message boxes.
                Task.Factory.StartNew<CloudUpdateStatus>(() => { return ModuleService.Current.CloudService.StartSync(projectOperation.ProjectMge, tempPath, out msg); }).ContinueWith(task =>
                {
                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        
                        ModuleService.Current.CloudService.SyncEvent -= CloudService_SyncEvent;
                        ProgressView.Close();
                        var ret = task.Result;
                        // NewVersion, SyncException and NoLogin each show a message; every other
                        // status counts as success, sends ReloadProjectMessage with the database
                        // path and the temp folder, and confirms.
                        if (ret == CloudUpdateStatus.NewVersion)
                        {
                            PmShowBox.ShowConfirmBox(MessageBoxType.Tip, "您已经是最新版本，如果有新文件可以使用同步中心上传，");
                        }
                        else if (ret == CloudUpdateStatus.SyncException)
                        {
                            PmShowBox.ShowConfirmBox(MessageBoxType.Information, !string.IsNullOrEmpty(msg) ? msg : "同下载工程出错");
                        }
                        else if (ret == CloudUpdateStatus.NoLogin)
                        {
                            PmShowBox.ShowConfirmBox(MessageBoxType.Information, !string.IsNullOrEmpty(msg) ? msg : "没有登陆无法同无法同步工程，请先点击工具条中的登录.");

                        }
                        else
                        {

                            Messenger.Default.Send(new ReloadProjectMessage()
                            {
                                PackFile = projectOperation.ProjectMge.DbFile,
                                TempPath = tempPath,
                                IsCloudSyncSuccess = true
                            });

                            PmShowBox.ShowConfirmBox(MessageBoxType.Success, "工程同步成功.");
                        }

                        

                    });

                });
            }
        }


        /// <summary>
        /// 云服务同步事件响应（用于显示同步进度状态）
        /// </summary>
        /// <param name="stage"></param>
        /// <param name="totalProgress"></param>
        /// <param name="currProgress"></param>
        private void CloudService_SyncEvent(string stage, double totalProgress, double currProgress)
        {
            // Raised by the cloud service while StartSync runs on the pool thread, so progress
            // values and stage text are pushed to ProgressView through the dispatcher.
            Application.Current.Dispatcher.Invoke(() =>
            {
                ProgressView.SetProgress(currProgress, totalProgress);
                ProgressView.SetCaption(stage);
            });
        }

        public void ExpandNode()
        {
            // The task posts straight back to the UI dispatcher, so the expansion itself runs on
            // the UI thread after the command handler has returned, with the waiting splash
            // showing the node name.
            if (currentNode != null)
            {
                // 改用异步执行，以便终止长任务显示
                Task.Factory.StartNew(() =>
                {
                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        DXSplashScreen.WaitingView.Show(string.Format("{0}..", currentNode.NodeName));
                        try
                        {
                            var node = TreeListControl.View.GetNodeByContent(currentNode);
                            // SetAllExpandEvent brackets ExpandAll and is switched off again
                            // before the columns are fitted and the row is scrolled into view.
                            ProjectPackViewModel.SetAllExpandEvent(true);
                            node?.ExpandAll();
                            ProjectPackViewModel.SetAllExpandEvent(false);
                            BestFitColumns();
                            TreeListControl.View.ScrollIntoView(node.RowHandle);
                        }
                        finally
                        {
                            DXSplashScreen.WaitingView.Close();
                        }
                       
                    });
                });
            }
        }

        /// <summary>
        /// 折叠节点
        /// </summary>
        public void FlodNode()
        {
            if (currentNode != null)
            {
                // Collapses the current node's whole subtree; a node with no row in the view is
                // ignored.
                TreeListNode treeListNode = TreeListControl.View.GetNodeByContent(currentNode);
                treeListNode?.CollapseAll();
            }
        }

        /// <summary>
        /// 查找节点
        /// </summary>
        public void Search() 
        {

        }

        /// <summary>
        /// 显示节点属性
        /// </summary>
        public void NodeProperty()
        {
            if (currentNode != null)
            {
                // Templates are opened first, then the stored node is mapped into NodeAttribute.
                // Building-structure names from GetBuildingStructName replace only the levels the
                // node already has a value for, and the inspection-lot level takes SubentryPart.
                SetTemplateOperation();
                DbProjectNodes node = projectOperation.ProjectMge.NodesMge.Get(currentNode.Id.ToString());
                NodeAttribute = Mapper.Map<DbProjectNodes, NodeAttributeModel>(node);

                BuildingStructNodeNameModel _pname = DelayedLoad.GetBuildingStructName(NodeAttribute);

                if (!string.IsNullOrEmpty(NodeAttribute.Section))
                {
                    NodeAttribute.Section = _pname.Section;
                }
                if (!string.IsNullOrEmpty(NodeAttribute.SubSection))
                {
                    NodeAttribute.SubSection = _pname.SubSection;
                }
                if (!string.IsNullOrEmpty(NodeAttribute.Subentry))
                {
                    NodeAttribute.Subentry = _pname.Subentry;
                }
                if (!string.IsNullOrEmpty(NodeAttribute.InspectionLot))
                {
                    NodeAttribute.InspectionLot = _pname.SubentryPart;
                }
                var nodeType = Functions.GetNodeTypeModel((short)NodeAttribute.TypeId);

                if (nodeType != null)
                {
                    // Example: TypeId 5 with type name X gives 序号：5 节点类型：X; an unknown type leaves
                    // NodeTypeContent as mapped.
                    NodeAttribute.NodeTypeContent = "序号：" + nodeType.TypeId + " 节点类型：" + nodeType.NodeName;
                }

                NodeAttribute.IsPrintContent = NodeAttribute.Print ? "打印" : "不打印";

                var nodeAttr = Core.WindowsLoadManager.CreateWindow<NodeAttributeView>();

                // The window binds to this view model, so it reads NodeAttribute through the
                // property filled above.
                nodeAttr.DataContext = this;
                nodeAttr.ShowDialog();
            }
        }

        /// <summary>
        /// 删除节点
        /// </summary>
        private void OnDelete()
        {
            // Acts only when exactly one row is selected and that row is the very object held in
            // currentNode; with no selection, several rows or a different row nothing happens.
            var count = TreeListControl?.SelectedItems?.Count;
            if (count == 1)
            {
                var selectedItem = TreeListControl.SelectedItems[0] as TreeNode;
                if (selectedItem is ProjectTreeNode && selectedItem == currentNode)
                {
                    Delete(currentNode);
                }
            }
        }

        /// <summary>
        /// 删除节点
        /// </summary>
        private void Delete(ProjectTreeNode curFoucsedNode)
        {

            if (curFoucsedNode != null)
            {
                var alertMsg = string.Empty;

                // Node type only changes the confirmation text here; unit and sub-unit projects
                // share the generic node message.
                if (curFoucsedNode.TypeId == (short)FixedNodeTypes.Project)
                {

                    alertMsg = "工程删除:将删除该工程及该工程下的所有数据.\r\n\r\n删除后不能恢复，是否继续?";

                }
                else if (curFoucsedNode.TypeId == (short)FixedNodeTypes.UnitProject || curFoucsedNode.TypeId == (short)FixedNodeTypes.SubUnitProject)
                {
                    alertMsg = "节点删除:将删除该节点及该节点下的所有数据.\r\n\r\n删除后不能恢复，是否继续?";


                }
                else
                {
                    alertMsg = "节点删除:将删除该节点及该节点下的所有数据.\r\n\r\n删除后不能恢复，是否继续?";
                }

                // Declining the confirmation returns before the waiting splash is shown.
                if (!PmShowBox.ShowChooseMessageBox(alertMsg))
                {
                    return;
                }

                DXSplashScreen.WaitingView.Show("正在删除..");
                try
                {

                    // Deleting the project root unloads the project, deletes its files by the
                    // database path, unloads templates, removes the history entry for that path
                    // and the logged-in user name, which is empty when not logged in, and
                    // refreshes the history bar; the return still passes through finally, closing
                    // the splash.
                    if (curFoucsedNode.TypeId == (short)FixedNodeTypes.Project)
                    {
                        var projectPath = projectOperation.ProjectMge.DbFile;
                        projectOperation.UnloadProject();
                        ProjectOper.DeleteProject(projectPath);

                        Messenger.Default.Send(new UnloadTemplateMessage(), Constant.MessageTokens.UnloadTemplateMessageToken);
                        //历史记录缓存
                        var userName = ModuleService.Current.CloudService.IsLogined ? ModuleService.Current.CloudService.GetUserInfo().UserName : string.Empty;

                        ProjectHistoryService.Current.DeleteProjectHistory(projectPath, userName);

                        Messenger.Default.Send<string>(null, Constant.MessageTokens.SetProjectHistoryBarToken);

                        return;
                    }
                    else
                    {

                        //获取要选中的节点
                        var newNode = projectOperation.GetNewFocusedNode() ?? TreeListControl.View.FocusedNode;
                        //获取当前节点
                        var deleteNode = TreeListControl.View.GetNodeByContent(curFoucsedNode);
                        
                        //通过依规节点
                        if (curFoucsedNode.TypeId == (int)FixedNodeTypes.AuditCell)
                        {
                            // For an audit cell, the inspection-lot nodes returned by
                            // GetInspectNodes are removed from store and tree first, each row
                            // found by its Id; the audit node itself is removed below with the
                            // others.
                            var lists = projectOperation.ProjectMge.GetInspectNodes(curFoucsedNode.NodeId).Where(item => item.TypeId == (short)FixedNodeTypes.InspectionLot).ToList();
                            foreach (var node in lists)
                            {
                                var tree = projectOperation.GetProjectNode(node.Id);
                                var treeNode = TreeListControl.View.GetNodeByCellValue("Id", tree.Id);
                                projectOperation.DeleteProjectNode(tree);
                                projectOperation.ProjectTree.DeleteNode(treeNode);
                            }
                        }
                        else
                        {
                            // Nodes with data, modules and menu items flag their delayed nodes
                            // with 报送表状态改变 while they still exist; nodes with data use
                            // GetDelayedNodeList, modules and menu items without data use
                            // GetDelayedNodeLists.
                            if (curFoucsedNode.DataId != System.Guid.Empty || curFoucsedNode.TypeId == (short)FixedNodeTypes.Modules || curFoucsedNode.TypeId == (short)FixedNodeTypes.MenuItem)
                            {
                                var projectNode = projectOperation.ProjectMge.NodesMge.GetProjectNodeById(curFoucsedNode.Id.ToString());
                                List<DbProjectNodes> strList = new List<DbProjectNodes>();
                                
                                strList.Add(projectNode);
                                var list = curFoucsedNode.DataId != System.Guid.Empty ? StaticCommon.GetDelayedNodeList(projectOperation.ProjectMge, strList, false) : StaticCommon.GetDelayedNodeLists(projectOperation.ProjectMge, strList);
                                if (list.Length > 0)
                                {
                                    List<DataUpdateType> updateTypes = new List<DataUpdateType>();
                                    updateTypes.Add(DataUpdateType.报送表状态改变);
                                    projectOperation.ProjectMge.UpdateDataUpdateType(list, updateTypes);
                                }
                            }
                        }

                        //删除节点             
                        projectOperation.DeleteProjectNode(curFoucsedNode);
                        // The view row was looked up before the store deletion and is removed from
                        // the tree after it.
                        projectOperation.ProjectTree.DeleteNode(deleteNode);

                        // The focus target was picked before deletion, from GetNewFocusedNode or
                        // else the focused row. After deletion the same content is looked up
                        // again, falling back to the deleted row's parent and then the view's
                        // focused row. currentNode follows it when its content is a
                        // ProjectTreeNode; with no target at all currentNode becomes null.
                        if (newNode != null)
                        {
                            newNode = TreeListControl.View.GetNodeByContent(newNode.Content) ?? deleteNode.ParentNode ?? TreeListControl.View.FocusedNode;
                            projectOperation?.ProjectTree.FocusNode(newNode, true);
                         
                            if (newNode.Content is TreeNode t && t is ProjectTreeNode p)
                            {
                                currentNode = p;
                            }

                            //如果实例示例窗口打开
                            if (EditRibbonPageViewModel.IsDisplayExampleWindow  && !SingleExampleListWin.GetInstance().IsCloseWindow)
                            {
                                // When the example list window is open, it is sent the new current
                                // node through LoadExampleMessage.
                                LoadExampleMessage message = new LoadExampleMessage()
                                {
                                    CurrentFocusedNode = currentNode
                                };
                                Messenger.Default.Send(message, Constant.MessageTokens.LoadExampleMessageToken);
                            }
                          }
                        else
                        {
                            currentNode = null;
                        }
                    }
                }
                finally
                {
                    DXSplashScreen.WaitingView.Close();
                }
            }
        }

        private void OnDeleteMultiSelectCommand()
        {
            // Deletes every selected row after one confirmation. The first selected item must be a
            // ProjectTreeNode; with a single selection the call goes to Delete, which asks its own
            // type-specific question.
            var count = TreeListControl?.SelectedItems?.Count;
            if (count > 0)
            {
                if (TreeListControl.SelectedItems[0] is TreeNode selectedItem && selectedItem is ProjectTreeNode projectTreeNode1)
                {
                    if (count == 1)
                    {

                        Delete(projectTreeNode1);
                        return;
                    }

                    if (!PmShowBox.ShowChooseMessageBox("节点删除:将删除该节点及该节点下的所有数据.\r\n\r\n删除后不能恢复，是否继续?"))
                    {
                        return;
                    }

                    DXSplashScreen.WaitingView.Show("正在删除..");

                    // Focus-row events are switched off while rows are focused one by one in the
                    // loop and switched back on when the last item is reached.
                    ProjectPackViewModel.SetFocuseRowEvent(false);

                    //获取当前节点
                    var focusNode = TreeListControl.View.FocusedNode;
                    var deleteNextNodeParentNode = (TreeListNode)null;
                    try
                    {

                        List<TreeNode> list = new List<TreeNode>();

                        foreach (TreeNode node in TreeListControl.SelectedItems)
                        {
                            list.Add(node);
                        }
                        // Items are processed in ascending OrderId.
                        list = list.OrderBy(n => n.OrderId).ToList();

                        count = list.Count;

                        List<DbProjectNodes> uploadList = new List<DbProjectNodes>();

                        // Deferred deletions, keyed by the delayed-node helper they need: false
                        // for nodes with data, handled by GetDelayedNodeList, and true for modules
                        // and menu items without data, handled by GetDelayedNodeLists.
                        var updateNodes = new Dictionary<bool, List<ProjectTreeNode>>();

                        var isDelete = true;

                        for (int i = 0; i < count; i++)
                        {
                            var node = list[i];
                            if (node is ProjectTreeNode projectTreeNode)
                            {


                                //获取要选中的节点
                                var delNextNode = TreeListControl.View.GetNodeByContent(projectTreeNode);

                                // Each node is focused before it is handled. For the last one, the
                                // node to focus afterwards is taken from GetNewFocusedNode or else
                                // the focused row, and that row's parent is remembered for the
                                // fallback in finally.
                                projectOperation.ProjectTree.FocusNode(delNextNode, true);

                                if (i == count - 1)
                                {
                                    isDelete = true;
                                    deleteNextNodeParentNode = delNextNode.ParentNode;
                                    focusNode = projectOperation.GetNewFocusedNode() ?? TreeListControl.View.FocusedNode;
                                    ProjectPackViewModel.SetFocuseRowEvent(true);
                                }


                                //通过依规节点
                                if (projectTreeNode.TypeId == (int)FixedNodeTypes.AuditCell)
                                {

                                    // Audit cells are handled as in Delete: their inspection-lot
                                    // nodes go first, then the audit node itself below.
                                    isDelete = true;
                                    var lists = projectOperation.ProjectMge.GetInspectNodes(projectTreeNode.NodeId).Where(item => item.TypeId == (short)FixedNodeTypes.InspectionLot).ToList();
                                    foreach (var nodel in lists)
                                    {
                                        var treeNode = projectOperation.GetProjectNode(nodel.Id);
                                        var treeListNode = TreeListControl.View.GetNodeByContent(treeNode);
                                        projectOperation.DeleteProjectNode(treeNode);
                                        projectOperation.ProjectTree.DeleteNode(treeListNode);
                                    }
                                }
                                else
                                {
                                    isDelete = true;
                                    if (projectTreeNode.DataId != System.Guid.Empty || projectTreeNode.TypeId == (short)FixedNodeTypes.Modules || projectTreeNode.TypeId == (short)FixedNodeTypes.MenuItem)
                                    {
                                        // These nodes are not deleted yet; they wait in
                                        // updateNodes so that their delayed nodes can be gathered
                                        // before removal.
                                        isDelete = false;

                                        if (projectTreeNode.DataId != System.Guid.Empty)
                                        {
                                            if (updateNodes.ContainsKey(false))
                                            {
                                                updateNodes[false].Add(projectTreeNode);
                                            }
                                            else
                                            {
                                                var nodeList = new List<ProjectTreeNode>();
                                                nodeList.Add(projectTreeNode);
                                                updateNodes.Add(false, nodeList);
                                            }
                                        }
                                        else
                                        {
                                            if (updateNodes.ContainsKey(true))
                                            {
                                                updateNodes[true].Add(projectTreeNode);
                                            }
                                            else
                                            {
                                                var nodeList = new List<ProjectTreeNode>();
                                                nodeList.Add(projectTreeNode);
                                                updateNodes.Add(true, nodeList);
                                            }
                                        }
                                    }
                                }
                                //删除节点       
                                if (isDelete)
                                {
                                    // Audit cells and plain nodes are removed at once, store first
                                    // and then their tree row.
                                    projectOperation.DeleteProjectNode(projectTreeNode);
                                    projectOperation.ProjectTree.DeleteNode(delNextNode);
                                }
                            }


                        }

                        // For each group, the stored nodes are loaded, their delayed nodes
                        // gathered with the group's helper and merged into uploadList, where Union
                        // drops entries already present by the type's equality; only then are the
                        // group's nodes deleted.
                        if (updateNodes.Count > 0)
                        {

                            foreach (var key in updateNodes.Keys)
                            {
                                var nodes = updateNodes[key] ?? new List<ProjectTreeNode>();
                                var delUploadNodes = new List<DbProjectNodes>();
                                foreach (var node in nodes)
                                {
                                    var cNode = projectOperation.ProjectMge.NodesMge.GetProjectNodeById(node.Id.ToString());
                                    delUploadNodes.Add(cNode);
                                }

                                DbProjectNodes[] delNodes = null;
                                if (key)
                                {
                                    delNodes = StaticCommon.GetDelayedNodeLists(projectOperation.ProjectMge, delUploadNodes);
                                }
                                else
                                {
                                    delNodes = StaticCommon.GetDelayedNodeList(projectOperation.ProjectMge, delUploadNodes, false);
                                }

                                if (delNodes.Length > 0)
                                {
                                    uploadList = uploadList.Union(delNodes.ToList()).ToList();
                                }

                                for (int j = 0; j < nodes.Count(); j++)
                                {
                                    // GC.Collect runs every hundredth node after the first
                                    // hundred: at j = 200, 300, 400 and so on, not at 100.
                                    if (j > 100 && j % 100 == 0)
                                    {
                                        GC.Collect();
                                    }
                                    var delptn = nodes[j];
                                    var delDtn = TreeListControl.View.GetNodeByContent(delptn);
                                    projectOperation.DeleteProjectNode(delptn);
                                    projectOperation.ProjectTree.DeleteNode(delDtn);
                                }
                            }
                        }

                        // All gathered delayed nodes get a single 报送表状态改变 update once every
                        // deletion has run.
                        if (uploadList.Count > 0)
                        {
                            List<DataUpdateType> updateTypes = new List<DataUpdateType>();
                            updateTypes.Add(DataUpdateType.报送表状态改变);
                            projectOperation.ProjectMge.UpdateDataUpdateType(uploadList.ToArray(), updateTypes);
                        }
                    }
                    finally
                     {
                        // If the planned focus row no longer exists, the view's focused row is
                        // used; when that row is top-level and the remembered parent of the last
                        // deleted row still exists, the parent is focused instead. currentNode
                        // then follows the focused content, or becomes null when no focus was
                        // planned.
                        if (focusNode != null)
                        {
                            if (TreeListControl.View.GetNodeByContent(focusNode.Content) == null)
                            {
                                focusNode = TreeListControl.View.FocusedNode;
                                //已经删除，定位到最近的父亲节点
                                if (focusNode.ParentNode == null && deleteNextNodeParentNode != null && TreeListControl.View.GetNodeByContent(deleteNextNodeParentNode.Content) != null)
                                {
                                    focusNode = deleteNextNodeParentNode;
                                }
                            }

                            projectOperation?.ProjectTree.FocusNode(focusNode, true);

                            if (focusNode.Content is TreeNode t && t is ProjectTreeNode p)
                            {
                                currentNode = p;
                            }

                            //如果实例示例窗口打开
                            if (EditRibbonPageViewModel.IsDisplayExampleWindow && !SingleExampleListWin.GetInstance().IsCloseWindow)
                            {
                                LoadExampleMessage message = new LoadExampleMessage()
                                {
                                    CurrentFocusedNode = currentNode
                                };
                                Messenger.Default.Send(message, Constant.MessageTokens.LoadExampleMessageToken);
                            }
                        }
                        else
                        {
                            currentNode = null;
                        }

                        DXSplashScreen.WaitingView.Close();
                    }
                }
            }




        }

        /// <summary>
        /// 重命名
        /// </summary>
        public void Rename()
        {
            // Starts from the current name; a cancelled dialog does nothing and an empty name is
            // refused before the transaction opens.
            var newNodeName = currentNode.NodeName;
            if (PmShowBox.GetName(ref newNodeName, "重命名", "节点名称", true))
            {
                if (string.IsNullOrEmpty(newNodeName))
                {
                    PmShowBox.ShowConfirmBox(MessageBoxType.Information, "名称不能为空");
                    return;
                }

                // All store edits share one transaction; on any exception it rolls back and the
                // exception is rethrown, so the in-memory name and the tree below stay unchanged.
                projectOperation.ProjectMge.BeginTransation();

                try
                {
                    projectOperation.ProjectMge.UpdateProjectNode(currentNode.Id.ToString(), newNodeName);

                    // Renaming a module renames its children too, and rewrites the 填报人 value in
                    // the data records under it.
                    if (currentNode.TypeId == (short)FixedNodeTypes.Modules)
                    {

                        //包含节点
                        var nodes = projectOperation.ProjectMge.NodesMge.GetChildNodes(currentNode.NodeId).ToList();

                        // Each child keeps the leading run of ASCII letters, digits and
                        // underscores from its old name as a suffix. Example: new name M and child
                        // B2_楼层 give M_B2_. The pattern allows an empty match, so a child name
                        // starting with any other character matches an empty run and becomes just
                        // M.
                        Regex reg = new Regex(@"^[0-9a-zA-Z_]{0,}");

                        nodes.ForEach(item=> {

                            string name = newNodeName;
                            var c = reg.Match(item.NodeName);
                            if (c.Success)
                            {
                                var result = c.Result("$&");
                                if (result != string.Empty)
                                {
                                    name += $"_{result}";
                                }
                            }

                            projectOperation.ProjectMge.UpdateProjectNode(item.Id.ToString(), name);

                        });

                        //单元值
                        var datas = projectOperation.ProjectMge.GetAllProjectDataByNodeId(currentNode.Id.ToString(), false);
                        // Every data record under the module gets its 填报人 config set to the new
                        // name, added when missing; records whose value already matches are not
                        // written back.
                        if (datas != null)
                        {
                            //更新单元值
                            for (int i = 0; i < datas.Count; i++)
                            {
                                var isUpdate = false;
                                //单元数据
                                var list = datas[i]?.CellData == null ? new List<CellDataConfig>() : Converter<List<CellDataConfig>>.JsonDeserialize(datas[i].CellData) ?? new List<CellDataConfig>();
                               
                                var cellData = list.FirstOrDefault(m => m.ConfigName == "填报人");
                                
                                if (cellData == null)
                                {
                                    list.Add(new CellDataConfig()
                                    {
                                        ConfigName = "填报人",
                                        Content = newNodeName
                                    });
                                    isUpdate = true;
                                }
                                else if (cellData.Content != newNodeName)
                                {
                                    cellData.Content = newNodeName;
                                    isUpdate = true;
                                }
                                
                                if (isUpdate)
                                {
                                    datas[i].CellData = Converter<List<CellDataConfig>>.JsonSerialize(list);
                                    projectOperation.ProjectMge.UpdateCellDataByData(datas[i]);
                                }

                            }

                        }
                    }
                    //更新包名称和项目名称

                    if (currentNode.TypeId == (short)FixedNodeTypes.Project)
                    {
                        // A project rename also renames every pack-info row, since the predicate
                        // matches all rows.
                        projectOperation.ProjectMge.PackInfoMge.Update(m => true, m => new DbProjectPackInfo() { PackName = newNodeName });
                    }

                    // Project, unit project and sub-unit project renames flag every data record of
                    // the project for Excel update, rename the project-tree row, set NodeName on
                    // info-store rows with GridStyle 9, 10 or 11, and set Content on rows named
                    // 工程名称, 项目名称 or Name.
                    if (currentNode.TypeId == (int)FixedNodeTypes.Project || currentNode.TypeId == (int)FixedNodeTypes.UnitProject || currentNode.TypeId == (int)FixedNodeTypes.SubUnitProject)
                    {
                        var list = projectOperation.ProjectMge.GetDatasByProjectId(currentNode.ProjectId);
                        if (list != null)
                        {
                            List<DataUpdateType> updateTypes = new List<DataUpdateType>();
                            updateTypes.Add(DataUpdateType.Excel);
                            for (int i = 0; i < list.Count; i++)
                            {
                                projectOperation.ProjectMge.UpdateDataUpdateTypeByData(list[i], updateTypes);
                            }
                        }
                        projectOperation.ProjectMge.ProjectTreeMge.Update(m => m.Id == currentNode.ProjectId, m => new DbProjectProjectTree() { ProjectName = newNodeName });
                        projectOperation.ProjectMge.InfoStoreMge.Update(m => m.ProjectId == currentNode.ProjectId && (m.GridStyle == 9 || m.GridStyle == 10 || m.GridStyle == 11), m => new DbProjectInfoStore() { NodeName = newNodeName });
                        projectOperation.ProjectMge.InfoStoreMge.Update(m => m.ProjectId == currentNode.ProjectId && (m.NodeName == "工程名称" || m.NodeName == "项目名称" || m.NodeName == "Name"), m => new DbProjectInfoStore() { Content = newNodeName });
                    }

                    projectOperation.ProjectMge.Commit();

                }
                catch (Exception e)
                {
                    projectOperation.ProjectMge.RollBack();

                    throw;
                }


                // After the commit, a module's child rows are reloaded to show the new child
                // names; then the in-memory node is renamed and the tree refreshed and refitted.
                if (currentNode.TypeId == (short)FixedNodeTypes.Modules)
                {
                    var node = TreeListControl.View.GetNodeByContent(currentNode);
                    projectOperation.ReflashChildNodes(node);
                }

                currentNode.NodeName = newNodeName;
                TreeListControl.RefreshData();
                TreeListBestFitColumns.BestFitColumns(TreeListControl);
            }
        }

        /// <summary>
        /// 更新序号信息
        /// </summary>
        public void NumRefresh()
        {
            // Picks the data records to flag by node type: all project data for a project,
            // GetAllProjectDataByNodeId with true for an audit cell, the data of delayed nodes for
            // nodes with data, modules and menu items, and GetAllProjectDataByNodeId with false
            // otherwise. Each record found is flagged with 报送表状态改变; nothing else is recomputed
            // here.
            DXSplashScreen.WaitingView.Show("正在更新..."); 
            try
            {
                List<DbProjectDatas> list = new List<DbProjectDatas>();
                if (currentNode.TypeId == (short)FixedNodeTypes.Project)
                {
                    list = projectOperation.ProjectMge.DatasMge.Get(item => true)?.ToList() ?? new List<DbProjectDatas>();
                }
                else if (currentNode.TypeId == (short)FixedNodeTypes.AuditCell)
                {
                    list = projectOperation.ProjectMge.GetAllProjectDataByNodeId(currentNode.Id.ToString(), true);
                }
                else if (currentNode.DataId != System.Guid.Empty || currentNode.TypeId == (short)FixedNodeTypes.Modules || currentNode.TypeId == (short)FixedNodeTypes.MenuItem)
                {
                    var node = projectOperation.ProjectMge.NodesMge.GetProjectNodeById(currentNode.Id.ToString());
                    List<DbProjectNodes> strList = new List<DbProjectNodes>();
                    strList.Add(node);
                    var nodeList = currentNode.DataId != System.Guid.Empty ? StaticCommon.GetDelayedNodeList(projectOperation.ProjectMge, strList, false) : StaticCommon.GetDelayedNodeLists(projectOperation.ProjectMge, strList);
                    if (nodeList.Length > 0)
                    {
                        list = projectOperation.ProjectMge.GetProjectDataByDbProjectNodes(nodeList);
                    }
                }
                else
                {
                    list = projectOperation.ProjectMge.GetAllProjectDataByNodeId(currentNode.Id.ToString(), false);
                }

                if (list != null)
                {
                    List<DataUpdateType> updateTypes = new List<DataUpdateType>();
                    updateTypes.Add(DataUpdateType.报送表状态改变);
                    for (int i = 0; i < list.Count; i++)
                    {
                        projectOperation.ProjectMge.UpdateDataUpdateTypeByData(list[i], updateTypes);
                    }
                }
            }
            finally
            {
                DXSplashScreen.WaitingView.Close();
            }
            
        }
        /// <summary>
        /// 导入节点
        /// </summary>
        public void ImportAsChildNode()
        {
            ImportFile(true);
        }
        /// <summary>
        /// 导入节点
        /// </summary>
        public void ImportAssameNode()
        {
            ImportFile(false);
        }

        /// <summary>
        /// 导入节点
        /// </summary>
        /// <param name="isCld"></param>
        private void ImportFile(bool isCld)
        {
            System.Windows.Forms.OpenFileDialog _fileDialog = new System.Windows.Forms.OpenFileDialog();
            _fileDialog.Filter = "word文件|*.docx|word文件|*.doc|excel文件|*.xls|excel文件|*.xlsx|PPT文件|*.ppt|PPT文件|*.pptx|pdf文件|*.pdf|jpg图片文件|*.jpg|png图片文件|*.png|图片|*.bmp|图片|*.jpeg|图片|*.gif|所有文件|*.*";
            if (_fileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // OpenFile opens a stream only to read its length; files over 50 * 1024 * 1024 =
                // 52,428,800 bytes are refused.
                if (_fileDialog.OpenFile().Length > 50 * 1024 * 1024)//限制50M
                {
                    PmShowBox.ShowConfirmBox(MessageBoxType.Tip, "文件大小超过50M,请重新选择.");
                }
                else
                {
                    DXSplashScreen.WaitingView.Show("正在导入..");
                    // strGUID becomes the NodeId of both the new node and its data record. It is
                    // created before the try so that finally can look the node up and locate it
                    // when it is found.
                    string strGUID = Guid.NewGuid().ToString();
                    try
                    {
                        var result = ImportFileToProject(_fileDialog.FileName);
                        if (result != null)
                        {
                            string fileGUID = result.Item1.ToString();
                            var packId = projectOperation.ProjectMge.NodesMge.GetProjectNodeById(currentNode.Id.ToString())?.PackId;
                            int orderId = 1;
                            // isCld places the file under the current node, otherwise under the
                            // current node's parent; OrderId is one more than the largest there,
                            // so the node goes last. Example: siblings up to 7 give 8.
                            if (isCld)
                            {
                                orderId = projectOperation.ProjectMge.NodesMge.GetMaxOrderId(currentNode.NodeId);
                            }
                            else
                            {
                                orderId = projectOperation.ProjectMge.NodesMge.GetMaxOrderId(currentNode.ParentId);
                            }
                            projectOperation.ProjectMge.NodesMge.Add(new DbProjectNodes()
                            {
                                Id = Guid.NewGuid().ToString(),
                                NodeId = strGUID,
                                OrderId = orderId + 1,
                                ParentId = isCld ? currentNode.NodeId : currentNode.ParentId,
                                NodeName = result.Item2,
                                TypeId = result.Item3,
                                ProjectId = currentNode.ProjectId,
                                PackId = packId
                            });
                            // The data record's Id is the file GUID from ImportFileToProject,
                            // tying it to the copied .pt file, and CellPath is built from the same
                            // GUID.
                            projectOperation.ProjectMge.DatasMge.Add(new DbProjectDatas()
                            {
                                Id = fileGUID,
                                DataName = result.Item2,
                                CreatedTime = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"),
                                ModifyTime = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"),
                                CellPath = Service.ProjectOper.CreateProjectDataPath(result.Item1),
                                DataType = result.Item4,
                                DataUpdateType = (byte)DataUpdateType.无更新,
                                NodeId = strGUID
                            });
                        }
                    }
                    finally
                    {
                        var projectNode = projectOperation.GetProjectNode(strGUID);
                        if (projectNode != null)
                        {
                            projectOperation.LocateNode(projectNode, true);
                        }
                        DXSplashScreen.WaitingView.Close();
                    }

                }
            }
        }

        /// <summary>
        /// Excl另存
        /// </summary>
        public void ExportAsExcel()
        {
            // The suggested name is the node name with invalid file-name characters handled by
            // FixInvalidFileName. Export writes through the shared cell operator, so it saves the
            // cell that operator holds, and runs only when the node's data record and its file
            // exist.
            System.Windows.Forms.SaveFileDialog _fileSaveDialog = new System.Windows.Forms.SaveFileDialog();
            var fileName = FileHelper.FixInvalidFileName(currentNode.NodeName);
            _fileSaveDialog.FileName = fileName;
            _fileSaveDialog.Filter = "Excl文件|*.xls|Excl文件|*.xlsx|所有文件|*.*";
            if (_fileSaveDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                var data = projectOperation.ProjectMge.DatasMge.Get(currentNode.DataId.ToString());
                if (data != null && File.Exists(ProjectOper.GetDataPath(projectOperation.ProjectMge.DbFile, data.CellPath)) && _currentCellOper != null)
                {
                    _currentCellOper.SaveExcel(_fileSaveDialog.FileName);
                    PmShowBox.ShowConfirmBox(MessageBoxType.Success, "导出成功.");
                }
                else
                {
                    // Failure is reported when the data, its file or the cell operator was
                    // missing.
                    PmShowBox.ShowConfirmBox(MessageBoxType.Information, "导出失败.");
                }
            }

        }

        /// <summary>
        /// 导出AsPdf
        /// </summary>
        public void ExportAsPdf()
        {
            // DataType 0 nodes are printed to PDF by DebenuPDFCreator from the shared cell
            // operator; DataType 3 nodes have their stored file copied as is. The system default
            // printer is read before the export and restored in finally.
            System.Windows.Forms.SaveFileDialog _fileSaveDialog = new System.Windows.Forms.SaveFileDialog();
            var fileName = FileHelper.FixInvalidFileName(currentNode.NodeName);
            _fileSaveDialog.FileName = fileName;
            _fileSaveDialog.Filter = "Pdf文件|*.pdf|所有文件|*.*"; ;
            if (_fileSaveDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                var result = string.Empty;
                var data = projectOperation.ProjectMge.DatasMge.Get(currentNode.DataId.ToString());
                var filePath = ProjectOper.GetDataPath(projectOperation.ProjectMge.DbFile, data.CellPath);
                PrinterChanged.GetSystemDefPrinter();
                DXSplashScreen.WaitingView.Show("正在导出..");
                try
                {
                    if (currentNode.DataType == 0)
                    {
                        if (File.Exists(filePath) && _currentCellOper != null && new DebenuPDFCreator(false).PrintCell(_fileSaveDialog.FileName, _currentCellOper))
                        {
                            result = "导出成功.";
                        }
                    }
                    else if (currentNode.DataType == 3 && File.Exists(filePath))
                    {
                        // An existing target is overwritten, since the save dialog already
                        // accepted it.
                        File.Copy(filePath, _fileSaveDialog.FileName, true);
                        result = "导出成功.";
                    }
                }
                finally
                {
                    DXSplashScreen.WaitingView.Close();
                    // Any path that set no result, including other data types, a missing file or a
                    // missing operator, reports failure.
                    if (string.IsNullOrEmpty(result))
                    {
                        result = "导出失败.";
                    }
                    PrinterChanged.SetSystemDefPrinter();
                    PmShowBox.ShowConfirmBox(MessageBoxType.Success, result);
                }
            }
                
        }


        /// <summary>
        /// 导出子项AsPdf
        /// </summary>
        public void ExportChildAsPdf()
        {
            
            // Counts the DataType 0 records under the node; with none a tip is shown and no dialog
            // opens. The chosen file name must pass IsLegalFileName, and the progress window then
            // receives the path, node and count to do the export.
            DbProjectNodes model = projectOperation.ProjectMge.NodesMge.GetProjectNodeById(currentNode.Id.ToString());


            List<DbProjectDatas> modelList = ProjectService.Instance.ProjectOpetation.ProjectMge.GetAllProjectDataByNodeId(model.Id, false)?.Where(m => m.DataType == 0)?.ToList();

            var count = modelList?.Count ?? 0;

            if (count > 0)
            {
                System.Windows.Forms.SaveFileDialog _fileSaveDialog = new System.Windows.Forms.SaveFileDialog();
                var fileName = FileHelper.FixInvalidFileName(currentNode.NodeName);
                _fileSaveDialog.FileName = fileName;
                _fileSaveDialog.Filter = "Pdf文件|*.pdf|所有文件|*.*"; ;
                if (_fileSaveDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {

                    if (!Functions.IsLegalFileName(Path.GetFileName(_fileSaveDialog.FileName)))
                    {
                        PmShowBox.ShowConfirmBox(MessageBoxType.Information, "文件名含有特殊符号，请重新填写");
                        return;
                    }

                    ExportPDFProgressView view = Core.WindowsLoadManager.CreateWindow<ExportPDFProgressView>();
                    view.ViewModel.View = view;
                    view.ViewModel.DataLoad(_fileSaveDialog.FileName, model, count);
                    view.ShowDialog();
                }
            }
            else
            {
                PmShowBox.ShowConfirmBox(MessageBoxType.Tip, "没有有效的单元可以导出");
            }
        }


        /// <summary>
        /// 另存为示例
        /// </summary>
        public void SaveAsExample()
        {
            // Copies the project database into the example folder, overwriting a copy of the same
            // name, then copies the folder whose path is the database path minus its last eight
            // characters into a folder named after the database file without extension.
            if (!Directory.Exists(Variable.ExampleProjectFolder))
            {
                Directory.CreateDirectory(Variable.ExampleProjectFolder);
            }

           File.Copy(projectOperation.ProjectMge.DbFile, Path.Combine(Variable.ExampleProjectFolder, Path.GetFileName(projectOperation.ProjectMge.DbFile)), true);
           FileHelper.CopyDir(projectOperation.ProjectMge.DbFile.Substring(0, projectOperation.ProjectMge.DbFile.Length - 8), Path.Combine(Variable.ExampleProjectFolder, Path.GetFileNameWithoutExtension(projectOperation.ProjectMge.DbFile)));
        }

        /// <summary>
        /// 显示汇总视图
        /// </summary>
        public void ShowSummary()
        {
            // The local currentNode is the summary node the view model derives from the field;
            // later uses of this.currentNode mean the original tree node.
            SummaryView view = Core.WindowsLoadManager.CreateWindow<SummaryView>();
            var currentNode = view.ViewModel.GetSummerNode(this.currentNode);
            view.ViewModel.InitDefaultValue(currentNode);
            if (view.ShowDialog() == true)
            {
                SummaryType type = view.ViewModel.GetMyCheckSummaryType();
                // SummaryType.空 means no summary kind was ticked.
                if (type == SummaryType.空)
                {
                    PmShowBox.ShowConfirmBox(MessageBoxType.Tip, "请选中一类汇总");
                    return;
                }
                SetTemplateOperation();
                SummaryNodeByType summaryNodeByType = new SummaryNodeByType(_templateOperation, currentNode.TemplatePackGuid);
                // Summary returns an empty string on success and a message to show otherwise.
                string result = summaryNodeByType.Summary(currentNode, projectOperation.ProjectMge, type);
                if (string.IsNullOrEmpty(result) == true)
                {
                    DbProjectNodes model = projectOperation.ProjectMge.NodesMge.GetProjectNodeById(currentNode.Id.ToString());
                    
                    // For 地质评价 and 安全评价 the node to refresh becomes the section node found from
                    // the original tree node.
                    if (type == SummaryType.地质评价 || type == SummaryType.安全评价)
                    {
                        //参建单位工程
                        var wbsNode = projectOperation.ProjectMge.NodesMge.GetProjectNodeById(this.currentNode.Id.ToString());
                        model = summaryNodeByType.GetSectionNode(projectOperation.ProjectMge,wbsNode );
                    }

                    TreeListNode node = null;
                    
                    //如果是参见单位工程的单位资质汇总，则刷新上级节点
                    if (model?.TypeId == (int)FixedNodeTypes.BuildCorpProject)
                    {
                        var buildProjectNode = AutoMapper.Mapper.Map<DbProjectTreeNode, ProjectTreeNode>(projectOperation.ProjectMge.GetTreeNodeByNodeId(model.Id.ToString()));

                        node = TreeListControl?.View?.GetNodeByCellValue("Id", buildProjectNode.Id);
                    }
                    else
                    {

                        node = TreeListControl?.View?.GetNodeByCellValue("Id", currentNode.Id);
                    }
                    // A node missing from the view skips refresh and focus, but the success
                    // message still shows.
                    if (node != null)
                    {
                        projectOperation.ReflashChildNodes(node);
                        BestFitColumns();
                        projectOperation.ProjectTree.FocusNode(node, true);
                    }
                    PmShowBox.ShowConfirmBox(MessageBoxType.Success, "汇总完成.");
                }
                else
                {
                    PmShowBox.ShowConfirmBox(MessageBoxType.Information, result);
                }
            }
        }

        /// <summary>
        ///最佳列宽
        /// </summary>
        private void BestFitColumns()
        {
            TreeListBestFitColumns.BestFitColumns(TreeListControl);
        }

        /// <summary>
        /// 设置模板操作
        /// </summary>
        public void SetTemplateOperation()
        {
            // Opens every template file mapped to the project into _templateOperation; the
            // returned pack GUIDs are discarded because later lookups only need the packs to be
            // open.
            projectOperation?.GetMappeTemplates()?.Select(m => m.File).ToList()?.ForEach(x =>
            {
                var result = _templateOperation.OpenTemplate(x);
            }
            );
        }

        public void SummaryStatic()
        {
            ShowSummary();
        }

        public void InitCurrentCellCoper(ShareCellOperMessage msg)
        {
            // Keeps the cell operator shared through ShareCellOperMessage; quick-add,
            // synchronisation and both single exports read or save through it.
            _currentCellOper = msg.ShareCellOper;
        }

        /// <summary>
        /// 安全评价汇总
        /// </summary>
        public void SummarySafeScore()
        {
            // Sends a null payload on SafeScoreSummaryToken; the listener does the summary.
            Messenger.Default.Send<string>(null, Constant.MessageTokens.SafeScoreSummaryToken);
        }

        #region 通用方法

        /// <summary>
        /// 导入文件到工程
        /// </summary>
        /// <param name="fileName">文件名</param>
        /// <returns>文件ID,文件Title,文件类型ID，关联类型</returns>
        public Tuple<string, string, int, int> ImportFileToProject(string fileName)
        {
            // The extension is compared in lower case. Example: Report.DOCX gives .docx,
            // WordDocument and the title Report; .doc and .wps give WordCell, .ppt and .pptx give
            // PPTDocument, and anything else FileAttachment. The data type comes from
            // GetFileTypeByExt.
            string fileGUID = Guid.NewGuid().ToString();
            string nameExt = fileGUID + ".pt";
            string projectPath = Path.GetDirectoryName(projectOperation.ProjectMge.DbFile);
            int cellTypeId = 0;
            int dataTypeId = 0;
            string ext = Path.GetExtension(fileName);
            if (ext.ToLower() == ".docx")
            {
                cellTypeId = (int)FixedNodeTypes.WordDocument;
            }
            else if (ext.ToLower() == ".doc" || ext.ToLower() == ".wps")
            {
                cellTypeId = (int)FixedNodeTypes.WordCell;
            }
            else if (ext.ToLower() == ".pptx" || ext.ToLower() == ".ppt")
            {
                cellTypeId = (int)FixedNodeTypes.PPTDocument;
            }
            else
            {
                cellTypeId = (int)FixedNodeTypes.FileAttachment;
            }
            dataTypeId = Functions.GetFileTypeByExt(ext);
            // The file is copied as data\<GUID>.pt beside the database without overwrite; a fresh
            // GUID per call keeps the names apart.
            File.Copy(fileName, Path.Combine(projectPath, @"data\" + nameExt));
            return new Tuple<string, string, int, int>(fileGUID, Path.GetFileNameWithoutExtension(fileName), cellTypeId, dataTypeId);
        }

        /// <summary>
        /// 切换当前节点
        /// </summary>
        /// <param name="msg"></param>
        public void ChanegProjectNode(ChangeProjectNodeMessage msg)
            {
                // Only stores the node; no command runs when the node changes.
                currentNode = msg.CurrentNode;
        }

        /// <summary>
        /// 注册消息
        /// </summary>
        public void Register()
        {
            // UploadCloudProjectMessage is routed to the UploadProject overload that takes the
            // message. Unregister names the same tokens and handlers so each registration made
            // here is removed.
            Messenger.Default.Register<ChangeProjectNodeMessage>(this, Constant.MessageTokens.ProjectNodeMessageToken, ChanegProjectNode);
            Messenger.Default.Register<ShareCellOperMessage>(this, Constant.MessageTokens.ShareCellOperMessageToken, InitCurrentCellCoper);
            Messenger.Default.Register<UploadCloudProjectMessage>(this, Constant.MessageTokens.UnloadCloudProjectMessageToken, UploadProject);
        }

        /// <summary>
        /// 解除注册消息
        /// </summary>
        public void Unregister()
        {
            Messenger.Default.Unregister<ChangeProjectNodeMessage>(this, Constant.MessageTokens.ProjectNodeMessageToken, ChanegProjectNode);
            Messenger.Default.Unregister<ShareCellOperMessage>(this, Constant.MessageTokens.ShareCellOperMessageToken, InitCurrentCellCoper);
            Messenger.Default.Unregister<UploadCloudProjectMessage>(this, Constant.MessageTokens.UnloadCloudProjectMessageToken, UploadProject);
        }
        #endregion
    }
}
