/*
 * Keeps a list of case examples for a template tree node and drives how the selected example is
 * shown. Examples for CurrentTemplateId and for a given node id are loaded into an observable
 * list. The OpenExampleCell event tells a listener which example file to open, and MvvmLight
 * messages load that file and size its container. Adding an example copies the selected project
 * node's data file to a new GUID-named example file and registers it through TemplateOperation.
 * Copying an example goes the other way: it overwrites the node's data file and marks the node for
 * restore inside a transaction. Callers set CurrentProjectNode, CurrentTemplateNode,
 * CurrentTemplateId and Control before use, then call Register so that rename and selection
 * messages reach ExamplateModify and RefreshCurrentItem; Unregister removes those handlers.
 */
using DevExpress.Xpf.Grid;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using VeldeVo.ZL.Bussiness;
using VeldeVo.ZL.Bussiness.Message;
using VeldeVo.ZL.Entity.Constant;
using VeldeVo.ZL.Entity.Entities.Project;
using VeldeVo.ZL.Entity.Entities.Template;
using VeldeVo.ZL.Entity.Enum;
using VeldeVo.ZL.GARTEREL.Bussiness;
using VeldeVo.ZL.GARTEREL.Bussiness.ContextMenu;
using VeldeVo.ZL.Service.TreeListOper;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using System.Threading;
using TemplateOperation = VeldeVo.ZL.Bussiness.TemplateOperation;

namespace VeldeVo.ZL.GARTEREL.ViewModels
{
    public class ExampleListViewModel : PMBaseViewModel, IMessageRegistor
    {
        #region 常规案例打开cell事件处理
        /// <summary>
        /// 打开案例模板事件参数
        /// </summary>
        public class OpenExampleCellEventArgs
        {
            private readonly string _file;
            private readonly DbTemplateExample _model;

            /// <summary>
            /// Either argument may be null: an empty list raises the event with both null, and a
            /// missing example file raises it with a null File and the chosen model.
            /// </summary>
            public OpenExampleCellEventArgs(string file, DbTemplateExample model) {
                _file = file;
                _model = model;
            }

            public string File => _file;

            public DbTemplateExample Model => _model;
        }

        /// <summary>
        /// 案例模板打开事件处理器
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public delegate void OpenExampleCellEventHandler(object sender, OpenExampleCellEventArgs e);

        /// <summary>
        /// 案例模板打开事件
        /// </summary>
        public event OpenExampleCellEventHandler OpenExampleCell;
        #endregion

        /// <summary>
        /// Grid whose focused row RefreshCurrentItem reads and DoExampleAdd moves; the Control
        /// setter also hands it to the context menu.
        /// </summary>
        private DevExpress.Xpf.Grid.TreeListControl _control;
        /// <summary>
        /// Context menu shared with this view model; it gets the same ExampleList and Control
        /// instances and, on each right-click, the current nodes and operations.
        /// </summary>
        private ExampleContextMenu _exampleContextMenu;
        private ObservableCollection<DbTemplateExample> _exampleList;
        private DbTemplateExample _currentItem;
        private TemplateOperation _templateOpetation;
        private ProjectOperation _projectOpetation;
        private TemplateTreeNode _curTemplateNode;
        private ProjectTreeNode _curProjectNode;
        /// <summary>
        /// While true, add and copy stop with a message box, and the mouse-down handler does
        /// nothing.
        /// </summary>
        private bool _isDemPreviewMode = false;
        private VeldeVo.ZL.Library.IO.FileCopier _copier;
        /// <summary>
        /// Guid.Empty means no template is selected, so DoExampleAdd returns at once and
        /// LoadExampleByNodeId skips the template lookup.
        /// </summary>
        private Guid _curTemplateId;
        public ICommand ExampleAdd { get;  set; }
        public ICommand ExampleCopy { get; set; }
        public ICommand ExampleView { get; set; }
        public ICommand TreeNodeMouseDown { get; private set; }
        public ICommand MouseDoubleClickCommand { get; set; }

        public VeldeVo.ZL.Bussiness.TemplateOperation TemplateOperation
        {
            get { return _templateOpetation; }
            set { _templateOpetation = value; }
        }

        public VeldeVo.ZL.Bussiness.ProjectOperation ProjectOperation
        {
            get { return _projectOpetation; }
            set { _projectOpetation = value; }
        }

