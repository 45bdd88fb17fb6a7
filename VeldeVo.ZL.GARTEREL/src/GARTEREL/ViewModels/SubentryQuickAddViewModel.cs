/*
 * Backs a dialog that quickly adds part-detail cells under the current project tree node. LoadData
 * must run first: it stores the project operation and current node, opens the node's mapped
 * template pack, and fills CommonNodes with the node's selectable inspect nodes. The user ticks
 * nodes (select all or invert) and collects cell names in Parts, either through
 * AddCellCreatedContent or the position-add dialog, which shares the same collection. SaveQuickAdd
 * validates names against the selection, checks authority, and starts ChangeDoFunctionPlus, which
 * creates one cell per name under each selected node, focuses the last located tree node and sets
 * DialogResultValue to true.
 */
using DevExpress.Xpf.Grid;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using VeldeVo.ZL.Bussiness;
using VeldeVo.ZL.Core;
using VeldeVo.ZL.Entity.Entities.Project;
using VeldeVo.ZL.Entity.Enum;
using VeldeVo.ZL.GARTEREL.Bussiness;
using VeldeVo.ZL.GARTEREL.Controls.CommonControls.DXSplashScreen;
using VeldeVo.ZL.GARTEREL.Views;
using VeldeVo.ZL.Service.Configuration;
using VeldeVo.ZL.Service.TreeListOper;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm.Native;
using VeldeVo.ZL.Entity.Models;
using System.Threading.Tasks;
using NodeTypes = VeldeVo.ZL.Entity.Constant.Constant.NodeType;


namespace VeldeVo.ZL.GARTEREL.ViewModels
{
    /// <summary>
    /// 零件明细快速标注
    /// </summary>
    public class SubentryQuickAddViewModel : ViewModelBase
    {
        /// <summary>
        /// Raised by DoAddPosition with null event args after a successful add, and only while
        /// PView is still null; a handler that assigns PView lets the refresh step that follows
        /// reach the new view.
        /// </summary>
        public event EventHandler OpenPView;

        #region Model
        /// <summary>
        /// 快速添加零部件父容器窗口
        /// </summary>
        private Window _view;
        /// <summary>
        /// 快速添加零部件父容器窗口
        /// </summary>
        public Window View
        {
            get { return _view; }
            set { _view = value; }
        }

        /// <summary>
        /// Passes straight through to _projectOperation.ProjectTree.TreeList, so both accessors
        /// throw NullReferenceException until LoadData has set _projectOperation.
        /// </summary>
        public TreeListControl TreeListControl
        {
            get { return _projectOperation.ProjectTree.TreeList; }
            set { _projectOperation.ProjectTree.TreeList = value; }
        }

        private PositionView _pView;
        /// <summary>
        /// PMZL零部件查看窗口
        /// </summary>
        public PositionView PView
        {
            get { return _pView; }
            set { _pView = value; }
        }

        /// <summary>
        /// LoadData assigns this field directly, bypassing the setter, so no Parts change
        /// notification is raised when the collection is replaced.
        /// </summary>
        private ObservableCollection<string> parts;
        /// <summary>
        /// 待添加的零件明细名称
        /// </summary>
        public ObservableCollection<string> Parts
        {
            get { return parts; }
            set
            {
                parts = value;
                RaisePropertyChanged("Parts");
            }
        }

        /// <summary>
        /// Set raises the change notification only when the value actually differs; true is written
        /// after cells are created and also when the authority check fails, false only by Cancel.
        /// </summary>
        private bool? _dialogResult;
        /// <summary>
        /// 窗口关闭结果
        /// </summary>
        public bool? DialogResultValue
        {
            get { return _dialogResult; }
            set
            {
                Set(ref _dialogResult, value);
            }
        }

        /// <summary>
        /// Null until LoadData reaches InitSelectTemplateNodes; SaveQuickAdd and both selection
        /// commands check for null before using it.
        /// </summary>
        private ObservableCollection<SelectableTreeNode> _commonNodes;
        public ObservableCollection<SelectableTreeNode> CommonNodes
        {
            get
            {
                return _commonNodes;
            }

            set
            {
                Set(ref _commonNodes, value);
            }
        }

