/*
 * Shows a preview of a project file in a DevExpress TreeListControl. The caller sets Control
 * first, then calls LoadPack with a path or after setting ProjectFile. LoadPack checks the file
 * exists and the control is set, then Init wraps the control in a fresh ProjectTree and clears its
 * nodes. It then opens the file through a ProjectOperation kept for the view model's lifetime and
 * loads the root-level nodes into the tree.
 */
using System.Windows;
using DevExpress.Xpf.Grid;
using GalaSoft.MvvmLight;
using VeldeVo.ZL.Bussiness;
using VeldeVo.ZL.GARTEREL.Pack;
using VeldeVo.ZL.GARTEREL.Pack.TreeListOper;
using VeldeVo.ZL.Service.TreeListOper;
using System.IO;
namespace VeldeVo.ZL.GARTEREL.ViewModels
{
    public class ProjectPackPreviewViewModel : ViewModelBase
    {
        #region Properties
        private TreeListControl _control;
        /// <summary>
        /// TreeListControl
        /// </summary>
        public TreeListControl Control
        {
            get { return _control; }
            // The false argument tells MvvmLight not to broadcast a property-changed message
            // through the Messenger; the ordinary PropertyChanged event still fires.
            set { Set(ref _control, value, false, "Control"); }
        }
        private INodeTree<ProjectTreeNode> _projecTree;
        #endregion
        #region ProjectFile
        private string _projectFile;
        public string ProjectFile
        {
            get { return _projectFile; }
            set
            {
                // Plain assignment: no change notification is raised, so bindings on ProjectFile
                // will not see updates.
                _projectFile = value;
            }
        }
        #endregion
        #region 变量
        /// <summary>
        /// 预览项目
        /// </summary>
        private ProjectOperation _projectOperation;
        #endregion
        #region Function
        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="projectFile"></param>
        /// <param name="control"></param>
        private void Init(string projectFile, TreeListControl control)
        {
            // A new ProjectTree is built on each load, and all existing nodes are deleted, so
            // repeated loads replace the preview instead of appending to it.
            _projecTree = new ProjectTree(control);
            Control = control;
            _projecTree.DeleteAllNode();
            ProjectFile = projectFile;
        }


        public ProjectPackPreviewViewModel()
        {
            _projectOperation = new ProjectOperation();
        }
        #endregion
        public void LoadPack()
        {
            // Uses whatever ProjectFile holds; a null or missing path makes the overload do
            // nothing.
            LoadPack(this.ProjectFile);
        }
        /// <summary>
        /// 加载视图
        /// </summary>
        /// <param name="projectFile"></param>
        public void LoadPack(string projectFile)
        {
            // Both guards fail silently: a missing file or an unset Control leaves the tree
            // unchanged with no error.
            if (File.Exists(projectFile))
            {
                if (Control != null)
                {
                    Init(projectFile, _control);
                    // The project must be opened before GetChildNodes is called, because the child
                    // nodes come from the opened project.
                    _projectOperation.OpenProject(projectFile);
                    // A null parent node and a null project node mean the root: the project's
                    // top-level children are loaded at the tree's top level.
                    _projecTree.LoadTree((TreeListNode)null, _projectOperation.GetChildNodes((ProjectTreeNode)null));
                }
            }
        }
    }
}