        public VeldeVo.ZL.Service.TreeListOper.TemplateTreeNode CurrentTemplateNode
        {
            get { return _curTemplateNode; }
            set { _curTemplateNode = value; }
        }

        public VeldeVo.ZL.Service.TreeListOper.ProjectTreeNode CurrentProjectNode
        {
            get { return _curProjectNode; }
            set { _curProjectNode = value; }
        }

        public ObservableCollection<VeldeVo.ZL.Entity.Entities.Template.DbTemplateExample> ExampleList
        {
            get { return _exampleList; }
            set
            {
                // The same collection goes to the context menu so menu actions work on the rows
                // that are shown; assigning the same instance again still raises PropertyChanged,
                // which ExamplateModify uses to refresh bindings.
                _exampleList = value;
                if (_exampleContextMenu != null)
                {
                    _exampleContextMenu.ExampleList = value;
                }
                RaisePropertyChanged("ExampleList");
            }
        }
        public VeldeVo.ZL.Entity.Entities.Template.DbTemplateExample CurrentItem
        {
            get { return _currentItem; }
            set
            {
                // A non-null item sends a load message straight away through DispalyExample; null
                // sends nothing, which is why RefreshCurrentItem handles that case itself.
                _currentItem = value;
                if (_currentItem != null)
                {
                    DispalyExample();
                }
                RaisePropertyChanged("CurrentItem");
            }
        }
        public DevExpress.Xpf.Grid.TreeListControl Control
        {
            get { return _control; }
            set
            {
                // Keeps the context menu pointed at the same grid, even when the control is
                // replaced after the menu was built.
                _control = value;
                if (_exampleContextMenu != null)
                {
                    _exampleContextMenu.Control = value;
                }
            }
        }

        public bool IsDemPreviewMode
        {
            get { return _isDemPreviewMode; }
            set { _isDemPreviewMode = value; }
        }

        protected VeldeVo.ZL.Library.IO.FileCopier Copier
        {
            get { return _copier; }
            private set { _copier = value; }
        }

        public Guid CurrentTemplateId
        {
            get { return _curTemplateId; }
            set { _curTemplateId = value; }
        }

        /// <summary>
        /// The order matters: the helpers must exist before commands are bound, and both must exist
        /// before the first load. At this point CurrentTemplateNode is null, so the load only
        /// installs an empty list; its empty-list event has no subscribers yet.
        /// </summary>
        public ExampleListViewModel()
        {
            _curTemplateId = Guid.Empty;

            CreateEntityClass();

            CreateCommand();

            LoadExampleByNodeId(CurrentTemplateId);
        }

        /// <summary>
        /// 创建实体
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CreateEntityClass()
        {
            // Assigned to the field directly, bypassing the setter; the context menu receives the
            // list the first time the ExampleList setter runs, which is the load at the end of the
            // constructor.
            _exampleList = new ObservableCollection<DbTemplateExample>();
            _exampleContextMenu = new ExampleContextMenu();
            // During construction these properties are always null, so all three are created here.
            // ProjectOperation comes from the shared ProjectService instance, while
            // TemplateOperation and Copier belong to this view model.
            if (ProjectOperation == null)
            {
                ProjectOperation = ProjectService.Instance.ProjectOpetation;
            }
            if (TemplateOperation == null)
            {
                TemplateOperation = new TemplateOperation();
            }
            if (Copier == null)
            {
                Copier = new VeldeVo.ZL.Library.IO.FileCopier();
            }
        }

        /// <summary>
        /// 创建命令
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CreateCommand()
        {
            ExampleAdd = new RelayCommand(DoExampleAdd);
            ExampleCopy = new RelayCommand(DoExampleCopy);
            ExampleView = new RelayCommand(DoExampleView);
            // The mouse commands take the WPF MouseButtonEventArgs, so the view must pass the
            // event args as the command parameter.
            TreeNodeMouseDown = new RelayCommand<MouseButtonEventArgs>(OnTreeNodeMouseDown);
            MouseDoubleClickCommand = new RelayCommand<MouseButtonEventArgs>(OnMouseDoubleClick);
        }

