/*
 * Example record with identity, tree node, name, path, order, type, and creator and modifier audit
 * fields. Apart from Id, each setter writes its field and then calls RaisePropertyChanged with a
 * hard-coded name, so listeners hear about every assignment, even one that repeats the current
 * value, unlike the Set-based models.
 */
using System;
using System.Xml.Serialization;
using GalaSoft.MvvmLight;

namespace VeldeVo.ZL.Entity.Models
{
    /// <summary>
    /// 范例数据模型
    /// </summary>
    public class ExampleModel : ObservableObject
    {
        private Guid _id;
        /// <summary>
        /// 主键
        /// </summary>
        public Guid Id
        {
            get { return _id; }
            // Id is assigned without any notification, so listeners do not see Id changes.
            set { _id = value; }
        }
        /// <summary>
        /// Until assigned, NodeId is Guid.Empty, and nothing here checks that it refers to an
        /// existing node.
        /// </summary>
        private Guid _nodeId;
        /// <summary>
        /// 节点ID
        /// </summary>
        public Guid NodeId
        {
            get { return _nodeId; }
            set
            {
                _nodeId = value;
                // The string must match the property name exactly; a rename that misses it reports
                // the change under the old name.
                RaisePropertyChanged("NodeId");
            }
        }
        private string _exampleName;
        /// <summary>
        /// 范例名称
        /// </summary>
        public string ExampleName
        {
            get { return _exampleName; }
            set
            {
                _exampleName = value;
                RaisePropertyChanged("ExampleName");
            }
        }
        private string _examplePath;
        /// <summary>
        /// 范例路径
        /// </summary>
        public string ExamplePath
        {
            get { return _examplePath; }
            set
            {
                _examplePath = value;
                RaisePropertyChanged("ExamplePath");
            }
        }
        private int _orderId;
        /// <summary>
        /// 排序ID
        /// </summary>
        public int OrderId
        {
            get { return _orderId; }
            set
            {
                _orderId = value;
                RaisePropertyChanged("OrderId");
            }
        }
        private string _createUser;
        /// <summary>
        /// 创建者
        /// </summary>
        public string CreateUser
        {
            get { return _createUser; }
            set
            {
                _createUser = value;
                RaisePropertyChanged("CreateUser");
            }
        }
        /// <summary>
        /// Until set, this holds default(DateTime), which equals DateTime.MinValue; nothing here
        /// fills it in automatically.
        /// </summary>
        private DateTime _createTime;
        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime CreateTime
        {
            get { return _createTime; }
            set
            {
                _createTime = value;
                RaisePropertyChanged("CreateTime");
            }
        }
        private string _modifyUser;
        /// <summary>
        /// 修改人
        /// </summary>
        public string ModifyUser
        {
            get { return _modifyUser; }
            set
            {
                _modifyUser = value;
                RaisePropertyChanged("ModifyUser");
            }
        }
        /// <summary>
        /// LastModifyTime and ModifyUser are ordinary properties; nothing updates them when other
        /// fields change, so callers must set them.
        /// </summary>
        private DateTime _lastModifyTime;
        /// <summary>
        /// 上次修改时间
        /// </summary>
        public DateTime LastModifyTime
        {
            get { return _lastModifyTime; }
            set
            {
                _lastModifyTime = value;
                RaisePropertyChanged("LastModifyTime");
            }
        }
        private int _typeId;
        /// <summary>
        /// 范例类型
        /// </summary>
        public int TypeId
        {
            get { return _typeId; }
            set
            {
                _typeId = value;
                RaisePropertyChanged("TypeId");
            }
        }
    }
}
