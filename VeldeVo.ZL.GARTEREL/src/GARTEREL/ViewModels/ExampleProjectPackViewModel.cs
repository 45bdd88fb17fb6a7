/*
 * Loads example project packs from a folder into a tree-list control and loads a node's children
 * only when that node is expanded. When the focused row changes, it broadcasts focus-clearing
 * messages to the project and template controls. It then asks for the chosen node's document to be
 * loaded read-only. All tree work goes through one ExampleProjectOperation instance, and
 * TreeListControl reads and writes that instance's tree rather than a field of its own. Register
 * and Unregister must be called in pairs with the same token and handler.
 */
namespace VeldeVo.ZL.GARTEREL.ViewModels
{
    using DevExpress.Xpf.Grid;
    using GalaSoft.MvvmLight;
    using GalaSoft.MvvmLight.CommandWpf;
    using GalaSoft.MvvmLight.Messaging;
    using VeldeVo.ZL.Bussiness;
    using VeldeVo.ZL.Bussiness.Message;
    using VeldeVo.ZL.Entity.Constant;
    using VeldeVo.ZL.Service.TreeListOper;
    using System;
    using System.IO;
    using System.Windows;
    using System.Windows.Input;

    /// <summary>
    /// 示例方案包控件
    /// </summary>
    public class ExampleProjectPackViewModel : ViewModelBase, IMessageRegistor
    {
        #region 字段
        /// <summary>
        /// Holds the opened projects and their tree; the expand handler, the loader and the
        /// TreeListControl property all share this one instance.
        /// </summary>
        private readonly ExampleProjectOperation _exampleProjectOperation;
        private ProjectTreeNode _currentNode;
        private ICommand expandCommand;
        private ICommand focusedRowHandleChangedCommand;
        #endregion

        #region 构造函数
        public ExampleProjectPackViewModel()
        {
            _exampleProjectOperation = new ExampleProjectOperation();
            expandCommand = new RelayCommand<TreeListNode>(Expand);
            focusedRowHandleChangedCommand = new RelayCommand<ProjectTreeNode>(OnFocusedRowHandleChanged);
        }
        #endregion
        #region 属性

        /// <summary>
        /// 展开事件
        /// </summary>
        public ICommand ExpandCommand { get { return expandCommand; } }

        /// <summary>
        /// 条目移动事件
        /// </summary>
        public ICommand FocusedRowHandleChangedCommand { get { return focusedRowHandleChangedCommand; } }

        /// <summary>
        /// 树形图控件
        /// </summary>
        public TreeListControl TreeListControl
        {
            get
            {
                // No backing field here, so the control the view assigns is stored in the
                // operation's ProjectTree and read back from it.
                return _exampleProjectOperation.ProjectTree.TreeList;
            }
            set
            {
                _exampleProjectOperation.ProjectTree.TreeList = value;
            }
        }
        #endregion
        #region 方法实现

        /// <summary>
        /// 注册消息
        /// </summary>
        public void Register()
        {
            // OnFocusedRowHandleChanged also sends on this token, so a registered instance
            // receives its own message and clears its own focused node too.
            Messenger.Default.Register<FocusMessage>(this, Constant.MessageTokens.ProjectFocusMessageToken, ProjectControlFocusChanged);
        }

        /// <summary>
        /// 消除消息事件
        /// </summary>
        public void Unregister()
        {
            // Uses the same token and handler as Register, so that exact registration is removed.
            Messenger.Default.Unregister<FocusMessage>(this, Constant.MessageTokens.ProjectFocusMessageToken, ProjectControlFocusChanged);
        }

        /// <summary>
        /// 读取所有方案
        /// </summary>
        public void LoadAllExampleProject()
        {
            
            // If the folder is missing, nothing is loaded and no error is raised.
            if (Directory.Exists(Variable.ExampleProjectFolder))
            {
                DirectoryInfo dir = new DirectoryInfo(Variable.ExampleProjectFolder);
                // Variable.ModelData is used as a file-name suffix, so only files ending with it
                // are matched.
                FileInfo[] fileInfos = dir.GetFiles(string.Format("*{0}", Variable.ModelData));
                for (int i = 0; i < fileInfos.Length; i++)
                {
                    // Only a return value of 1 counts as a successful open; any other value skips
                    // the file and the loop goes on to the next one, and the tree is reloaded
                    // after each file that opens.
                    if (_exampleProjectOperation.OpenExampleProject(fileInfos[i].FullName) == 1)
                    {
                        _exampleProjectOperation.LoadProjectTree();
                    }
                }
            }
            
        }

        /// <summary>
        /// 子节点展开加载
        /// </summary>
        /// <param name="node">绑定节点</param>
        private void Expand(TreeListNode node)
        {
            // Children are loaded lazily, on the first expand rather than when the project opens.
            _exampleProjectOperation.LoadChildNodes(node);
        }

        /// <summary>
        /// 清空条目选择状态
        /// </summary>
        /// <param name="msg">接受消息</param>
        private void ProjectControlFocusChanged(FocusMessage msg)
        {
            // Before the view assigns the control this property returns null, so the message is
            // ignored.
            if (null != TreeListControl)
            {
                TreeListControl.View.FocusedNode = null;
            }
        }

        /// <summary>
        /// 条目选择状态变化
        /// </summary>
        /// <param name="node">当前选择节点</param>
        private void OnFocusedRowHandleChanged(ProjectTreeNode node)
        {
            // Focus messages go out before _currentNode changes, on every change, including a
            // change to no node.
            TemplateControlFocusChanged();
            if (null != node)
            {
                _currentNode = node;
                LoadCellByNode(node);
            }
            else
            {
                _currentNode = null;
            }
        }

        /// <summary>
        /// 解析节点对应的单元格
        /// </summary>
        /// <param name="nodeInfo">节点</param>
        private void LoadCellByNode(ProjectTreeNode nodeInfo)
        {
            if (null != nodeInfo)
            {
                // The document is always requested in read-only mode, so nothing in this tree
                // opens a node for editing.
                Messenger.Default.Send<LoadDocumentMessage>(new LoadDocumentMessage()
                {
                    Node = nodeInfo,
                    Mode = Entity.Enum.DocumentEditMode.ReadOnly
                }, Constant.MessageTokens.LoadDocumentMessageToken);
            }
        }

        /// <summary>
        /// 设置选中状态消息发送
        /// </summary>
        private void TemplateControlFocusChanged()
        {
            Messenger.Default.Send<FocusMessage>(new FocusMessage(), Constant.MessageTokens.ProjectFocusMessageToken);
            // Both tokens are sent, so the project tree and the template control each drop their
            // current selection.
            Messenger.Default.Send<FocusMessage>(new FocusMessage(), Constant.MessageTokens.TemplateFocusMessageToken);
        }
        #endregion


        //定义Expand展开命令，作用是对ProjectTreeNode树节点展开事件处理。

        //定义FocusedRowHandleChangedCommand 选定的节点更改命令，作用是对树节点选择事件的处理。
    }
}