        /// <summary>
        /// 根据节点ID加载案例
        /// </summary>
        /// <param name="nodeId"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void LoadExampleByNodeId(Guid nodeId)
        {
            // The setter replaces the whole list, which also updates bindings and the context
            // menu. Examples for CurrentTemplateId are added first, then those for nodeId. Both
            // lookups need CurrentTemplateNode, whose UserTemplateMge is the store being queried.
            ExampleList = new ObservableCollection<DbTemplateExample>();
            if (CurrentTemplateNode != null)
            {
                if (CurrentTemplateId != Guid.Empty)
                {
                    var exampleList = TemplateOperation?.GetExamplePath(CurrentTemplateNode.UserTemplateMge, CurrentTemplateId.ToString());
                    if(exampleList != null)
                    {
                        foreach (var example in exampleList)
                        {
                            ExampleList.Add(example);
                        }
                    }
                }                
            }
            // The constructor passes Guid.Empty, so only the CurrentTemplateId part can add rows
            // then, and only once a template node is set.
            if (nodeId != Guid.Empty && CurrentTemplateNode != null)
            {
                var exampleList = TemplateOperation?.GetExamplePath(CurrentTemplateNode.UserTemplateMge, nodeId.ToString());
                if (exampleList != null)
                {
                    foreach (var example in exampleList)
                    {
                        ExampleList.Add(example);
                    }
                }
            }

            // With no rows, the listener gets null file and model so it can clear what it is
            // showing.
            if(ExampleList.Count == 0)
            {
                OpenExampleCell?.Invoke(this, new OpenExampleCellEventArgs(null, null));
            }
        }

        /// <summary>
        /// 设置当前项目节点模板
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetCurrentTemplateNode()
        {
            // Without a loaded project or a selected project node, CurrentTemplateNode is left
            // unchanged.
            if (ProjectOperation.ProjectMge == null || CurrentProjectNode == null)
            {
                return;
            }
            // The stored project node is looked up by id to read its TemplateId and PackId. If no
            // node is found, nothing changes; if TemplateOperation is null, CurrentTemplateNode
            // becomes null.
            var projNode = ProjectOperation.ProjectMge.NodesMge.GetProjectNodeById(CurrentProjectNode.Id.ToString());
            if(projNode != null)
            {
                CurrentTemplateNode = TemplateOperation?.GetTemplateTreeNodeById(projNode.TemplateId, projNode.PackId);
            }
        }

        /// <summary>
        /// 打开案例模板
        /// </summary>
        /// <param name="currentItem"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void LoadExampleCell(DbTemplateExample currentItem)
        {
            // There are four outcomes. If the file exists and the template node is a topic or
            // template-type file, the event carries the path. If the file exists but the node has
            // another data type, no event is raised. A missing file or empty path gives a null
            // file with the item. No item or no template node also gives a null file.
            if (currentItem != null && CurrentTemplateNode != null)
            {
                var isExist = false;
                var exampleFile = ProjectOperation.GetExmplateFullPath(currentItem.ExamplePath);
                if (!string.IsNullOrEmpty(exampleFile))
                {
                    if (System.IO.File.Exists(exampleFile))
                    {
                        isExist = true;

                    }
                }
                if (isExist)
                {
                    if (CurrentTemplateNode.DataType == DataTypes.SpecialTemplateTopicFile || CurrentTemplateNode.DataType == DataTypes.SpecialTemplateTemplateTypeFile)
                    {
                        OpenExampleCell?.Invoke(this, new OpenExampleCellEventArgs(exampleFile, currentItem));
                    }
                }
                else
                {
                    OpenExampleCell?.Invoke(this, new OpenExampleCellEventArgs(null, currentItem));
                }

            }
            else
            {
                OpenExampleCell?.Invoke(this, new OpenExampleCellEventArgs(null, currentItem));
            }
        }

        /// <summary>
        /// 修改案例名
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ExamplateModify(ExamplateModifyMessage obj)
        {
            // The example is matched by Id and renamed in place. If none matches, example stays
            // null and LoadExampleCell then raises the event with null file and model.
            var example = _exampleList.FirstOrDefault(i => i.Id == obj.ExampleId);
            if (example != null)
            {
                example.ExampleName = obj.ExampleName;
            }
            // Reassigning the same collection raises PropertyChanged, and RefreshData makes the
            // grid redraw the renamed row.
            ExampleList = _exampleList;
            Control?.RefreshData();
            LoadExampleCell(example);
        }

        /// <summary>
        /// 鼠标双击命令
        /// </summary>
        /// <param name="obj"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnMouseDoubleClick(MouseButtonEventArgs obj)
        {
            // A double-click toggles the example view and also changes the container width, since
            // the default IsChangeExampleWidth is true.
            DoChangedExampleView(this, null);
        }

