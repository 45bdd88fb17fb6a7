/*
 * Handles requests that reach the project tree view model as messages: position windows,
 * safe-score summaries, concrete and cell judging, learning data, architecture editing, planned
 * cell creation and the build bill preview. Most handlers first check that a tree node is selected
 * (_currentNode) and show an alert if not. They then either do the work here or pass the request
 * on through Messenger.Default with a token, leaving the work to whatever receiver is registered
 * for it. The position library and position generator windows are alternatives: opening one closes
 * the other, and each docks to the right of the calling window. Planned cell creation parses a
 * JSON list and shows a modal progress dialog, and that dialog's event starts a background loop
 * that reports back to the UI through the dispatcher.
 */
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Grid.TreeList;
using GalaSoft.MvvmLight.CommandWpf;
using GalaSoft.MvvmLight.Messaging;
using VeldeVo.ZL.Authority;
using VeldeVo.ZL.Core;
using VeldeVo.ZL.Library.CommonParam;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using VeldeVo.ZL.Bussiness;
using VeldeVo.ZL.Core.Observable;
using VeldeVo.ZL.DBSqlite.DbContexts.Template;
using VeldeVo.ZL.Entity.Entities.Project;
using VeldeVo.ZL.GARTEREL.Models;
using VeldeVo.ZL.GARTEREL.Pack;
using VeldeVo.ZL.GARTEREL.Pack.ConfigOper;
using VeldeVo.ZL.GARTEREL.Views;
using VeldeVo.ZL.Service.TreeListOper;
using VeldeVo.ZL.Entity.Constant;
using VeldeVo.ZL.Bussiness.Message;
using VeldeVo.ZL.Objects.Convert;
using VeldeVo.ZL.Service.Configuration;
using VeldeVo.ZL.Bussiness.CellSummary;
using VeldeVo.ZL.GARTEREL.Bussiness.CellDataOper;
using VeldeVo.ZL.Entity.Enum;
using System.Threading.Tasks;
using System.Linq;
using System.Collections.ObjectModel;
using VeldeVo.ZL.Library.IO;
using AutoMapper;
using VeldeVo.ZL.GARTEREL.Bussiness;
using VeldeVo.ZL.Service;
using TemplateOperation = VeldeVo.ZL.Bussiness.TemplateOperation;

namespace VeldeVo.ZL.GARTEREL.ViewModels
{
    public partial class ProjectPackViewModel : PMBaseViewModel, IMessageRegistor, VeldeVo.ZL.Core.Observable.IObserver<PackAuthorityMan>
    {
        #region private window

        /// <summary>
        ///     处理添加部位消息
        /// </summary>
        /// <param name="msg"></param>
        private void SavePositions(SaveArchPositionGeneratorMessage msg)
        {
            // The add-position dialog is created from the caller's window, and its DataContext
            // must be a PositionAddViewModel, otherwise vm is null.
            var control = WindowsLoadManager.CreateWindow<PositionAddView>(msg.curWimdows);
            var vm = (control).DataContext as PositionAddViewModel;
            // Position types are loaded before the parts are assigned, so both are ready when the
            // dialog opens.
            vm.LoadPositionTypeList();
            // The parts are copied into an ObservableCollection so the dialog's bindings get
            // change notifications; msg.Parts must be non-null because List.ForEach is called on
            // it.
            var obparts = new ObservableCollection<string>();
            msg.Parts.ForEach(item => obparts.Add(item));
            vm.AddContent = obparts;

            // ShowDialog returns a nullable bool; only an explicit true (confirmed) continues,
            // while false or null (closed) does nothing.
            if (control.ShowDialog() == true)
            {
                // After a successful add, the position library opens focused on the new node,
                // using the ids the dialog's view model produced.
                OpenPositionView(new ArchPositionLibarayMessage()
                {
                    FocusNodeId = vm.PositionNodeId,
                    FocusParentId = vm.PositionNodeParentId,
                    curWimdows = msg.curWimdows

                });
                PmShowBox.ShowConfirmBox(MessageBoxType.Success, Variable.AddPositionSuccess);
            }

        }

