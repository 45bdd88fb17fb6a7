/*
 * Handles the project pack view's summary export, batch print, explanation and example commands,
 * each entered through a message handler. Summary export runs a ProjectSummaryController on a
 * worker thread while a modal progress dialog stays open, and OperationParamCallback feeds that
 * dialog through the messenger. Batch print builds a print list from the chosen node and its
 * children, lets the user pick rows, and hands the picked rows to a non-modal progress window. The
 * explanation and example handlers resolve file paths from the template or project node. They then
 * send messages that load the document and resize the example container, sharing _currentNode and
 * the SingleExampleListWin singleton.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using VeldeVo.ZL.Bussiness;
using VeldeVo.ZL.Bussiness.Message;
using VeldeVo.ZL.Core.Observable;
using VeldeVo.ZL.DBSqlite;
using VeldeVo.ZL.DBSqlite.DbContexts.Project;
using VeldeVo.ZL.Entity.Constant;
using VeldeVo.ZL.Entity.Entities.Project;
using VeldeVo.ZL.Entity.Entities.Template;
using VeldeVo.ZL.Entity.Enum;
using VeldeVo.ZL.GARTEREL.Bussiness;
using VeldeVo.ZL.GARTEREL.Views;
using VeldeVo.ZL.Service.TreeListOper;
using GalaSoft.MvvmLight.Messaging;
using PackAuthorityMan = VeldeVo.ZL.Authority.PackAuthorityMan;
using VeldeVo.ZL.Core;
using VeldeVo.ZL.Entity.Models;
using Constant = VeldeVo.ZL.Entity.Constant.Constant;

namespace VeldeVo.ZL.GARTEREL.ViewModels
{
   public partial class ProjectPackViewModel : PMBaseViewModel,IMessageRegistor, VeldeVo.ZL.Core.Observable.IObserver<PackAuthorityMan>
    {
        /// <summary>
        /// 项目汇总
        /// </summary>
        private void SummaryProject(SummaryMessage msg)
        {
            // The root node's Content must be a ProjectTreeNode; any other content gives null and
            // the same warning as a closed project.
            var projectRootNode = (_projectOperation.ProjectRootNode?.Content as ProjectTreeNode);
            if (!_projectOperation.Opened() || projectRootNode == null)
            {
                PmShowBox.ShowConfirmBox(MessageBoxType.Warning,"请打开项目");
                return;
            }
            var summaryView = WindowsLoadManager.CreateWindow<SummaryView>();
            summaryView.ViewModel.InitDefaultValue(projectRootNode);
            // ShowDialog returns bool?, and only an explicit true continues, so closing or
            // cancelling the dialog leaves without exporting.
            var r = summaryView.ShowDialog();
            if (r != null && (bool)r)
            {
                var type = summaryView.ViewModel.GetMyCheckSummaryType();
                // None means no summary kind was ticked in the dialog, so there is nothing to
                // export.
                if (type== SummaryType.None)
                {
                    PmShowBox.ShowConfirmBox(MessageBoxType.Warning, "请选择导出内容");
                    return;
                }
                // The dialog is opened in a dispatcher operation queued on the UI thread, so this
                // handler returns at once. ShowDialog blocks that operation until the dialog
                // closes. Only then is the export thread aborted and the messenger registration
                // removed. The export therefore runs only while the progress dialog is open.
                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    var controller = new ProjectSummaryController(_projectOperation, projectRootNode, type);
                    // The controller's DoWork runs off the UI thread, and the thread is kept in a
                    // field so the dispatcher action can stop it once the dialog closes.
                    thread = new Thread(controller.DoWork);
                    thread.Start();
                    _operationDialog = WindowsLoadManager.CreateWindow<OperationDataDialog>();
                    _currentSendMessageToken = Constant.MessageTokens.ProjectDataGridSummaryOpeToken;
                    // The registration is made after the worker has started, so reports sent on
                    // this token before this point reach no handler of this object.
                    GalaSoft.MvvmLight.Messaging.Messenger.Default.Register<OperationParam>(this, _currentSendMessageToken,
                        OperationParamCallback
                        );
                    _operationDialog.ViewModel.OperationPrompt = "导出项目数据";
                    _operationDialog.ShowDialog();
                    thread.Abort();
                    // Unregister without a token removes every OperationParam registration of this
                    // view model, not only the summary token.
                    GalaSoft.MvvmLight.Messaging.Messenger.Default.Unregister<OperationParam>(this);
                }));
            }
        }

        /// <summary>
        /// Worker thread of the running summary export, replaced on each export.
        /// </summary>
        private Thread thread;
        /// <summary>
        /// Progress dialog that OperationParamCallback updates; the field stays set after the
        /// dialog closes.
        /// </summary>
        private OperationDataDialog _operationDialog;
        /// <summary>
        /// Token used for the current export's progress registration.
        /// </summary>
        private string _currentSendMessageToken;

        /// <summary>
        /// 汇总进度：显示进度说明；成功结束时关闭进度窗口，失败时留下原因
        /// </summary>
        private void OperationParamCallback(OperationParam param)
        {
            // The null-conditional skips the update when no summary dialog has been created.
            // BeginInvoke queues the change on the dialog's own thread, so the callback may be
            // invoked from the worker thread.
            _operationDialog?.Dispatcher.BeginInvoke(new Action(() =>
            {
                _operationDialog.ViewModel.Message = param.Message;
                // For example, a finished report with a non-empty Error only updates the message
                // and leaves the dialog open, while a finished report with an empty Error sets the
                // result to true.
                if (param.IsFinished && string.IsNullOrEmpty(param.Error))
                {
                    _operationDialog.ViewModel.DialogResultValue = true;
                }
            }));
        }

        /// <summary>
        /// 批量打印
        /// </summary>
        private void BatchPrint(BatchPrintMessage msg)
        {
            // A node carried by the message takes precedence over the focused node.
            var thisCurrentNode = msg.Root ?? _currentNode;
            if (thisCurrentNode == null)
            {
                PmShowBox.ShowConfirmBox(MessageBoxType.Warning, "请选择数据节点");
                return;
            }
            //通知内嵌表格视图控件保存
            Messenger.Default.Send<SaveCellMessage>(new SaveCellMessage(), Constant.MessageTokens.SaveDataMessageToken);
            var batchPrintView = WindowsLoadManager.CreateWindow<BatchPrintView>();
            var printOper = new ProjectPrintOperation(thisCurrentNode.ProjectMge);
            var childrenNodesList =  new List<ProjectPrintModel>();
            // The chosen node itself comes first, followed by the nodes returned for its NodeId.
            childrenNodesList.Add(printOper.GetPrintNodeByKey(thisCurrentNode.Id.ToString()));
            childrenNodesList.AddRange(printOper.GetPrintCldNodes(thisCurrentNode.NodeId));
            ObservableCollection<ProjectPrintModel>childrenNodes = new ObservableCollection<ProjectPrintModel>();
            foreach (var printModel in childrenNodesList)
            {
                childrenNodes.Add(printModel);
            }

            // Both properties get the same collection instance, so a change through one is visible
            // through the other.
            batchPrintView.ViewModel.PrintDataListCollection = childrenNodes;
            batchPrintView.ViewModel.PrintCatchDataListCollection = childrenNodes;
            batchPrintView.ViewModel.InitDefaultValue();
            string errorMsg = null;
            if (batchPrintView.ShowDialog() == true)
            {
                var dataContext = (BatchPrintViewModel)batchPrintView.DataContext;
                var operationDialog = WindowsLoadManager.CreateWindow<PrintProgressView>();
                operationDialog.ViewModel.MPrintSet = dataContext.mPrintSet;
                var pendingPrint = new List<ProjectPrintModel>();
                // Only rows ticked in the dialog that also have a non-empty CellPath are printed,
                // and rows without a cell file are dropped without notice.
                foreach (var item in dataContext.PrintDataListCollection)
                {
                    if (item.Selected && !string.IsNullOrEmpty(item.CellPath))
                    {
                        pendingPrint.Add(item);
                    }
                }
                // Called synchronously with the same list that is later handed to the progress
                // window, before that window is shown.
                CellDelayedLoadService.BatchPrintDataOper(thisCurrentNode.ProjectMge, pendingPrint,out errorMsg);
                var projectTemplatePacksMge = _projectOperation.ProjectMge.TemplatePacksMge;
                // The template pack is matched by the node's PackGuid, and FirstOrDefault yields
                // null when no pack matches.
                var parent = projectTemplatePacksMge.Get(e => e.PackGuid == thisCurrentNode.PackGuid).FirstOrDefault();
                var templatePack = Functions.GetTemplateDataFolder(parent);
                // A merge-print item counts as the whole pending list and any other item counts as
                // one. For example, three pending items with one of them merged give 3 + 1 + 1 =
                // 5.
                operationDialog.ViewModel.MaxProgress =
                    pendingPrint.Sum(item => item.IsMergePrint ? pendingPrint.Count : 1);

                operationDialog.ViewModel.PendingPrint = pendingPrint;
                operationDialog.ViewModel.DbFilePath = thisCurrentNode.ProjectMge.DbFile;//数据库文件
                operationDialog.ViewModel.Operation = printOper;
                operationDialog.ViewModel.PackFilePath = templatePack;
                // Show is non-modal, so BatchPrint returns while the progress window stays open.
                operationDialog.Show();
            }
        }

        /// <summary>
        /// 加载说明
        /// </summary>
        private void LoadExplain(LoadExplainMessage msg)
        {
            // Because && binds tighter than ||, the template branch runs when the message carries
            // a node with a TemplateMge. It also runs when the last click came from the template
            // tree, even if the message is null.
            if (msg != null && msg.CurrentTemplateNode!=null && msg.CurrentTemplateNode.TemplateMge != null || CurTreeNodeClickSource == TreeNodeClickSourceType.Template)
            {
                // Falls back to the view model's CurrentTemplateNode when the message has no
                // usable node.
                var node = (msg != null && msg.CurrentTemplateNode != null && msg.CurrentTemplateNode.TemplateMge!=null) ? msg.CurrentTemplateNode : CurrentTemplateNode;
                var explainPath = _templateOperation.GetExplainPathByTemplateNode(node);
                // An empty explanation path is passed on unchanged, which leads LoadExlainMessage
                // to reset the container width.
                if (!string.IsNullOrEmpty(explainPath))
                {
                    explainPath = GetFullPath(explainPath, node);
                }
                LoadExlainMessage(explainPath);
            }
            else
            {
                // Any other click source, or having no current node, does nothing.
                if (_currentNode != null && CurTreeNodeClickSource==TreeNodeClickSourceType.Project)
                {
                    var explainPath = string.Empty;
                    // Only the first record's ExplainPath is used; an empty result list or an
                    // empty path leaves explainPath empty.
                    var explain = _projectOperation.ProjectMge.GetDbProjectData(_currentNode.Id.ToString());
                    if (explain.Count > 0)
                    {
                        if (!string.IsNullOrEmpty(explain[0]?.ExplainPath))
                        {
                            explainPath = GetFullPath(explain[0].ExplainPath);
                        }
                    }
                    LoadExlainMessage(explainPath);
                }
            }
        }


        /// <summary>
        /// 获取说明文件路径
        /// </summary>
        private string GetFullPath(string explainPath, TemplateTreeNode templateNode = null)
        {
            // A template node names its own pack; otherwise the pack is _currentNode's PackId.
            var packId = templateNode != null ? templateNode.PackGuid : _projectOperation.ProjectMge.NodesMge.Get(_currentNode.Id.ToString()).PackId;
            // FirstOrDefault gives null when no template pack has that GUID.
            var parent = _projectOperation.ProjectMge.TemplatePacksMge.Get(e => e.PackGuid == packId).FirstOrDefault();
            var templatePack = Functions.GetTemplateDataFolder(parent);
            // The relative prefix is stripped before joining, so "..\数据模板\a.pdf" becomes "<pack
            // data folder>\a.pdf".
            return Path.Combine(templatePack, explainPath.Replace(@"..\数据模板\", @""));
        }

        /// <summary>
        /// 发送消息载入说明
        /// </summary>
        private void LoadExlainMessage(string filePath)
        {
            // The PDF load is sent only for a non-empty path, while the width message below is
            // sent in both cases.
            if (!string.IsNullOrEmpty(filePath))
            {
                var message = new LoadExampleOrExplainMessage
                {
                    FilePath = filePath,
                    fileType = FileType.PDF,
                    IsKeepCurrentDisplay=!string.IsNullOrEmpty(filePath)
                };
                Messenger.Default.Send(message, Constant.MessageTokens.LoadExampleOrExplainToken);
            }
            // For example, a non-empty path widens the container to the example width, and an
            // empty one resets it to the normal width.
            Messenger.Default.Send(new SetExampleContainerWidthMessage
            {
                Width = (!string.IsNullOrEmpty(filePath) ? (double)DefaultViewSetConst.SCRIPT_VIEW_EXAMPLE_WIDTH : (double)DefaultViewSetConst.SCRIPT_VIEW_NORMAL_WIDTH).ToString()
            }, Constant.MessageTokens.SetConatinerWidthMessageToken);
        }
        //是否变更文档以加载实例
        private bool IsChangeDocumentLoadExample(ProjectTreeNode node)
        {
            // Any click source other than the project tree always counts as a change.
            if (CurTreeNodeClickSource != TreeNodeClickSourceType.Project)
            {
                return true;
            }
            // The parameter is already typed ProjectTreeNode, so this test fails only for null,
            // which returns false.
            if (node is ProjectTreeNode projectTreeNode)
            {
                // A node with an empty DataId always counts as a change.
                if (projectTreeNode.DataId == Guid.Empty)
                {
                    return true;
                }

                // Otherwise a change is reported only when there is no current node or when the
                // template or type differs, so the same template and type keep the loaded
                // document.
                if (_currentNode == null || projectTreeNode.TemplateId != _currentNode.TemplateId ||
                    projectTreeNode.TypeId != _currentNode.TypeId)
                {
                    return true;
                }

                return false;
            }
            return false;
        }

        /// <summary>
        /// 加载实例
        /// </summary>
        private void LoadExample(LoadExampleMessage msg)
        {
            if (msg?.CurrentFocusedNode != null)
            {
                // A focused node in the message replaces _currentNode; without one, the previous
                // node stays.
                _currentNode = msg.CurrentFocusedNode;
            }
            var curSouce = CurTreeNodeClickSource;
            if (_currentNode != null && _templateOperation != null)
            {
                
                // GetInstance is used for every access below, so all of these assignments change
                // the view model of one shared window.
                SingleExampleListWin.GetInstance().DataContext = this;
                SingleExampleListWin.GetInstance().ViewModel.ProjectOperation = _projectOperation;
                SingleExampleListWin.GetInstance().ViewModel.TemplateOperation = _templateOperation;
                RefreshExampleCurNode();
                SingleExampleListWin.GetInstance().ViewModel.IsDemPreviewMode = msg.IsDemPreviewMode;
                // Preview mode from the template tree takes its node from the message, and another
                // template click uses CurrentTemplateNode. Every other case derives the template
                // from _currentNode.
                if (curSouce == TreeNodeClickSourceType.Template && msg.IsDemPreviewMode)
                {
                    SingleExampleListWin.GetInstance().ViewModel.CurrentTemplateNode = msg.CurrentTemplateNode;
                    SingleExampleListWin.GetInstance().ViewModel.CurrentTemplateId = msg.CurrentTemplateNode.Id;
                }
                else if (curSouce == TreeNodeClickSourceType.Template &&
                    CurrentTemplateNode!=null)
                {
                    SingleExampleListWin.GetInstance().ViewModel.CurrentTemplateNode = CurrentTemplateNode;
                    SingleExampleListWin.GetInstance().ViewModel.CurrentTemplateId = CurrentTemplateNode.Id;
                }
                else
                {
                    // An empty TemplateId gives Guid.Empty, and a non-empty string that is not a
                    // GUID makes Guid.Parse throw.
                    SingleExampleListWin.GetInstance().ViewModel.CurrentTemplateId =
                        !string.IsNullOrEmpty(_currentNode.TemplateId)
                            ? Guid.Parse(_currentNode.TemplateId)
                            : Guid.Empty;
                    SingleExampleListWin.GetInstance().ViewModel.SetCurrentTemplateNode();
                }
                var exampleIsEmpty = true;
                var mgeViewModel = SingleExampleListWin.GetInstance().ViewModel;
                var exmplateList = new ObservableCollection<DbTemplateExample>();
                // A project node with an empty DataId gets no examples, which leads to the empty
                // branch below.
                if (!(curSouce == TreeNodeClickSourceType.Project && _currentNode.DataId == Guid.Empty))
                {
                    var templateMge = mgeViewModel.CurrentTemplateNode?.TemplateMge;
                    // Template examples are added before user examples, so they come first in the
                    // list.
                    var path = _templateOperation.GetExamplePath(templateMge, mgeViewModel?.CurrentTemplateId.ToString());

                    if (path != null && path.Count > 0)
                    {
                        path.ForEach(e =>
                        {
                            exmplateList.Add(e);
                        });
                    }
                    var userTemplateMge = mgeViewModel.CurrentTemplateNode?.UserTemplateMge;
                    // In preview mode the user examples come from the message instead of the user
                    // template.
                    var userPath =
                        msg.IsDemPreviewMode ?
                        msg.ExampleList
                        : _templateOperation.GetExamplePath(userTemplateMge, SingleExampleListWin.GetInstance().ViewModel?.CurrentTemplateId.ToString());
                    if (userPath!=null && userPath.Count>0)
                    {
                        userPath.ForEach(e =>
                        {
                            exmplateList.Add(e);
                        });
                    }

                }
                if (exmplateList.Count > 0)
                {
                    // IsContrastEnable is set only here, and an empty list does not clear it.
                    IsContrastEnable = true;
                    // The example whose Id matches the message is preselected. Otherwise
                    // the first example is used.
                    var selectItem = !string.IsNullOrEmpty(msg.TempleNodeId)
                         ? exmplateList.FirstOrDefault(e => e.Id == msg.TempleNodeId)
                         : null;
                    SingleExampleListWin.GetInstance().ViewModel.ExampleList = exmplateList;
                    SingleExampleListWin.GetInstance().ViewModel.CurrentItem = selectItem ?? exmplateList.FirstOrDefault();
                    exampleIsEmpty = false;
                }
                // With no examples, the list and selection are cleared and the container returns
                // to the normal width.
                if (exampleIsEmpty)
                {
                    SingleExampleListWin.GetInstance().ViewModel.ExampleList = null;
                    SingleExampleListWin.GetInstance().ViewModel.CurrentItem = null;
                    Messenger.Default.Send(new SetExampleContainerWidthMessage
                    {
                        Width = ((double)DefaultViewSetConst.SCRIPT_VIEW_NORMAL_WIDTH).ToString()
                    }, Constant.MessageTokens.SetConatinerWidthMessageToken);
                }
            }
        }

        /// <summary>
        /// 刷新实例最当前节点
        /// </summary>
        private void RefreshExampleCurNode()
        {
            // Keeps the example window's project node in step with _currentNode, which LoadExample
            // may have just replaced.
            SingleExampleListWin.GetInstance().ViewModel.CurrentProjectNode = _currentNode;
        }

    }
}
