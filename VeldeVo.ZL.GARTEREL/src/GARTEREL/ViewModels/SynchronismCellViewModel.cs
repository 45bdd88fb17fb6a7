/*
 * Backs a dialog that lists project nodes, each with a check flag. SynchronismCellNode wraps one
 * DbProjectNodes together with a Selected flag that raises change notification, so bound views
 * follow every toggle. LoadData records one node as SelectedNode and appends an unselected wrapper
 * for each entry of nodeList. The select-all and invert commands change only the Selected flags.
 * Execute and Cancel only set DialogResultValue to true or false.
 */
using System.Collections.ObjectModel;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Mvvm.Native;
using DevExpress.Xpf.Bars;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.CommandWpf;
using VeldeVo.ZL.Entity.Entities.Project;
using VeldeVo.ZL.Service.TreeListOper;

namespace VeldeVo.ZL.GARTEREL.ViewModels
{
    /// <summary>
    /// 作业选择
    /// </summary>
    public class SynchronismCellNode : ObservableObject
    {
        #region 属性

        private DbProjectNodes _node;

        public DbProjectNodes Node
        {
            get { return _node; }
            set { Set(ref _node, value); }
        }

        private bool _selected;
        public bool Selected
        {
            get { return _selected; }
            set { Set(ref _selected, value); }
        }
        #endregion


        /// <summary>
        /// A new wrapper always starts unselected.
        /// </summary>
        public SynchronismCellNode(DbProjectNodes node)
        {
            _node = node;
            _selected = false;
        }

        /// <summary>
        /// Leaves Node null until it is assigned, which is what the object initializer in LoadData
        /// does.
        /// </summary>
        public SynchronismCellNode()
            : this(null)
        {

        }
    }

    public class SynchronismCellViewModel : ViewModelBase
    {
        #region 属性
        /// <summary>
        /// Stays null until Execute or Cancel sets it.
        /// </summary>
        private bool? _dialogResult;
        public bool? DialogResultValue
        {
            get { return _dialogResult; }
            set { Set(ref _dialogResult, value); }
        }
       
        private DbProjectNodes _selectedNode;

        public DbProjectNodes SelectedNode
        {
            get { return _selectedNode; }
            set
            {
                Set(ref _selectedNode, value);
            }
        }

        private ObservableCollection<SynchronismCellNode> _synchronismCellNodes; 
        /// <summary>
        /// 同步作业单元树节点
        /// </summary>
        public ObservableCollection<SynchronismCellNode> SynchronismCellNodes
        {
            get { return _synchronismCellNodes; }
            set
            {
                Set(ref _synchronismCellNodes, value);
            }
        }
        
        /// <summary>
        /// 命令集合
        /// </summary>
        public ICommand SelectAllCommonCellSelector
        {
            get;
            set;
        }

        public ICommand ContrarySelectCommonCellSelector
        {
            get;
            set;
        }

        public ICommand CancelCommand
        {
            get;
            set;
        }

        public ICommand ExecuteCommand
        {
            get;
            set;
        }
        #endregion

        public SynchronismCellViewModel()
        {
            // The collection exists from construction, so the select commands have a list to
            // iterate even before LoadData runs.
            SynchronismCellNodes = new GalleryCollection<SynchronismCellNode>();
            SelectAllCommonCellSelector = new RelayCommand(DoSelectAllCommonCellSelector);
            ContrarySelectCommonCellSelector = new RelayCommand(DoContrarySelectCommonCellSelector);
            CancelCommand = new RelayCommand(Cancel);
            ExecuteCommand = new RelayCommand(Execute);
        }


        /// <summary>
        /// Appends to the existing list instead of replacing it, so two calls with three nodes each
        /// leave six wrappers. A null nodeList throws at the foreach, and node does not have to
        /// appear in nodeList.
        /// </summary>
        public void LoadData(DbProjectNodes node, DbProjectNodes[] nodeList)
        {
            SelectedNode = node;
            var nodes = new System.Collections.Generic.List<SynchronismCellNode>();
            foreach (var entity in nodeList)
            {
                var nodeNew= new SynchronismCellNode
                {
                    Node = entity,
                    Selected = false
                };
                nodes.Add(nodeNew);
            }
            // Calls DevExpress's AddRange extension in its static form to add the whole batch to
            // the bound collection.
            DevExpress.Xpf.CodeView.Extensions.AddRange(SynchronismCellNodes, nodes);
        }
        /// <summary>
        /// 确定
        /// </summary>
        private void Execute()
        {
            DialogResultValue = true;
        }
        /// <summary>
        /// 取消
        /// </summary>
        private void Cancel()
        {
            DialogResultValue = false;
        }

        /// <summary>
        /// 全部选择
        /// </summary>
        private void DoSelectAllCommonCellSelector()
        {
            var commonCellSelectors = SynchronismCellNodes;
            // Guards against the setter having been given null, which would otherwise throw inside
            // ForEach.
            if (commonCellSelectors != null)
            {
                commonCellSelectors.ForEach(m =>m.Selected=true);
            }
        }

        /// <summary>
        /// 反选
        /// </summary>
        private void DoContrarySelectCommonCellSelector()
        {
            var commonCellSelectors = SynchronismCellNodes;
            if (commonCellSelectors != null)
            {
                // Flips each flag independently, so flags true, false, false become false, true,
                // true.
                commonCellSelectors.ForEach(m => m.Selected = !m.Selected);
            }
        }

    }
}