        /// <summary>
        /// 节点鼠标按下命令
        /// </summary>
        /// <param name="obj"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnTreeNodeMouseDown(MouseButtonEventArgs obj)
        {
            // Passing false keeps this check silent, so a mouse-down in preview mode shows no
            // message box.
            if (CheckPreviewMode(false)) return;

            // Only events raised by a TreeListView are handled; any other source is ignored.
            var treelistView = obj.Source as DevExpress.Xpf.Grid.TreeListView;
            if (treelistView != null)
            {
                var pt = obj.GetPosition(treelistView);
                var curNode = treelistView.FocusedNode;

                //根据事件类型打开相应的上下文菜单
                if (obj.RightButton == MouseButtonState.Pressed)
                {
                    // Hit-testing at the click point attaches the menu only when the click lands
                    // on a row cell, not on empty space or headers.
                    DevExpress.Xpf.Grid.TreeListRowCellHitInfo hi = treelistView.CalcHitInfo(pt);
                    if (hi.InRowCell)
                    {
                        // The menu gets the state current at this click, not the state from when
                        // it was created.
                        _exampleContextMenu.CurNodeId = CurrentTemplateId;
                        _exampleContextMenu.ProjectOperation = ProjectOperation;
                        _exampleContextMenu.TemplateOperation = TemplateOperation;
                        _exampleContextMenu.CurrentTemplateNode = CurrentTemplateNode;
                        _exampleContextMenu.Control = Control;
                        _exampleContextMenu.CurNode = curNode;
                        _exampleContextMenu.SetExampleOperationMenuVisibility(NodeMenuType.None);
                        treelistView.DataControl.ContextMenu = _exampleContextMenu.ExampleOperationMenu;
                    }
                    else
                    {
                        // Clicking outside a cell removes the menu and clears its node, so no menu
                        // acts on the previously clicked row.
                        treelistView.DataControl.ContextMenu = null;
                        _exampleContextMenu.CurNode = null;
                    }
                }
                else
                {
                    // Any other button clears the menu's node id.
                    _exampleContextMenu.CurNodeId = Guid.Empty;
                }
            }
        }

        /// <summary>
        /// 检查是否是预览模式
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool CheckPreviewMode( bool isShowMeg = true )
        {
            // Returns true in preview mode. isShowMeg chooses whether the user sees why: add and
            // copy show a box, mouse-down does not.
            if (IsDemPreviewMode)
            {
                if (isShowMeg)
                {
                    PmShowBox.ShowConfirmBox(MessageBoxType.Question, "当前项目是预览模式，无法添加或删除案例！");
                }                
                return true;
            }
            return false;
        }

        /// <summary>
        /// 根据树节点加载案例
        /// </summary>
        /// <param name="node"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void LoadExampleByNode(TreeListNode node)
        {
            // A node whose Content is not a DbTemplateExample sets CurrentItem to null, and then
            // no load message is sent.
            if (node == null) return;

            var model = node.Content as DbTemplateExample;

            CurrentItem = model as DbTemplateExample;
        }

        /// <summary>
        /// 刷新样式
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RefreshCurrentItem(string obj)
        {
            // Handler for SetCurrentExamplateToken; the string payload is not used. Control.View
            // is read without a null check, so Control must be set before this message arrives.
            var selectNode = Control.View.FocusedNode;
            this.CurrentItem = selectNode != null ? selectNode.Content as DbTemplateExample : null;
            // With nothing focused, CurrentItem becomes null and its setter sends nothing, so an
            // empty FilePath is sent here to clear the example pane.
            if (selectNode == null)
            {
                DispalyExample(true);
            }
        }

