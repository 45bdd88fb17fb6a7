/*
 * Wraps a node as a bindable tree item. nodeName and isSelected raise PropertyChanged, while
 * isExpanded does not. The child collection starts empty and is filled by callers. The name is
 * copied from the node once, at construction, so later changes to Node.NodeName do not appear in
 * nodeName.
 */
using VeldeVo.CloudCommon.Model;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace VeldeVo.CloudClient.ViewModel
{
    public class foldTreeNode : INotifyPropertyChanged
    {
        private string _nodeName;

        public string nodeName
        {
            get { return this._nodeName; }
            set
            {
                this._nodeName = value;
                //处理属性变更通知
                OnPropertyChanged("nodeName");
            }
        }

        private bool _isSelected;

        public bool isSelected
        {
            get { return this._isSelected; }
            set
            {
                this._isSelected = value;
                //处理属性变更通知
                OnPropertyChanged("isSelected");
            }
        }

        /// <summary>
        /// 判断当前节点是否处于展开状态
        /// </summary>
        public bool isExpanded { get; set; }

        /// <summary>
        /// 文件节点实体
        /// </summary>
        public mNodeExt Node { get; set; }

        /// <summary>
        /// 子节点集合
        /// </summary>
        public ObservableCollection<foldTreeNode> childrenNode { get; set; }

        public foldTreeNode(mNodeExt node)
        {
            this.Node = node;
            // node must not be null: its NodeName is read here.
            this.nodeName = node.NodeName;
            this.childrenNode = new ObservableCollection<foldTreeNode>();
        }

        //声明属性变更事件
        public event PropertyChangedEventHandler PropertyChanged;

        //属性变更通知方法
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
