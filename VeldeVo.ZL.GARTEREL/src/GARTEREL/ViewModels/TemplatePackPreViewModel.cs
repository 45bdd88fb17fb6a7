/*
 * Previews a template pack file as a tree. LoadTemplate opens the pack, loads its tree into the
 * shared TemplateOperation, returns that operation on the message and expands each root. Expanding
 * a node loads its children, refits column widths, restores the earlier focus and scrolls the node
 * into view; collapsing also refits the columns. A missing file yields one non-expandable
 * placeholder root. All tree calls go through the TemplateTree that the TreeListControl setter
 * builds around the bound control.
 */
using System;
using System.IO;
using System.Windows.Input;
using DevExpress.Xpf.Grid;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.CommandWpf;
using VeldeVo.ZL.Bussiness;
using VeldeVo.ZL.Bussiness.Message;
using VeldeVo.ZL.Service.TreeListOper;
using TemplateOperation = VeldeVo.ZL.Bussiness.TemplateOperation;

namespace VeldeVo.ZL.GARTEREL.ViewModels
{
    public class TemplatePackPreViewModel:ViewModelBase
    {
        private readonly TemplateOperation _templateOperation;

        public ICommand ExpandCommand { get; set; }

        public ICommand CollapsedCommand { get; set; }

        public ICommand ContentRenderedCommand { get; set; }

        public TreeListControl TreeListControl
        {
            get { return _templateOperation.TemplateTree.TreeList; }
            set { _templateOperation.TemplateTree = new Pack.TreeListOper.TemplateTree(value); }
        }

        public TemplatePackPreViewModel()
        {
            // The commands only capture method delegates, so creating them before
            // _templateOperation is assigned is harmless until one of them runs.
            CreateCommands();
            _templateOperation = new TemplateOperation();
        }

        #region Commands

        /// <summary>
        /// 创建命令
        /// </summary>
        private void CreateCommands()
        {
            // The false argument is MvvmLight's keepTargetAlive, so each command holds its
            // handler's target weakly.
            ContentRenderedCommand=new RelayCommand<EventArgs>(DoViewChanged,false);
            ExpandCommand = new RelayCommand<TreeListNode>(Expand,false);
            CollapsedCommand = new RelayCommand<TreeListNode>(Collapsed, false);
        }

        private void DoViewChanged(EventArgs obj)
        {
            BestFitColumns();
        }

        /// <summary>
        /// 添加未找到的节点
        /// </summary>
        /// <param name="nodeName"></param>
        private void AddNotFoundNode(string nodeName)
        {
            var tmpTreeNode = new TemplateTreeNode
            {
                NodeName = string.Format("未找到\"{0}\"", nodeName),
                TypeId = 1,
            };
            // Passing null as parent adds the placeholder as a root; expansion is then disabled so
            // no child loading is tried for it.
            var node = _templateOperation.TemplateTree.AddNode(null, tmpTreeNode);
            _templateOperation.TemplateTree.SetAllowExpand(node, false);
        }

        public void LoadTemplate(LoadPackMessage msg)
        {
            if (File.Exists(msg.PackFile))
            {
                var defaultTempFile = _templateOperation.OpenTemplate(msg.PackFile); //加载模板真实文件
                // An empty result from OpenTemplate leaves the tree unchanged and
                // msg.TemplateOperation unset.
                if (defaultTempFile != string.Empty)
                {
                    _templateOperation.LoadTemplateTree(defaultTempFile);
                    msg.TemplateOperation = _templateOperation;
                    foreach (TreeListNode node in _templateOperation.TemplateTree.GetRoots())
                    {
                        Expand(node);
                    }
                }
            }
            else
            {
                AddNotFoundNode(Path.GetFileNameWithoutExtension(msg.PackFile));
            }
        }

        private void Expand(TreeListNode node)
        {
            // Focus is captured before children are inserted and restored afterwards, so expanding
            // a node does not move the focused row.
            var focusedNode = TreeListControl.View.FocusedNode;

            _templateOperation.LoadChildNodes(node);
            BestFitColumns();//在插入子节点后，调整列宽

            _templateOperation.TemplateTree.FocusNode(focusedNode, false);
            _templateOperation.TemplateTree.TreeList.View.ScrollIntoView(node.RowHandle);
        }

        private void Collapsed(TreeListNode node)
        {
            // Focus and selection are synced here, since collapsing can hide the previously
            // selected child.
            _templateOperation.TemplateTree.SetSelectItemByFocusedNode();
            BestFitColumns(); //调整列宽
        }

        /// <summary>
        /// 最佳适应列宽
        /// </summary>
        private void BestFitColumns()
        {
            VeldeVo.ZL.Bussiness.TreeListBestFit.TreeListBestFitColumns.BestFitColumns(TreeListControl);
        }

        #endregion
    }
}