        /// <summary>
        /// 添加案例
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DoExampleAdd()
        {
            // A missing template id or template node returns silently; only preview mode shows a
            // message.
            if (CurrentTemplateId == Guid.Empty || CheckPreviewMode() || CurrentTemplateNode == null) return;

            // The project node needs a DataId, because its data file is the source of the new
            // example.
            if (CurrentProjectNode == null || CurrentProjectNode.DataId == Guid.Empty)
            {
                PmShowBox.ShowConfirmBox(MessageBoxType.Question, "无法添加树节点数据案例，请选中树节点后再添加");
                return;
            }
            try
            {      
                string newTemplateId = null;
                var meg = new EditProjectNodeFileMessage()
                {
                    CurrentNode = CurrentProjectNode
                };
                // MvvmLight's Send runs handlers synchronously, so a save handler for this node
                // finishes before its data file is read below.
                GalaSoft.MvvmLight.Messaging.Messenger.Default.Send(meg, Constant.MessageTokens.SaveProjectNodeFileToken);
                if (ExampleList == null)
                {
                    ExampleList = new ObservableCollection<DbTemplateExample>();
                }
                // New examples are numbered after the current count and named by date. For
                // example, with 3 rows the order id is 4 and the name is the day's date followed
                // by _4.
                int exampleOrderId = ExampleList.Count() + 1;
                var exampleName = $"{DateTime.Now.ToString("yyyy-MM-dd")}_{exampleOrderId}";
                var createUser = ModuleService.Current.CloudService.GetUserInfo().UserName;
                // A fresh GUID string becomes both the example file name resolved by
                // GetExmplateFullPath and the stored ExamplePath.
                var uniqid = string.Format("{0}{1}", Guid.NewGuid().ToString(), "");
                var toPath = ProjectOperation.GetExmplateFullPath(uniqid);
                var templateType = ExamplateType.SpecialTemplate;
                var datapath = VeldeVo.ZL.Service.ProjectOper.GetDataPath(ProjectOperation.ProjectMge.DbFile, CurrentProjectNode.CellPath);
                var isSucess = false;
                // The copy overwrites any existing target. A failed copy is logged, and a missing
                // data file leaves isSucess false; both end in the exception below.
                if(System.IO.File.Exists(datapath))
                {
                    try
                    {
                        System.IO.File.Copy(datapath, toPath, true);
                        isSucess = true;
                    }
                    catch(Exception ex)
                    {
                       VeldeVo.ZL.Core.Log.PmLogFactory.Instance.Error(ex.StackTrace);

                        isSucess = false;
                    }
                }
                if(!isSucess || !System.IO.File.Exists(toPath))
                {
                    throw new Exception("新增案例的数据单元无法获取！");
                }
                // Add returns the new example id; an empty id means nothing was registered, and
                // the method returns without a message.
                newTemplateId = TemplateOperation.Add(CurrentTemplateNode.UserTemplateMge, CurrentTemplateId.ToString(), exampleOrderId, exampleName, uniqid, templateType, createUser);
                if (string.IsNullOrEmpty(newTemplateId)) return;
                // The field is set directly, bypassing the setter, so no load message or
                // PropertyChanged is raised; the CurrentItem getter then returns this new object.
                this._currentItem = new DbTemplateExample
                {
                    Id = newTemplateId,
                    CreateUser = createUser,
                    ExampleName = exampleName,
                    ExamplePath = uniqid,
                    TypeId = (int)templateType,
                    OrderId = exampleOrderId
                };

                // The new example is appended only if no row already has its id.
                if (ExampleList.FirstOrDefault(i => i != null && i.Id == newTemplateId) == null)
                {
                    if (CurrentItem != null)
                    {
                        ExampleList.Add(CurrentItem);
                    }
                }
                if (Control == null) return;
                // Focuses row handle Count - 1, where the appended example sits in the list, and
                // scrolls it into view.
                Control.View.FocusedRowHandle = ExampleList.Count - 1;
                Control.View.ScrollIntoView(Control.View.FocusedRowHandle);
            }
            catch (Exception ex)
            {
                // Every failure here, including the exception thrown for a missing data file,
                // shows the same message box and is passed to SubmitException.
                PmShowBox.ShowConfirmBox(MessageBoxType.Question, "添加案例失败，请查看日志文件！");
                SubmitException(ex);
            }
        }