        /// <summary>
        ///     部位库或部位构建窗口选出的部位交给添加部件窗口
        /// </summary>
        private void SetPositionContent(List<string> parts)
        {
            // Selected parts are broadcast on ArchAddPartInfoToken; whichever receiver is
            // registered for that token gets the list, and nothing comes back to this method.
            Messenger.Default.Send(new ArchPositionInfoMessage { ListParts = parts }, Constant.MessageTokens.ArchAddPartInfoToken);
        }

        private void SetPositionGeneratorContent(List<string> parts)
        {
            // The generator's selections go through the same broadcast as the library's.
            SetPositionContent(parts);
        }

        /// <summary>
        ///     处理查看部位消息
        /// </summary>
        /// <param name="msg"></param>
        private void OpenPositionView(ArchPositionLibarayMessage msg)
        {
            // Opening the library closes the generator window for the same caller, so only one of
            // the two side windows is open at a time.
            var control = PositionView.Instance(msg.curWimdows);
            var controlGenerator = PositionGeneratorView.Instance(msg.curWimdows);
            controlGenerator.Close();
            control.Init();

            PositionViewModel vm = control.DataContext as PositionViewModel;

            // Parts picked in the library come back through SetPositionContent and are forwarded
            // on.
            vm.DoSetPositionContent += SetPositionContent;

            // The tree and prefix editor controls are handed to the view model before
            // LoadComponent, which works on them.
            vm.TreeListControl = control.TlcPositionControl;
            vm.ListBoxEdit = control.EdtPositionPre;

            vm.LoadComponent();

            // -1 marks "no focus". Both ids must be valid to refocus: FocusNodeId 12 with
            // FocusParentId -1 skips the refocus.
            if (msg.FocusNodeId > -1 && msg.FocusParentId > -1)
            {
                control.ViewModel.LoadComponentRefresh(msg.FocusNodeId, msg.FocusParentId);
            }

            // The window is shown before it is positioned so that its ActualWidth is already
            // measured.
            control.Show();
            // This runs only while the caller is still centred on its owner. The caller moves left
            // by half the side window's width and switches to Manual so the shift is not repeated.
            // Example: caller Left 400, side window width 300, caller becomes Left 250.
            if (msg.curWimdows.WindowStartupLocation == WindowStartupLocation.CenterOwner)
            {
                msg.curWimdows.Left = msg.curWimdows.Left -(control.ActualWidth / 2);
                msg.curWimdows.WindowStartupLocation = WindowStartupLocation.Manual;
            }

            // The side window docks against the caller's right edge, top-aligned: with the caller
            // at 250 and 500 wide, it lands at Left 750.
            control.Left = msg.curWimdows.Left + msg.curWimdows.ActualWidth;
            control.Top = msg.curWimdows.Top;
        }

        /// <summary>
        ///     处理部位构建消息
        /// </summary>
        /// <param name="msg"></param>
        public void OpenPositionGeneratorView(ArchPositionGeneratorMessage msg)
        {
            // Mirrors OpenPositionView, but closes the library window instead of the generator.
            var control = PositionGeneratorView.Instance(msg.curWimdows);
            var controlCell = PositionView.Instance(msg.curWimdows);
            controlCell.Close();
            control.Init();

            var vm = control.DataContext as PositionGeneratorViewModel;

            // Generator results are routed through SetPositionGeneratorContent to the same
            // add-part token.
            vm.DoSetPositionGeneratorContent += SetPositionGeneratorContent;

            vm.TreeListControl = control.TlcComponentControl;

            // The floor and axis prefix editors must be set before LoadComponent uses them.
            vm.EdtFloorPre = control.EdtFloorPre;
            vm.EdtAxisPre = control.EdtAxisPre;
            vm.LoadComponent();

            control.Show();
            if (msg.curWimdows.WindowStartupLocation == WindowStartupLocation.CenterOwner)
            {
                msg.curWimdows.Left = msg.curWimdows.Left - (control.ActualWidth / 2);
                msg.curWimdows.WindowStartupLocation = WindowStartupLocation.Manual;
            }
            // Uses the same right-edge docking as the library window, after the same one-time
            // shift of the caller.
            control.Left = msg.curWimdows.Left+ msg.curWimdows.ActualWidth;
            control.Top = msg.curWimdows.Top;
        }