        /// <summary>
        /// 项目节点树操作对象
        /// </summary>
        private ProjectOperation _projectOperation;

      
        /// <summary>
        /// 当前产品模板化目的操作对象
        /// </summary>
        public TemplateOperation _templateOperation = null;

        /// <summary>
        /// 当前结点ProjectTreeNode
        /// </summary>
        private ProjectTreeNode currentNode;
        #endregion

        #region Command

        /// <summary>
        /// 快速添加Cell命令
        /// </summary>
        private ICommand qucikAddCellCommand;
        /// <summary>
        /// 新增零部件
        /// </summary>
        private ICommand addPositionCommand;
        /// <summary>
        /// 取消
        /// </summary>
        private ICommand cancelCommand;

        /// <summary>
        /// 快速添加Cell命令
        /// </summary>
        public ICommand QucikAddCellCommand
        {
            get { return qucikAddCellCommand; }
        }
        public ICommand AddPositionCommand
        {
            get { return addPositionCommand; }
        }
        public ICommand CancelCommand
        {
            get { return cancelCommand; }
        }

        /// <summary>
        /// 用于全选非零件明细的Cell
        /// </summary>
        public ICommand SelectAllParSubentryCellSelector { get; set; }

        /// <summary>
        /// 用于反选非零件明细的Cell
        /// </summary>
        public ICommand ContrarySelectParSubentryCellSelector { get; set; }
        #endregion

        #region Constructor

        /// <summary>
        /// All commands are created once without a canExecute predicate, so the bound controls are
        /// always enabled.
        /// </summary>
        public SubentryQuickAddViewModel()
        {
            // 快速添加命令
            qucikAddCellCommand = new RelayCommand(SaveQuickAdd);
            addPositionCommand = new RelayCommand(DoAddPosition);
            cancelCommand = new RelayCommand(Cancel);
            SelectAllParSubentryCellSelector = new RelayCommand(OnSelectAllParSubentryCellSelector);
            ContrarySelectParSubentryCellSelector = new RelayCommand(OnContrarySelectParSubentryCellSelector);
        }
        #endregion

        #region Methods

        /// <summary>
        /// 为选中的节点进行PMZL数据加载
        /// </summary>
        public void LoadData(ProjectOperation operation, ProjectTreeNode currentNode)
        {
            // Clearing PView and replacing parts on every call means each load starts with no
            // position view and an empty name list. If no pack file is found, _templateOperation
            // and CommonNodes keep whatever the previous load left, or stay null on the first
            // load.
            this.PView = null;
            parts = new ObservableCollection<string>();
            _projectOperation = operation;
            this.currentNode = currentNode;
            PackFileModel packFile = _projectOperation.GetMappeTemplate(this.currentNode.NodeId);
            if (packFile != null)
            {
                LoadTemplatePack(packFile.File);
                InitSelectTemplateNodes();//显示当前零件明细可以使用的cell
            }
            else
            {
                PmShowBox.ShowConfirmBox(MessageBoxType.Information, StringResource.FindPackFileFail);
            }
        }

        //根据产品文件加载模板化目的指数据
        public string LoadTemplatePack(string templatePath)
        {
            // Each call replaces the previous TemplateOperation; LoadData ignores the string
            // returned by OpenTemplate.
            _templateOperation = new TemplateOperation();
            return _templateOperation.OpenTemplate(templatePath);


        }