        /// <summary>
        /// 复制案例
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DoExampleCopy()
        {
            // Copying needs a selected example and a project node with a DataId; preview mode
            // stops it with a message.
            if (CurrentItem == null || CheckPreviewMode()) return;

            if (CurrentProjectNode == null || CurrentProjectNode.DataId==Guid.Empty)
            {
                PmShowBox.ShowConfirmBox(MessageBoxType.Question, "无法复制树节点数据案例，请选中树节点后再复制");
                return;
            }


            // The work is queued on the UI dispatcher at Background priority, so this command
            // returns at once and the body later runs on the UI thread, where Control can be read.
            System.Windows.Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, new Action(
              () =>
              {
                  GalaSoft.MvvmLight.Messaging.Messenger.Default.Send(new WaitViewMessage() { Message = "正在全速回填数据单元，请稍后...", Visible = true }, Constant.MessageTokens.MainViewWaitMessageToken);

                  try
                  {
                      // Before the data file is overwritten, opened files are disposed and the
                      // project root node's document is loaded in place of the current node's; the
                      // finally block loads the current node again.
                      GalaSoft.MvvmLight.Messaging.Messenger.Default.Send(new DisposeOpenedFileMessage(), Constant.MessageTokens.DisposeOpenedFileMessageToken);
                      //load document
                      GalaSoft.MvvmLight.Messaging.Messenger.Default.Send(new LoadDocumentMessage() { Node = ProjectService.Instance.ProjectOpetation.ProjectRootNode.Content as VeldeVo.ZL.Service.TreeListOper.TreeNode, Mode = DocumentEditMode.Documentation, IsChangeDocumentLoadExample = false }, Constant.MessageTokens.LoadDocumentMessageToken);

                      //复制cell
                      string datapath = VeldeVo.ZL.Service.ProjectOper.GetDataPath(CurrentProjectNode.ProjectMge.DbFile, CurrentProjectNode.CellPath);
                      // The example file is the source, and the node's data file is the target it
                      // overwrites.
                      string sourcePath = ProjectOperation.GetExmplateFullPath(CurrentItem?.ExamplePath);
                      bool isSucess = false;
                      if (System.IO.File.Exists(sourcePath))
                      {
                          // There are up to four tries (i from 0 to 3), with a 50 ms sleep after
                          // each failure on the UI thread. For example, two failures then a
                          // success makes three tries and 100 ms of sleeping.
                          int maxRepeatTime = 3;
                          for (int i = 0; i <= maxRepeatTime && !isSucess; i++)
                          {
                              try
                              {
                                  System.IO.File.Copy(sourcePath, datapath, true);
                                  isSucess = true;
                              }
                              catch (Exception)
                              {
                                  isSucess = false;
                                  Thread.Sleep(50);
                              }
                          }
                      }

                      // The node is only marked when the copy succeeded and the data file exists.
                      // If the node can no longer be found, the method returns early, but the
                      // finally block still runs.
                      if (isSucess && System.IO.File.Exists(datapath))
                      {
                          int curRowHandle = Control.View.FocusedRowHandle;

                          var currentNode = ProjectOperation.ProjectMge.NodesMge.GetProjectNodeById(CurrentProjectNode.Id.ToString());
                          if (currentNode == null) return;

                          // These three update types are written for the node between
                          // BeginTransation and Commit; if UpdateDataUpdateType throws, Commit is
                          // skipped and the exception is logged.
                          var updateTypes = new List<DataUpdateType>()
                          {
                               DataUpdateType.Restore,
                               DataUpdateType.RestoreArithmetic,
                               DataUpdateType.CommonData
                          };
                          //回填案例判断是否正常
                          ProjectOperation.ProjectMge.BeginTransation();
                          ProjectOperation.ProjectMge.UpdateDataUpdateType(new[] { currentNode }, updateTypes);
                          ProjectOperation.ProjectMge.Commit();
                      }
                  }
                  catch(Exception ex)
                  {
                     // Unlike add, a failed copy is only logged: the user sees no message box.
                     VeldeVo.ZL.Core.Log.PmLogFactory.Instance.Error(ex.StackTrace);
                  }             
                  finally
                  {
                      // This always runs, so the current node's document is reloaded, the example
                      // window is shown and the wait view is hidden even after an error or the
                      // early return.
                      GalaSoft.MvvmLight.Messaging.Messenger.Default.Send(new LoadDocumentMessage() { Node = CurrentProjectNode, Mode = DocumentEditMode.Documentation, IsChangeDocumentLoadExample = false }, Constant.MessageTokens.LoadDocumentMessageToken);
                      //load dispaly example
                      DisplayExampleWindow();

                      //file load finish
                      GalaSoft.MvvmLight.Messaging.Messenger.Default.Send(new WaitViewMessage() { Message = string.Empty, Visible = false }, Constant.MessageTokens.MainViewWaitMessageToken);
                  }
              }
              ));
        }
        /// <summary>
        /// 显示
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DoExampleView()
        {
            // The view command shows the example without changing the container width.
            DoChangedExampleView(this, null, false);
        }