        /// <summary>
        ///  监听汇总安心鉴定分数选项消息
        /// </summary>
        /// <param name="msg"></param>
        public void SafeScoreSummary(string msg)
        {
            if (_currentNode == null)
            {
                PmShowBox.ShowConfirmBox(MessageBoxType.Alert, Variable.TreeViewNodeIsNotExists);
                return;
            }

            // A project node summarises each child build in turn; a build node summarises itself;
            // any other node type does nothing.
            if (_currentNode.TypeId == (int)DbPackType.Project)
            {
                var subnode = this._projectOperation.GetChildNodes(this._currentNode);
                // A project with an empty child list stops with an alert instead of sending
                // nothing.
                if (subnode != null && subnode.Count <= 0)
                {
                    PmShowBox.ShowConfirmBox(MessageBoxType.Alert, Variable.ProjectHasNotAnyBuilds);
                    return;
                }

                // Each build is summarised separately, so the wait overlay and a
                // SafeScoreSummaryMessage appear once per build.
                foreach (var node in subnode)
                {
                    SummarySafeScoreCell(node);
                }
            }
            else if(_currentNode.TypeId == (int)DbPackType.Build)
            {
                SummarySafeScoreCell(_currentNode);
            }
        }

        /// <summary>
        /// 列表回退构件的安心鉴定分数
        /// </summary>
        /// <param name="node"></param>
        private void SummarySafeScoreCell(ProjectTreeNode node)
        {
            // The wait overlay is shown before the cells are read, and the finally block hides it
            // even if reading throws.
            Messenger.Default.Send(new VeldeVo.ZL.Bussiness.Message.WaitViewMessage() { Message = Variable.TempOperSafescoreOfCells,Visible = true }, Constant.MessageTokens.MainViewWaitMessageToken);
            try
            {
                // The cells to score are looked up by the node's name and its template id.
                var cellsEntity = this._projectOperation.GetSafeScoreCells(node.NodeName, node.TemplateId);

                // Scores are grouped by InsideName: two successful cells both named "A" give the
                // key "A" with a two-item list.
                Dictionary<string, List<SummarySafeJudgeDto>> dicScores = new Dictionary<string, List<SummarySafeJudgeDto>>(); ;

                foreach (var item in cellsEntity)
                {
                    // Cells with no file path are skipped entirely.
                    if (!string.IsNullOrEmpty(item.CellPath))
                    {
                        // Each cell file is opened from the project's database file plus the
                        // cell's path.
                        ICellOper cell = CellOperFactory.GetCellOper(node.ProjectMge.DbFile, item.CellPath);

                        // The entity is mapped to a tree node to get the DataId that keys the
                        // cell's configuration.
                        var treeNode = Mapper.Map<DbProjectTreeNode, ProjectTreeNode>(item);

                        CellConfigOperation cot = new CellConfigOperation(cell.PmPack, treeNode.DataId.ToString());
                        bool isSuccess = false;

                        // When isSuccess is false the returned summary is ignored and the cell
                        // adds nothing to the dictionary.
                        var summary = cot.GetSafeFullScore(out isSuccess);

                        if (isSuccess)
                        {
                            if (dicScores.Keys.Contains(item.InsideName))
                            {
                                dicScores[item.InsideName].Add(summary);
                            }
                            else
                            {
                                dicScores.Add(item.InsideName, new List<SummarySafeJudgeDto>() { summary });
                            }
                        }

                        // The configuration and cell file are released after each cell, before the
                        // next one is opened.
                        cot.Dispose();
                        cell.CloseFile();

                    }
                }
                // The grouped scores are sent with the node even when the dictionary is empty; the
                // receiver on SafeScoreSummaryOperToken does the summarising.
                Messenger.Default.Send(new SafeScoreSummaryMessage() { DicScoresInfo = dicScores, node = node}, Constant.MessageTokens.SafeScoreSummaryOperToken);
            }
            finally
            {
                Messenger.Default.Send(new VeldeVo.ZL.Bussiness.Message.WaitViewMessage() { Message = string.Empty, Visible = false}, Constant.MessageTokens.MainViewWaitMessageToken);
            }

        }

