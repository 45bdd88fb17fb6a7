/*
 * Saves the project tree's visit state and the selected node's ancestor path to cache files, and
 * drives a search window through the SearchChecked flag. SaveTreeNodePathAsync first stores the
 * tree node state when the tree has nodes. It then collects the NodeId of the given node and each
 * ancestor up to the root, joins them with commas and writes them asynchronously. Setting
 * SearchChecked to true shows the search window, and the window's close callback sets it back to
 * false.
 */
using System.Collections.Generic;
using DevExpress.Xpf.Grid;
using VeldeVo.ZL.Authority;
using VeldeVo.ZL.Bussiness;
using VeldeVo.ZL.Bussiness.Message;
using VeldeVo.ZL.Library.IO;
using VeldeVo.ZL.GARTEREL.Bussiness;
using VeldeVo.ZL.GARTEREL.Views;
using VeldeVo.ZL.Service.TreeListOper;

namespace VeldeVo.ZL.GARTEREL.ViewModels
{
    /// <summary>
    /// 方案包视图模型
    /// </summary>
    public partial class ProjectPackViewModel : PMBaseViewModel, IMessageRegistor, VeldeVo.ZL.Core.Observable.IObserver<PackAuthorityMan>
    {
        #region Field

        public void SaveTreeNodePathAsync(TreeListNode node)
        {
            #region 保存当前项目名称树和路径树到缓存文件

            if (_projectOperation != null && _projectOperation.ProjectTree != null)
            {
                // A null TreeList yields null, and null > 0 is false, so state is saved only when
                // the view holds at least one node.
                if (_projectOperation.ProjectTree.TreeList?.View.Nodes.Count > 0)
                {
                    _projectOperation.SaveVisitTreeNodeState(_projectOperation.ProjectRootNode,
                        _projectOperation.DefaultTreeNodeStateFilePath);
                }
            }
            // Tree state is already saved at this point; a null node or content only skips the
            // path write.
            if (node?.Content == null)
            {
                return;
            }
            ProjectTreeNode newNodeInfo = _control.GetNodeInfo(node);
            // The selected node's id comes first, then each ancestor's id in order; a node C under
            // B under root A gives "C,B,A".
            List<string> children = new List<string> { newNodeInfo.NodeId };
            TreeListNode temnode = node;
            while (temnode.ParentNode != null)
            {
                temnode = temnode.ParentNode;
                ProjectTreeNode projectTreeNode = _control.GetNodeInfo(temnode);
                children.Add(projectTreeNode.NodeId);
            }
            string ids = string.Join(",", children);
            // With a single node whose NodeId is null or empty, Join returns an empty string and
            // nothing is written.
            if (!string.IsNullOrEmpty(ids))
            {
                FileHelper.AsynWriteFile(_projectOperation.DefaultTreeNodePath, ids);
            }
            #endregion
        }

        #endregion

        #region 窗口搜索

        public bool SearchChecked
        {
            get { return _searchChecked; }
            set
            {
                _searchChecked = value;
                this.RaisePropertyChanged("SearchChecked");
                // Only true opens the window, so CloseSearchView can reset the flag without
                // reopening it.
                if (value)
                {
                    DisplaySearchViewWin();
                }
            }
        }

        #region Command

        /// <summary>
        /// 搜索
        /// </summary>
        private void SearchCell()
        {
            SearchChecked = true;
        }

        #endregion

        #region Function

        public void DisplaySearchViewWin()
        {
            var wind = SingleSearchViewWin.GetInstance();
            wind.ProjectOperation = this._projectOperation;
            wind.TemplateOperation = this._templateOperation;
            wind.CloseSearchViewHandler += CloseSearchView;
            wind.Show();
        }

        public void CloseSearchViewWin()
        {
            var wind = SingleSearchViewWin.GetInstance();
            wind?.Close();
        }

        private void CloseSearchView(string obj)
        {
            // Runs when the search window reports closing; it resets the toggle so a later
            // SearchCell call can show the window again.
            SearchChecked = false;
        }

        #endregion

        #endregion


        #region Event Handler

        /// <summary>
        /// 项目修复UI
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void _backupManage_BackupsProject(object sender, ProjectBackupEventArgs args)
        {
            // Carries the backup event's file path and name over to a recovery message.
            RecoveryProject(new RecoveryProjectMessage
            {
                FilePath = args.BackupFilePath,
                FileName = args.BackupFileName
            });
        }


        /// <summary>
        /// 打开模板
        /// </summary>
        /// <param name="x"></param>
        private void _nodesSelectLogic_DoubleOpenEvent(string x)
        {
            _templateOperation.OpenTemplate(x);
        }

        #endregion
    }
}
