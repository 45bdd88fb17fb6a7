/*
 * One detail item of a project: its own id, a name that doubles as the item key, the owning
 * project id, content text, an external reference id and an order. NodeGuid and ParentNodeGuid
 * place it in a node tree, and InfoStoreItemKey links it to an info store entry. All storage goes
 * through the Set inherited via ModifiableModelBase.
 */
using GalaSoft.MvvmLight;

namespace VeldeVo.ZL.Entity.Models
{
    /// <summary>
    /// 工程明细项模型
    /// </summary>
    public class CompanyItemModel : ModifiableModelBase
    {
        private string _id;
        /// <summary>
        /// 主键
        /// </summary>
        public string Id
        {
            get { return _id; }
            set { Set(ref _id, value); }
        }
        private string _name;
        /// <summary>
        /// 名称
        /// </summary>
        public string Name
        {
            get { return _name; }
            set { Set(ref _name, value); }
        }
        private string _companyId;
        /// <summary>
        /// 工程ID
        /// </summary>
        public string CompanyId
        {
            get { return _companyId; }
            set { Set(ref _companyId, value); }
        }
        private string _content;
        /// <summary>
        /// 内容
        /// </summary>
        public string Content
        {
            get { return _content; }
            set { Set(ref _content, value); }
        }
        private string _refrenceId;
        /// <summary>
        /// 外部关联Id
        /// </summary>
        public string RefrenceId
        {
            get { return _refrenceId; }
            set { Set(ref _refrenceId, value); }
        }
        private int _orderId;
        /// <summary>
        /// 顺序ID
        /// </summary>
        public int OrderId
        {
            get { return _orderId; }
            set { Set(ref _orderId, value); }
        }

        private string _infoStoreItemKey;
        private bool _isControl;
        /// <summary>
        /// Node links are plain strings; nothing here checks that ParentNodeGuid names an existing
        /// node or differs from NodeGuid.
        /// </summary>
        private string _nodeGuid;
        private string _parentNodeGuid;

        /// <summary>项的键（即 Name），如 CompanyItemKey.Name</summary>
        public string Key
        {
            // Key has no field of its own: reading returns Name and writing assigns Name, so the
            // two can never differ and every change passes through Name's setter.
            get { return Name; }
            set { Name = value; }
        }

        /// <summary>所属单位的信息键</summary>
        public string InfoStoreItemKey
        {
            get { return _infoStoreItemKey; }
            // These setters pass the property name as a string literal, so renaming a property
            // without editing the literal leaves the reported name stale.
            set { Set(ref _infoStoreItemKey, value, "InfoStoreItemKey"); }
        }

        /// <summary>是否为联动控制的项（修改后同步到下级）</summary>
        public bool IsControl
        {
            get { return _isControl; }
            set { Set(ref _isControl, value, "IsControl"); }
        }

        public string NodeGuid
        {
            get { return _nodeGuid; }
            set { Set(ref _nodeGuid, value, "NodeGuid"); }
        }

        public string ParentNodeGuid
        {
            get { return _parentNodeGuid; }
            set { Set(ref _parentNodeGuid, value, "ParentNodeGuid"); }
        }
    }
}