        /// <summary>
        ///  监听混凝土氯离子含量预判消息
        /// </summary>
        /// <param name="msg"></param>
        public void ConcreteJudge(string msg)
        {
            if (_currentNode == null)
            {
                PmShowBox.ShowConfirmBox(MessageBoxType.Alert, Variable.TreeViewNodeIsNotExists);
                return;
            }
            // Only the selected node is forwarded; the receiver on ConcreteJudgeToken does the
            // judging.
            ConcreteJudgeMessage message = new ConcreteJudgeMessage();
            message.CurNode = _currentNode;
            Messenger.Default.Send<ConcreteJudgeMessage>(message, Constant.MessageTokens.ConcreteJudgeToken);
        }

        /// <summary>
        /// 编辑构件架构消息
        /// </summary>
        /// <param name="msg"></param>
        private void ModifyArchiteturePart(ArchitetureModifyMessage msg)
        {
            // The naming dialog is prefilled with the current part name and two tip texts, and
            // Topmost keeps it above the other windows.
            var control = WindowsLoadManager.CreateWindow<SetName>(new object[] { msg.PartName, Variable.EditArchitetureTip, Variable.EditCellArchitetureTip });
            control.Topmost = true;
            if (control.ShowDialog() == true)
            {
                // On confirm, the edited text is sent with the original PartId to the
                // UpdateArchitetureNameToken receiver. On cancel nothing is sent.
                var result = control.TextContext.Text;
                Messenger.Default.Send<ArchitetureModifyMessage>(new ArchitetureModifyMessage()
                {
                    PartId = msg.PartId,
                    PartName = result
                }, Constant.MessageTokens.UpdateArchitetureNameToken);
            }
        }

        /// <summary>
        /// 处理定工期消息
        /// </summary>
        /// <param name="msg"></param>
        public void VarSet(string msg)
        {
            if (_currentNode == null)
            {
                PmShowBox.ShowConfirmBox(MessageBoxType.Alert, Variable.TreeViewNodeIsNotExists);
                return;
            }

            // The payload is null; the token alone tells the receiver to open the duration
            // setting.
            Messenger.Default.Send<String>(null, Constant.MessageTokens.VarSetOperToken);
        }
        /// <summary>
        /// 处理构建参考学习消息操作
        /// </summary>
        /// <param name="msg"></param>
        public void CreateLearningData(CreateLearningDataMessage msg)
        {
            // A null message is ignored.
            if (msg != null)
            {
                // A selected node is required only for the interactive path; delayed loading works
                // from msg.NodeId.
                if (_currentNode == null && !msg.IsDelayedLoad)
                {
                    PmShowBox.ShowConfirmBox(MessageBoxType.Alert, Variable.TreeViewNodeIsNotExists);
                    return;
                }

                TemplateTreeNode tempNode;
                if (msg.IsDelayedLoad)
                {
                    // On delayed load the template guid comes from the node id. A null guid gives
                    // a null template node, and so does a null _templateOperation, because of the
                    // ?. operator.
                    string tempGuid = this._projectOperation.GetMappeTemplateGuid(msg.NodeId);

                    if (tempGuid == null)
                        tempNode = null;
                    else
                        tempNode =this._templateOperation?.GetTemplateTreeNodeByTypeId((int) DbPackType.TemplateBuild, tempGuid);
                }
                else
                {
                    // Interactive calls take the template from the selected node's
                    // TemplatePackGuid.
                    tempNode = this._templateOperation?.GetTemplateTreeNodeByTypeId((int)DbPackType.TemplateBuild, _currentNode.TemplatePackGuid);
                }

                JudgeCellMessage judgeCellMessage;
                // 构件信息自动加载
                if (msg.IsDelayedLoad)
                {
                    // Delayed load is handled right here, with the message's cell pack and
                    // IsCellRightKey false; no message is sent, and CurNode may be null.
                    judgeCellMessage = new JudgeCellMessage()
                    {
                        IsCellRightKey = false,
                        TempNode = tempNode,
                        Msg = msg,
                        CurNode = _currentNode
                    };
                    CellLearningDataOper oper = new CellLearningDataOper(msg.PMCellPack);
                    oper.CreateLearnData(judgeCellMessage);
                    return;
                }

                // The interactive path hands the work to the receiver on LearningDataOperToken.
                judgeCellMessage = new JudgeCellMessage()
                {
                    CurNode = _currentNode,
                    TempNode = tempNode,
                    Msg = msg
                };

                Messenger.Default.Send(judgeCellMessage, Constant.MessageTokens.LearningDataOperToken);
            }
        }

