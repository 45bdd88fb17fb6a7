/*
 * Holds the fields and bound properties of the project pack view model and connects it to the
 * MvvmLight default messenger. Register subscribes one handler for each message type and token
 * pair, and Unregister removes exactly the same pairs with the same handlers, so a subscription
 * added to one list must also be added to the other. The bound properties store their value and
 * raise PropertyChanged on every assignment, and ContrastDisplayExample also sends a layout
 * message. TreeListControl wraps the control it is given in a new project tree. Several flags are
 * static and so are shared by all instances.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using System.Windows.Threading;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Grid;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Threading;
using VeldeVo.ZL.Authority;
using VeldeVo.ZL.Bussiness;
using VeldeVo.ZL.Bussiness.ContextMenu;
using VeldeVo.ZL.Bussiness.Message;
using VeldeVo.ZL.Core.Observable;
using VeldeVo.ZL.Entity.Constant;
using VeldeVo.ZL.Library;
using VeldeVo.ZL.Objects;
using VeldeVo.ZL.Library.CommonParam;
using VeldeVo.ZL.Library.IO;
using VeldeVo.ZL.GARTEREL.Models;
using VeldeVo.ZL.GARTEREL.Pack;
using VeldeVo.ZL.GARTEREL.Pack.ConfigOper;
using VeldeVo.ZL.Service.TreeListOper;
using VeldeVo.ZL.Win32;
using TreeNode = VeldeVo.ZL.Service.TreeListOper.TreeNode;
using TemplateOperation = VeldeVo.ZL.Bussiness.TemplateOperation;

namespace VeldeVo.ZL.GARTEREL.ViewModels
{
    /// <summary>
    /// 项目ViewModel。
    /// </summary>
    public partial class ProjectPackViewModel : PMBaseViewModel,IMessageRegistor,VeldeVo.ZL.Core.Observable.IObserver<PackAuthorityMan>
    {
        #region 项目ViewModel的成员
        private FileCopier _copier;

        private readonly ProjectOperation _projectOperation;

        /// <summary>
        /// 节点操作
        /// </summary>
        private TemplateOperation _templateOperation;
        /// <summary>
        /// 项目节点
        /// </summary>
        private ProjectTreeNode _currentNode;
        /// <summary>
        /// 项目展开命令
        /// </summary>
        private ICommand _expandCommand;
        /// <summary>
        /// 激活节点了改变Command：FocusedRowHandleChanged
        /// </summary>
        private ICommand _focusedRowHandleChanged;
        /// <summary>
        /// 刷新设置命令
        /// </summary>
        private ICommand _syncSettingCommand;
        /// <summary>
        /// 绑定TreeListView的Keydown事件命令：处理快捷键F4
        /// </summary>
        private ICommand _searchCellCommand;

        /// <summary>
        /// 备份数据库
        /// </summary>
        private ICommand _backupCommand;
        /// <summary>
        /// 右键菜单
        /// </summary>
        private ProjectRightKeyDisplayModel _displayRightKeyMenu;

        private bool isExpandOperation;

        #endregion

        /// <summary>
        /// 右键菜单
        /// </summary>
        public ProjectRightKeyDisplayModel DisplayRightKeyMenu
        {
            get { return _displayRightKeyMenu; }
            set
            {
                _displayRightKeyMenu = value;
                // Raised on every assignment, even when the same menu model is assigned again,
                // because the setter never compares the new value with the old one.
                // IsContrastEnable and ContrastDisplayExample behave the same way.
                RaisePropertyChanged("DisplayRightKeyMenu");
            }
        }

        /// <summary>
        /// 是否开启对比显示
        /// </summary>
        private bool _isContrastEnable;

        /// <summary>
        /// 是否开启对比显示
        /// </summary>
        public bool IsContrastEnable
        {
            get { return _isContrastEnable; }
            set
            {
                _isContrastEnable = value;
                // There is no equality guard here either, so binding code that writes back the
                // same value still raises a notification.
                RaisePropertyChanged("IsContrastEnable");
            }
        }

        private bool _showPopupMenu;

        /// <summary>
        /// 是否同时显示案例
        /// </summary>
        private bool _contrastDisplayExample;

        /// <summary>
        /// 是否同时显示案例
        /// </summary>
        public bool ContrastDisplayExample
        {
            get { return _contrastDisplayExample; }
            set
            {
                // The field is stored before any message goes out. Messenger.Send calls its
                // recipients synchronously, so a recipient that reads ContrastDisplayExample
                // during the send already sees the new value.
                _contrastDisplayExample = value;
                // Each branch builds a new message and sends it on the same token. Every
                // assignment therefore produces one layout message, including an assignment that
                // repeats the current value.
                if (value)
                {
                    // For true the message carries a left width of 0 with its star flag off and a
                    // right width of 1 with its star flag on. If the receiver reads these as grid
                    // lengths, the left side gets zero width and the right side takes all
                    // remaining space.
                    Messenger.Default.Send(new ContrastDisplayExampleMessage()
                    {
                        isLeftStar=false,
                        LeftWidth=0,
                        isRightStar=true,
                        RightWidth=1
                    },
                    Constant.MessageTokens.ContrastDisplayExampleMessageToken);
                }
                else
                {
                    // For false both star flags are on, with widths 30 and 70. Read as star
                    // weights, these split the space so the left side gets 30 of every 100 units
                    // and the right side gets 70.
                    Messenger.Default.Send(new ContrastDisplayExampleMessage()
                    {
                        isLeftStar = true,
                        LeftWidth= 30,
                        isRightStar = true,
                        RightWidth =70 
                    },
                    Constant.MessageTokens.ContrastDisplayExampleMessageToken);
                }
                // The notification is raised only after the message has been sent. Bindings on
                // ContrastDisplayExample therefore update after the message recipients have run.
                RaisePropertyChanged("ContrastDisplayExample");
            }
        }

        #region 属性
        /// <summary>
		/// TreeList数据模型
		/// </summary>
		public TreeListControl TreeListControl
		{
			// The tree control is held by the project operation's tree, not by this view model, so
			// setting this property gives the project operation a new tree over that control, and
			// hands that tree to Control, which passes it on to the move menu.
			// _projectOperation is readonly and is read without a null check, so it must be
			// assigned during construction, before any binding reads this property.
			get { return this._projectOperation.ProjectTree.TreeList; }
			// A chained assignment in C# gives the new ProjectTree to
			// _projectOperation.ProjectTree and then passes the same instance to Control. Every
			// set builds a fresh ProjectTree and replaces the one held before, even when the same
			// control is passed again.
			set { this.Control = this._projectOperation.ProjectTree = new Pack.TreeListOper.ProjectTree(value); }
		}
       
        /// <summary>
        /// popMenu菜单控件
        /// </summary>
        public PopupMenu ProjectPopupMenu { get; set; }

        /// <summary> 
        /// 项目展开命令设置
        /// </summary>
        public ICommand ExpandCommand => _expandCommand;

        /// <summary>
        /// 项目折叠命令设置
        /// </summary>
        public ICommand CollapsedCommand { get; set; }

        /// <summary>
        /// 激活节点了改变Command：FocusedRowHandleChanged
        /// </summary>
        public ICommand FocusedRowHandleChanged => _focusedRowHandleChanged;

        /// <summary>
        /// 导入模板包Command
        /// </summary>
        private ICommand importTemplatePackCommand;

        /// <summary>
        /// 导入模板包Command：ImportTemplatePackTemplateCommand
        /// </summary>
        public ICommand ImportTemplatePackCommand => importTemplatePackCommand;

        /// <summary>
        /// 刷新设置命令
        /// </summary>
        public ICommand SyncSettingCommand => _syncSettingCommand;

        /// <summary>
        /// 树节点点击事件
        /// </summary>
        public ICommand TreeNodeMouseDown { get; private set; }

        /// <summary>
        /// 树节点鼠标移动事件
        /// </summary>
        public ICommand TreeNodeMove { get; private set; }

        /// <summary>
        /// 树节点鼠标抬起事件
        /// </summary>
        public ICommand TreeNodeMouseUp { get; private set; }

        /// <summary>
        /// 节点选择后事件
        /// </summary>
        public ICommand NodeSelectionChanged { get; private set; }

        /// <summary>
        /// 双击额方法
        /// </summary>
        public ICommand MouseDoubleClick { get; private set; }

        /// <summary>
        /// 绑定TreeListView的Keydown事件命令：处理快捷键F4
        /// </summary>
        public ICommand SearchCellCommand => _searchCellCommand;

        /// <summary>
        /// 备份数据库
        /// </summary>
        public ICommand BackupCommand => _backupCommand;


        /// <summary>
        /// 设置保存树节点路径的标志
        /// </summary>
        /// <param name="isOpenProjectTree">是否保存树节点路径的标志</param>
        public static void SetSaveTreeNodePathFlag(bool isOpenProjectTree)
        {
            // _isSaveTreeNodePath is static, so this call changes the flag for every
            // ProjectPackViewModel instance in the process, not only one. That is also why the
            // method can be static and needs no instance.
            _isSaveTreeNodePath = isOpenProjectTree;
        }

        /// <summary>
        /// 是否保存树节点路径
        /// </summary>
        private static bool _isSaveTreeNodePath;

        /// <summary>
        /// 在树节点上显示右键菜单的ICommand对象
        /// </summary>
        public ICommand ShowPopMenuCommand { get; set; }

     
        #endregion

        #region 成员变量
        /// <summary>
        /// 结构体
        /// </summary>
        private Architeture _architeture;
        /// <summary>
        ///树节点被选中
        /// </summary>
        private TreeListNode _curNode;

        /// <summary>
        ///树节点被拖动
        /// </summary>
        private TreeListNode _dragDNode;

        /// <summary>
        ///树节点被拖动Image
        /// </summary>
        private ImageSource _dragDNodeImage;

        /// <summary>
        ///树节点被拖动前的坐标
        /// </summary>
        private Point _lastMouseDown;

        /// <summary>
        ///树节点鼠标悬浮在treelist上
        /// </summary>
        private bool _mMouseInDrag;

        /// <summary>
        ///鼠标悬浮在treenode 上
        /// </summary>
        private bool _mMouseInTreeNode;

        /// <summary>
        ///鼠标悬浮 时树节点要移动
        /// </summary>
        private bool _mImageWithMove;

        /// <summary>
        /// This flag is static, like _excuteing, _isAllExpand, _isSaveTreeNodePath and
        /// _curContextMenu. Each of these holds one value shared by all instances of the view model
        /// rather than a value per instance.
        /// </summary>
        private static bool _focuseRowEvent;

        private static bool _excuteing;

        /// <summary>
        /// A bool field is already false by default. This initializer runs once when the type is
        /// initialized, not each time an instance is constructed.
        /// </summary>
        private static bool _isAllExpand = false;

        /// <summary>
        /// 当前节点索引
        /// </summary>
        private int _currentNoteIndex;

        /// <summary>
        /// 拖动节点索引
        /// </summary>
        private int _dragNoteIndex;

        /// <summary>
        /// 右键菜单
        /// </summary>
        private static TreeNodeMoveContextMenu _curContextMenu;
        /// <summary>
        /// 树
        /// </summary>
        private INodeTree<ProjectTreeNode> _control;

        /// <summary>
        /// 打开工程时刷新Cell备注
        /// </summary>
        private List<TreeNode> _updateNoteNodes=new List<TreeNode>();

        private bool _searchChecked;
        #endregion

        #region 方法


        /// <summary>
        /// 注册消息
        /// </summary>
        public void Register()
        {
            // Each registration pairs a message type with a token. Only messages of that type sent
            // with an equal token reach the handler, so the token is what tells apart the six
            // string registrations and the two EditArchitetureMessage registrations below.
            // ReloadProjectMessage is registered without a token, so only ReloadProjectMessage
            // sends without a token reach ReloadProject. MvvmLight appends a new entry on every
            // Register call, so calling Register twice without an Unregister in between delivers
            // each message twice.
            Messenger.Default.Register<LoadPackMessage>(this, Constant.MessageTokens.LoadProjectMessageToken,LoadProject);
            //注册消息接受者.
            Messenger.Default.Register<EditProjectGeneralMessage>(this, Constant.MessageTokens.EditProjectGeneralMessageToken, EditProjectGeneral);
            //注册消息接受者.
            Messenger.Default.Register<NewCellMessage>(this, Constant.MessageTokens.NewCellMessageToken, NewCellFromTemplate);
            //注册消息接受者.
            Messenger.Default.Register<BatchPrintMessage>(this, Constant.MessageTokens.BatchPrintMessageToken, BatchPrint);

            //导出消息接收
            Messenger.Default.Register<ExportProjectMessage>(this, Constant.MessageTokens.ExportProjectToken, ExportProject);
            //导入消息接收
            Messenger.Default.Register<ImportProjectMessage>(this, Constant.MessageTokens.ImportProjectToken,ImportProject);
            //还原消息接收
            Messenger.Default.Register<RecoveryProjectMessage>(this, Constant.MessageTokens.RecoveryProjectToken, RecoveryProject);

            //加载范本
            Messenger.Default.Register<LoadExplainMessage>(this, Constant.MessageTokens.LoadExplainMessageToken, LoadExplain);

            //下载案例库
            Messenger.Default.Register<SummaryMessage>(this, Constant.MessageTokens.SummaryMessageToken, SummaryProject);
            //加载案例
            Messenger.Default.Register<LoadExampleMessage>(this, Constant.MessageTokens.LoadExampleMessageToken, LoadExample);
            //构建公司专享  
            Messenger.Default.Register<string>(this, Constant.MessageTokens.BuildOriginalMessageToken, BuildOriginal);
            //新建分包
            Messenger.Default.Register<AddProjectMessage>(this, Constant.MessageTokens.AddProjectMessageToken, AddProject);
            //备份恢复
            Messenger.Default.Register<BackUpProjectMessage>(this, Constant.MessageTokens.BackUpProjectToken, BackUpProject);
            //删除分包
            Messenger.Default.Register<RemoveTemplatePackMessage>(this, Constant.MessageTokens.RemoveTemplateMessagePackToken, RemoveTemplatePack);
            //结构体编辑
            Messenger.Default.Register<EditArchitetureMessage>(this, Constant.MessageTokens.EditArchitetureToken, EditArchiteture);
            //判定
            Messenger.Default.Register<string>(this, Constant.MessageTokens.JudgeCellToken, JudgeCellToken);
            //设置变量
            Messenger.Default.Register<string>(this, Constant.MessageTokens.VarSetToken, VarSet);
            //学习数据操作
            Messenger.Default.Register<CreateLearningDataMessage>(this, Constant.MessageTokens.LearningDataToken, CreateLearningData);
            //规划生成Cell消息
            Messenger.Default.Register<EditArchitetureMessage>(this, Constant.MessageTokens.PlanCreateCellToken, this.PlanCreateCell);
            //开始规划Cell生成
            Messenger.Default.Register<PlanCreateCellMessage>(this, Constant.MessageTokens.StartPlanCreateCellToken, this.StartPlanCreateCell);
            //结构体修改
            Messenger.Default.Register<ArchitetureModifyMessage>(this, Constant.MessageTokens.ArchitetureModifyToken, this.ModifyArchiteturePart);
            //工程属性修改响应函数
            Messenger.Default.Register<ReloadProjectMessage>(this, this.ReloadProject);
            //打开量词
            Messenger.Default.Register<string>(this, Constant.MessageTokens.ConcreteJudgeOperToken, ConcreteJudge);

            // Only the token separates this registration from the other string registrations for
            // BuildOriginal, JudgeCellToken, VarSet, ConcreteJudge and SetDelayedLoadSet. A string
            // sent with SafeScoreSummaryToken reaches SafeScoreSummary alone.
            Messenger.Default.Register<string>(this, Constant.MessageTokens.SafeScoreSummaryToken, SafeScoreSummary);

            // The handler's name does not match the token. Strings sent with
            // TableConfigMessageToken land in SetDelayedLoadSet, so a search by token name will
            // not find this handler by name.
            Messenger.Default.Register<string>(this, Constant.MessageTokens.TableConfigMessageToken, SetDelayedLoadSet);

            //激活位置发生器窗体的消息
            Messenger.Default.Register<ArchPositionGeneratorMessage>(this, Constant.MessageTokens.ArchPositionGeneratorToken, OpenPositionGeneratorView);

            //激活位置发生库窗体的消息
            Messenger.Default.Register<ArchPositionLibarayMessage>(this, Constant.MessageTokens.ArchPositionLibraryToken, OpenPositionView);

            //关闭位置发生器弹窗口
            Messenger.Default.Register<SaveArchPositionGeneratorMessage>(this, Constant.MessageTokens.SaveArchPositionLibraryToken, SavePositions);


        }

        /// <summary>
        /// 反注册消息
        /// </summary>
        public void Unregister()
        {
            // Each call removes only the registration that matches this recipient, message type,
            // token and handler together. The order of the calls differs from Register, which is
            // harmless because each removal stands on its own. The two lists must still name the
            // same pairs, otherwise a handler stays subscribed.
            Messenger.Default.Unregister<LoadPackMessage>(this, Constant.MessageTokens.LoadProjectMessageToken, LoadProject);
            //注册消息接受者.
            Messenger.Default.Unregister<EditProjectGeneralMessage>(this, Constant.MessageTokens.EditProjectGeneralMessageToken, EditProjectGeneral);
            //注册消息接受者.
            Messenger.Default.Unregister<NewCellMessage>(this, Constant.MessageTokens.NewCellMessageToken, NewCellFromTemplate);
            //注册消息接受者.
            Messenger.Default.Unregister<BatchPrintMessage>(this, Constant.MessageTokens.BatchPrintMessageToken, BatchPrint);

            //导出消息接收
            Messenger.Default.Unregister<ExportProjectMessage>(this, Constant.MessageTokens.ExportProjectToken, ExportProject);
            //导入消息接收
            Messenger.Default.Unregister<ImportProjectMessage>(this, Constant.MessageTokens.ImportProjectToken, ImportProject);
            //还原消息接收
            Messenger.Default.Unregister<RecoveryProjectMessage>(this, Constant.MessageTokens.RecoveryProjectToken, RecoveryProject);

            //加载范本
            Messenger.Default.Unregister<LoadExplainMessage>(this, Constant.MessageTokens.LoadExplainMessageToken, LoadExplain);

            //下载案例库
            Messenger.Default.Unregister<SummaryMessage>(this, Constant.MessageTokens.SummaryMessageToken, SummaryProject);
            //加载案例
            Messenger.Default.Unregister<LoadExampleMessage>(this, Constant.MessageTokens.LoadExampleMessageToken, LoadExample);
            //构建公司专享  
            Messenger.Default.Unregister<string>(this, Constant.MessageTokens.BuildOriginalMessageToken, BuildOriginal);
            //新建分包
            Messenger.Default.Unregister<AddProjectMessage>(this, Constant.MessageTokens.AddProjectMessageToken, AddProject);
            // Removes the BackUpProjectToken subscription made in Register. It carries the same
            // type, token and handler so that it matches that entry exactly.
            Messenger.Default.Unregister<BackUpProjectMessage>(this, Constant.MessageTokens.BackUpProjectToken, BackUpProject);
            //删除分包
            Messenger.Default.Unregister<RemoveTemplatePackMessage>(this, Constant.MessageTokens.RemoveTemplateMessagePackToken, RemoveTemplatePack);
            //结构体编辑
            Messenger.Default.Unregister<EditArchitetureMessage>(this, Constant.MessageTokens.EditArchitetureToken, EditArchiteture);
            //判定
            Messenger.Default.Unregister<string>(this, Constant.MessageTokens.JudgeCellToken, JudgeCellToken);
            //学习数据操作
            Messenger.Default.Unregister<CreateLearningDataMessage>(this, Constant.MessageTokens.LearningDataToken, CreateLearningData);
            //规划生成Cell消息
            Messenger.Default.Unregister<EditArchitetureMessage>(this, Constant.MessageTokens.PlanCreateCellToken, this.PlanCreateCell);
            //开始规划Cell生成
            Messenger.Default.Unregister<PlanCreateCellMessage>(this, Constant.MessageTokens.StartPlanCreateCellToken, this.StartPlanCreateCell);
            //结构体修改
            Messenger.Default.Unregister<ArchitetureModifyMessage>(this, Constant.MessageTokens.ArchitetureModifyToken, this.ModifyArchiteturePart);
            //工程属性修改响应函数
            Messenger.Default.Unregister<ReloadProjectMessage>(this, this.ReloadProject);
            //设置变量
            Messenger.Default.Unregister<string>(this, Constant.MessageTokens.VarSetToken, VarSet);
            //打开量词
            Messenger.Default.Unregister<string>(this, Constant.MessageTokens.ConcreteJudgeOperToken, ConcreteJudge);

            // The token must match the one used in Register. Unregistering string with a different
            // token would leave the SafeScoreSummary handler subscribed while the other string
            // handlers are removed.
            Messenger.Default.Unregister<string>(this, Constant.MessageTokens.SafeScoreSummaryToken, SafeScoreSummary);

            // Paired with the TableConfigMessageToken registration. If the handler named here
            // differs from the one given to Register, the removal finds nothing to match and the
            // subscription stays.
            Messenger.Default.Unregister<string>(this, Constant.MessageTokens.TableConfigMessageToken, SetDelayedLoadSet);

            //激活位置发生器窗体的消息
            Messenger.Default.Unregister<ArchPositionGeneratorMessage>(this, Constant.MessageTokens.ArchPositionGeneratorToken, OpenPositionGeneratorView);

            //激活位置发生库窗体的消息
            Messenger.Default.Unregister<ArchPositionLibarayMessage>(this, Constant.MessageTokens.ArchPositionLibraryToken, OpenPositionView);

            //关闭位置发生器弹窗口
            Messenger.Default.Unregister<SaveArchPositionGeneratorMessage>(this, Constant.MessageTokens.SaveArchPositionLibraryToken, SavePositions);
        }
        #endregion
    }
}