        /// <summary>
        /// 改变案例预览窗口
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DoChangedExampleView(object sender, EventArgs e, bool IsChangeExampleWidth = true)
        {
            // Without a selected example, the view is left as it is.
            if (CurrentItem == null) return;

            // When the project tree is hidden, the example file is loaded without requesting the
            // window again, because the message below already toggles the layout.
            var isDisplayProjectTreeContainerFlag = MainViewModel.IsDisplayProjectTreeContainer;
            if (!isDisplayProjectTreeContainerFlag)
            {
                DispalyExample(false);
            }

            GalaSoft.MvvmLight.Messaging.IMessenger msger = GalaSoft.MvvmLight.Messaging.Messenger.Default;
            // IsDisplayProjectTree is the inverse of the current flag, so each call toggles
            // between the tree and the example pane, with half cell width requested.
            SetExampleContainerWidthMessage message = new SetExampleContainerWidthMessage()
            {
                Width = !isDisplayProjectTreeContainerFlag ? "" : "",
                IsDisplayProjectTree = !isDisplayProjectTreeContainerFlag,
                IsChangeExampleWidth = IsChangeExampleWidth,
                IsHalfCellWidth = true
            };

            msger.Send(message, Constant.MessageTokens.SetConatinerWidthMessageToken);
        }

        /// <summary>
        /// 加载案例
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DispalyExample(bool isDispaly = true)
        {
            // FilePath is empty when nothing is selected, which clears the pane.
            // IsKeepCurrentDisplay takes the menu's flag, and that flag is reset to false after
            // sending, so a keep request applies to one load only.
            var meg = new LoadExampleOrExplainMessage
            {
                FilePath = CurrentItem != null ? ProjectOperation.GetExmplateFullPath(CurrentItem.ExamplePath) : string.Empty,
                fileType = (CurrentItem != null && CurrentItem.TypeId == Convert.ToInt32(ExamplateType.SpecialTemplate)) ? FileType.SpecialTemplate : FileType.SpecialTemplate,
                IsKeepCurrentDisplay = _exampleContextMenu.IsKeepCurrentDisplayFlag
            };
            GalaSoft.MvvmLight.Messaging.Messenger.Default.Send(meg, Constant.MessageTokens.LoadExampleOrExplainToken);
            if (isDispaly)
            {
                // isDispaly chooses whether the container is also asked to show;
                // DoChangedExampleView passes false because it sends its own layout message.
                DisplayExampleWindow();
            }
            _exampleContextMenu.IsKeepCurrentDisplayFlag = false;
        }

        /// <summary>
        /// 显示案例窗口
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void DisplayExampleWindow()
        {
            // Shows the example container while keeping the project tree's current visibility,
            // because the flag is passed through unchanged.
            var isDisplayProjectTreeContainerFlag = MainViewModel.IsDisplayProjectTreeContainer;

            GalaSoft.MvvmLight.Messaging.Messenger.Default.Send(new SetExampleContainerWidthMessage()
            {
                Width = "",
                IsDisplayProjectTree = isDisplayProjectTreeContainerFlag,
                IsChangeExampleWidth = true
            }, Constant.MessageTokens.SetConatinerWidthMessageToken);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Register()
        {
            // Rename messages go to ExamplateModify and selection-refresh messages go to
            // RefreshCurrentItem; neither handler runs before Register is called.
            GalaSoft.MvvmLight.Messaging.Messenger.Default.Register(this, Constant.MessageTokens.UpdateExamplateNameToken, new Action<ExamplateModifyMessage>(ExamplateModify));
            GalaSoft.MvvmLight.Messaging.Messenger.Default.Register<string>(this, Constant.MessageTokens.SetCurrentExamplateToken, RefreshCurrentItem);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Unregister()
        {
            // Unregister uses the same tokens as Register, so the handlers stop receiving messages
            // once this view model is no longer in use.
            GalaSoft.MvvmLight.Messaging.Messenger.Default.Unregister(this, Constant.MessageTokens.UpdateExamplateNameToken, new Action<ExamplateModifyMessage>(ExamplateModify));
            GalaSoft.MvvmLight.Messaging.Messenger.Default.Unregister<string>(this, Constant.MessageTokens.SetCurrentExamplateToken, RefreshCurrentItem);
        }
    }
}