        /// <summary>
        ///     监听该节点是否拥有预判构件
        /// </summary>
        /// <param name="msg"></param>
        public void JudgeCellToken(string msg)
        {
            if (_currentNode == null)
            {
                PmShowBox.ShowConfirmBox(MessageBoxType.Alert, Variable.TreeViewNodeIsNotExists);
                return;
            }

            // The template node may be null here and is passed on as it is; unlike BuildOriginal,
            // there is no alert.
            TemplateTreeNode tempNode = this._templateOperation?.GetTemplateTreeNodeByTypeId((int)DbPackType.TemplateBuild, _currentNode.TemplatePackGuid);

            JudgeCellMessage judgeCellMessage = new JudgeCellMessage()
            {
                CurNode = _currentNode,
                TempNode = tempNode
            };

            Messenger.Default.Send(judgeCellMessage, Constant.MessageTokens.JudgeCellOperToken);
        }

        /// <summary>数据架构实例</summary>
        private Architeture ArchitetureInstance
        {
            get
            {
                // The architecture object is created on first access from the configured folder
                // and reused after that.
                if (this._architeture == null)
                {
                    this._architeture = new Architeture(Variable.ArchitectureFloder);
                }
                return this._architeture;
            }
        }

        /// <summary>
        /// 监听编辑
        /// </summary>
        /// <param name="message"></param>
        public void EditArchiteture(EditArchitetureMessage message)
        {
            if (this._currentNode == null)
            {
                PmShowBox.ShowConfirmBox(MessageBoxType.Alert, Variable.TreeViewNodeIsNotExists);
                return;
            }
            // When architecture editing is not supported, an alert is built by formatting
            // NotInDevelopment with a newline and the configured telephone number.
            if (this.ArchitetureInstance.Support)
            {
                string mappeGuid = this._projectOperation.GetMappeTemplateGuid(this._currentNode.NodeId);
                // The first template pack of the project is used, whether or not it is the
                // default; with no packs nothing happens and no alert is shown.
                var projectTemplatePack = this._currentNode.ProjectMge.TemplatePacksMge.Entities.ToArray();
                if (projectTemplatePack.Length > 0)
                {
                    var templatePack = this._templateOperation.GetTemplateMge(projectTemplatePack.First().PackGuid);
                    this.ArchitetureInstance.EditArchitetureCatalog(this._currentNode.ProjectMge, templatePack);
                }
            }
            else
            {
                PmShowBox.ShowConfirmBox(MessageBoxType.Alert, string.Format(Variable.NotInDevelopment, Environment.NewLine, ConfigurationManager.SoftInfomation.Telephone));
            }
        }