        /// <summary>
        /// 根据当前快速标注的模型进行保存确认
        /// </summary>
        public void SaveQuickAdd()
        {
            // Names and selected nodes must be supplied together. Two selected nodes with no names
            // gives the AddNoComponentCell warning; three names with nothing selected gives
            // NoCellIsNotAddComponent. Both empty passes on to the authority check.
            if (parts.Count == 0)
            {//只选取Cell时校验
                if (CommonNodes != null && CommonNodes.Any(m => m.Selected))
                {
                    PmShowBox.ShowConfirmBox(MessageBoxType.Warning, StringResource.AddNoComponentCell);
                    return;
                }
            }

            if (parts.Count > 0)
            {
                if (CommonNodes == null || !CommonNodes.Any(m => m.Selected))
                {
                    PmShowBox.ShowConfirmBox(MessageBoxType.Warning, StringResource.NoCellIsNotAddComponent);
                    return;
                }
            }



            // On refusal the warning is shown and DialogResultValue is set to true, the same value
            // success sets, without creating anything.
            if (!_projectOperation.CheckQuickNewCellAuthoriy(this.currentNode, this.Parts, _templateOperation, true))
            {
                PmShowBox.ShowConfirmBox(MessageBoxType.Warning, ConfigurationManager.StringResource.CreateCellAuthorityHint);
                DialogResultValue = true; return;
            }

            // The task body immediately marshals onto the dispatcher, so creation runs on the UI
            // thread and SaveQuickAdd returns before it finishes. The continuation runs only if
            // the task faulted; GetBaseException unwraps the AggregateException, and the message
            // is shown through the dispatcher because the continuation is not on the UI thread.
            Task.Factory.StartNew(() => ChangeDoFunctionPlus()).ContinueWith(t =>
            {
                string message = t.Exception.GetBaseException().Message;
                Application.Current.Dispatcher.Invoke((Action)(() => PmShowBox.ShowConfirmBox(MessageBoxType.Warning, message)));
            }, TaskContinuationOptions.OnlyOnFaulted);
           
        } 

         
        
         

        /// <summary>
        /// 取消窗口
        /// </summary>
        public void Cancel()
        {
            DialogResultValue = false;
        }

        /// <summary>
        /// 初始化TreeList树型列表显示的模板化目的指示
        /// </summary> 
        private void InitSelectTemplateNodes()
        {
            // CommonNodes is replaced before the null check, so a null result leaves an empty list
            // rather than the previous node's entries.
            List<ProjectTreeNode> nodes = _projectOperation.GetInspectNodes(currentNode.NodeId);
            CommonNodes = new ObservableCollection<SelectableTreeNode>();
            if (nodes == null)
            {
                return;
            }
            // Only nodes from the current node's project are kept, sorted by OrderId through a
            // cast to TreeNode, which throws if an item is not a TreeNode.
            nodes.Where(item => item.ProjectId == currentNode.ProjectId).OrderBy(m => ((TreeNode)m).OrderId ).ToList().ForEach(item => CommonNodes.Add(new SelectableTreeNode(item)));
        }

        /// <summary>
        /// 新增零部件
        /// </summary>
        private void DoAddPosition()
        {
            // Opens PositionAddView as a modal dialog owned by View. AddContent receives this same
            // Parts instance, so names the dialog adds appear here directly.
            PositionAddView view = WindowsLoadManager.CreateWindow<PositionAddView>(View);
            var pViewModel = view.DataContext as PositionAddViewModel;
            pViewModel.LoadPositionTypeList();
            pViewModel.AddContent = this.Parts;//传入Cell创建对象
            if ((bool)view.ShowDialog())
            {
                // Asks the subscriber to open the position view when none exists yet.
                if (PView == null && OpenPView != null)
                {
                    OpenPView(this, null);
                }
                // The refresh needs both ids to be non-negative and is skipped when no handler set
                // PView; the success message is shown either way.
                if (pViewModel.PositionNodeId > -1 && pViewModel.PositionNodeParentId > -1)
                {
                    PView?.ViewModel.LoadComponentRefresh(pViewModel.PositionNodeId, pViewModel.PositionNodeParentId);
                }
                PmShowBox.ShowConfirmBox(MessageBoxType.Success, StringResource.NewPartSuccess);
            }
        }

        /// <summary>
        /// 添加快速新增子项
        /// </summary>
        /// <param name="parts"></param>
        public void AddCellCreatedContent(List<string> parts)
        {
            // A null list is ignored; names are appended to the existing collection with
            // duplicates kept, which requires LoadData to have created it first.
            if (parts != null)
            {
                parts.ForEach(item => this.Parts.Add(item));
                RaisePropertyChanged("Parts");
            }
        }