        /// <summary>
        /// 监听编辑计划构建
        /// </summary>
        /// <param name="obj"></param>
        private void PlanCreateCell(EditArchitetureMessage obj)
        {
            if (this._currentNode == null)
            {
                PmShowBox.ShowConfirmBox(MessageBoxType.Alert, Variable.TreeViewNodeIsNotExists);
                return;
            }
            if (this.ArchitetureInstance.Support)
            {
                // Unlike EditArchiteture, only packs flagged IsDefault are considered, and the
                // first of those is used.
                var projectTemplatePack = this._currentNode.ProjectMge.TemplatePacksMge.Get(t => t.IsDefault).ToArray();
                if (projectTemplatePack.Length > 0)
                {
                    var templatePack = this._templateOperation.GetTemplateMge(projectTemplatePack.First().PackGuid);
                    this.ArchitetureInstance.EditPlanCreateCell(this._currentNode.ProjectMge, templatePack);
                }
            }
            else
            {
                PmShowBox.ShowConfirmBox(MessageBoxType.Alert, string.Format(Variable.NotInDevelopment, Environment.NewLine, ConfigurationManager.SoftInfomation.Telephone));
            }
        }

        /// <summary>
        /// 开始创建计划构建
        /// </summary>
        /// <param name="obj"></param>
        private void StartPlanCreateCell(PlanCreateCellMessage obj)
        {
            if (obj != null)
            {
                // The JSON list is parsed; a null result gives a count of 0 through the ?. and ??
                // operators.
                List<PlanCreateCellInfo> list = Converter<List<PlanCreateCellInfo>>.JsonDeserialize(obj.planCreateCellMessage);

                var projectNode = this._projectOperation.GetProjectNode(obj.ProjectId);

                var count = list?.Count ?? 0;

                //打开进度条
                var win = WindowsLoadManager.CreateWindow<PlanCreateCellProgressView>();
                // The progress dialog starts at 0 of count and receives every input it needs
                // before it is shown.
                win.ViewModel.CountMessage = Functions.GetCountMessage(0, count);
                win.ViewModel.MaxProgress = count;
                win.ViewModel.CurProgress = 0;
                win.ViewModel.View = win;
                win.ViewModel.ProjectNode = projectNode;
                win.ViewModel.List = list;
                win.ViewModel.ExcludeSameIsCheck = obj.ExcludeSameIsCheck;
                win.ViewModel.CreatedPSAuditIsCheck = obj.CreatedPSAuditIsCheck;
                // The handler is attached before ShowDialog because the dialog raises the event
                // while it is modal.
                win.ViewModel.PlanCreateCellEvent += new PlanCreateCellProgressEventHandler(DoCreateCell);
                win.ShowDialog();
            }
        }

        /// <summary>
        /// 执行计划构建
        /// </summary>
        private void DoCreateCell(Object sender, PlanCreateCellProgressEventArgs e)
        {
            if (e != null)
            {
                // The loop runs on the thread pool so the modal dialog stays responsive. Passing
                // the token also keeps the task from starting if it was cancelled before it was
                // scheduled.
                Task.Run(() =>
                {
                    //处理传入的实体信息构建
                    foreach (var cell in e.List)
                    {
                        // Cancellation is checked before each cell, so a cancel takes effect after
                        // the current cell finishes.
                        if (e.Cts.Token.IsCancellationRequested)
                            break;
                        // Each cell gets a new CellGeneratorOper built with the project node and
                        // both check flags; its result text is stored in e.Info.
                        var info = new CellGeneratorOper(e.ProjectNode, e.ExcludeSameIsCheck, e.CreatedPSAuditIsCheck).GenerateCell(cell);
                        e.Info = info;
                        // The counter is advanced on the worker thread. The bound view-model
                        // properties are then set through Dispatcher.Invoke, which blocks the
                        // worker until the UI thread has applied them.
                        ++e.CurProgress;
                        PlanCreateCellProgressView View = ((PlanCreateCellProgressView)e.View);
                        View.Dispatcher.Invoke(new Action(delegate
                        {
                            View.ViewModel.CurProgress = e.CurProgress;
                            View.ViewModel.CountMessage = Functions.GetCountMessage(e.CurProgress, e.MaxProgress);
                            // string.Copy gives the title its own string instance, separate from
                            // e.Info.
                            View.ViewModel.TitleMessage = string.Copy(e.Info);
                        }));
                    }
                },e.Cts.Token);
            }
        }

        #endregion private window

        #region protect window

        /// <summary>
        /// 监听构建工料单预览
        /// </summary>
        /// <param name="msg"></param>
        public void BuildOriginal(string msg)
        {
            OriginalMessage originalMessage = new OriginalMessage();
            if (_currentNode == null)
            {
                PmShowBox.ShowConfirmBox(MessageBoxType.Alert, Variable.TreeViewNodeIsNotExists);
                return;
            }

            // Unlike JudgeCellToken, a missing template build node stops here with an alert.
            var tempNode = this._templateOperation?.GetTemplateTreeNodeByTypeId((int)DbPackType.TemplateBuild, _currentNode.TemplatePackGuid);
            if (tempNode == null)
            {
                PmShowBox.ShowConfirmBox(MessageBoxType.Alert, Variable.NotHasMappeTempBuildCell);
                return;
            }

            originalMessage.tempNode = tempNode;
            originalMessage.CurNode = _currentNode;
            Messenger.Default.Send<OriginalMessage>(originalMessage, Constant.MessageTokens.ShowBuildOriginalMessageToken);
        }
        #endregion protect window

        #region 构造函数

        public ProjectPackViewModel() : base()
        {
            // The commands are created before the operations objects; the handlers they bind read
            // those fields only when invoked.
            _isContrastEnable = true;
            CreateCommands();
            _projectOperation = new ProjectOperation();
            _templateOperation = new TemplateOperation();
            _currentNode = null;
            DisplayRightKeyMenu = VeldeVo.ZL.GARTEREL.Models.ProjectRightKeyDisplayModel.Instance;
            _copier = new FileCopier();
            // The move context menu shares the same ProjectOperation instance as the rest of the
            // view model.
            _curContextMenu = new VeldeVo.ZL.Bussiness.ContextMenu.TreeNodeMoveContextMenu(_projectOperation);
            // The view model's Control is the tree owned by the project operation.
            this.Control = this._projectOperation.ProjectTree;
            // Attach registers this instance with the pack authority subject, which matches the
            // observer interface the class implements.
            AuthoritySubjectMan.PackAuthoritySubject.Attach(this);
        }

        #endregion

        #region method
        /// <summary>
        /// 创建命令
        /// </summary>
        private void CreateCommands()
        {
            // Each command binds a view event or action to its handler; the generic ones receive
            // the event argument or node as their parameter.
            _expandCommand = new RelayCommand<TreeListNode>(Expand);
            CollapsedCommand = new RelayCommand<TreeListNode>(Collapsed);
            _focusedRowHandleChanged = new RelayCommand<ProjectTreeNode>(OnFocusedRowHandleChanged);
            importTemplatePackCommand = new RelayCommand<Window>(AddTemplatePack);
            _syncSettingCommand = new RelayCommand(SyncSetting);
            TreeNodeMouseDown = new RelayCommand<System.Windows.Input.MouseButtonEventArgs>(OnTreeNodeMouseDown);
            TreeNodeMove = new RelayCommand<System.Windows.Input.MouseEventArgs>(OnTreeNodeMove);
            TreeNodeMouseUp = new RelayCommand<System.Windows.Input.MouseButtonEventArgs>(OnTreeNodeMouseUp);
            NodeSelectionChanged = new RelayCommand<TreeListSelectionChangedEventArgs>(OnNodeSelectionChanged);
            _searchCellCommand = new RelayCommand(SearchCell);
            _backupCommand = new RelayCommand<Window>(DoBackupProjectClick);
            MouseDoubleClick = new RelayCommand(OnDoubleClickCommand);
            ShowPopMenuCommand = new RelayCommand<System.ComponentModel.CancelEventArgs>(GridMenuOpening);
        }

        /// <summary>
        /// 显示右键菜单
        /// </summary>
        public void GridMenuOpening(System.ComponentModel.CancelEventArgs e)
        {
            // The menu opening is cancelled unless _showPopupMenu was set beforehand. The flag is
            // cleared after every attempt, so each menu opening needs it set again.
            if (!_showPopupMenu)
            {
                e.Cancel = true;
            }
            _showPopupMenu = false;
        }

        #endregion method
    }
}