        /// <summary>
        /// 全选Cell选择
        /// </summary>
        private void OnSelectAllParSubentryCellSelector()
        {
            if (this.CommonNodes == null)
            {
                return;
            }
            // ForEach here is the DevExpress.Mvvm.Native extension over the collection.
            this.CommonNodes.ForEach(m => m.Selected = true);
        }


        /// <summary>
        /// 反选
        /// </summary>
        private void OnContrarySelectParSubentryCellSelector()
        {
            if (this.CommonNodes == null)
            {
                return;
            }
            // Flips each node individually, so with three nodes where only the first is ticked,
            // the result has the other two ticked.
            this.CommonNodes.ForEach(m => m.Selected = !m.Selected);
        }

        private void ChangeDoFunctionPlus()
        {
            // Any exception thrown inside this delegate passes back through Invoke and faults the
            // task, which triggers the warning continuation in SaveQuickAdd; the finally block
            // closes the waiting view either way.
            Application.Current.Dispatcher.Invoke((Action)delegate
            {
                WaitingView.Show(string.Format("{0}New...", StringResource.SelecteBulider + StringResource.Cell));

                try
                {
                    string lastId = string.Empty;
                    TreeListNode rootNode = null;
                    // For every name, the current node's inspect nodes are queried again and
                    // filtered to ParSubentryNode entries whose NodeId is ticked in CommonNodes.
                    // With two names and three ticked nodes this makes up to six QuickAddCell
                    // calls.
                    for (int count = 0; count < parts.Count; count++)
                    {
                        _projectOperation.ProjectMge.GetInspectNodes(currentNode.NodeId).Where(m => m.TypeId == NodeTypes.ParSubentryNode).ToList().Where(it => CommonNodes.Count(com => com.Selected && com.Node.NodeId == it.NodeId) > 0).ToList().ForEach(item =>
                                                    {//遍历指定节点Context进行生成
                                                        // Fetches every child node of the ticked node; a
                                                        // null result is treated as an empty list.
                                                        DbProjectNodes[] result = _projectOperation.ProjectMge.NodesMge.GetAllCldNodesByNodeIdDbHelper(item.NodeId.ToString());
                                                        List<DbProjectNodes> nodes = result == null ? null : result.ToList();
                                                        nodes = nodes ?? new List<DbProjectNodes>();
                                                        // Of the direct ParSubentryPartNode children, the
                                                        // one with the lowest OrderId is chosen, the first
                                                        // one on ties; a ticked node with no such child is
                                                        // skipped silently.
                                                        List<DbProjectNodes> parSubentryPartNodes = nodes.Where(it => it.ParentId == item.NodeId && it.TypeId == NodeTypes.ParSubentryPartNode).ToList();
                                                        var i = parSubentryPartNodes.Where(it => it.OrderId == parSubentryPartNodes.Min(m => m.OrderId)).FirstOrDefault();
                                                        if (i != null)//将Cell创建并MappeTemplate
                                                        {//加载行为，最终通过TV控件进行操作行为
                                                            // An empty returned id means nothing is located.
                                                            // rootNode keeps only the last node that LocateNode
                                                            // found, across all names and ticked nodes.
                                                            lastId = _projectOperation.QuickAddCell(i.NodeId, i.ParentId, this.parts[count]);
                                                            if (lastId != string.Empty)
                                                            {
                                                                ProjectTreeNode projectNode = _projectOperation.GetProjectNode(lastId);
                                                                var node = _projectOperation.LocateNode(projectNode, false);
                                                                if (node != null)
                                                                {
                                                                    rootNode = node;
                                                                }
                                                            }
                                                        }
                                                    }
                                             );
                    }

                    // rootNode may still be null here if nothing was created. DialogResultValue
                    // becomes true whenever the loop completes without an exception, even if no
                    // cell was added.
                    _projectOperation.FocusedNode(rootNode);
                    DialogResultValue = true;

                }
                finally
                {
                    WaitingView.Close();
                }

            });
        }


        #endregion
    }
}
