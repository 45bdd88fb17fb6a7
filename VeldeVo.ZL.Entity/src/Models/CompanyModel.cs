/*
 * A project node holding an id and order, a node guid and name, a type id, a project name, the key
 * of its info store entry and an untyped Content payload. Every setter stores its value through
 * the Set inherited via ModifiableModelBase.
 */
using GalaSoft.MvvmLight;
using VeldeVo.ZL.Entity.Models;

namespace VeldeVo.ZL.Entity.Models
{
    /// <summary>
    /// 工程
    /// </summary>
    public class CompanyModel : ModifiableModelBase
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
        private int _orderId;
        /// <summary>
        /// 排序ID
        /// </summary>
        public int OrderId
        {
            get { return _orderId; }
            set { Set(ref _orderId, value); }
        }

        /// <summary>
        /// NodeGuid is a string, not a Guid, so any text is accepted and its format is never
        /// checked.
        /// </summary>
        private string _nodeGuid;

        public string NodeGuid
        {
            get { return _nodeGuid; }
            set { Set(ref _nodeGuid, value); }
        }

        private string _nodeName;
        /// <summary>
        /// 节点名称
        /// </summary>
        public string NodeName
        {
            get { return _nodeName; }
            set { Set(ref _nodeName, value); }
        }

        private int _typeId;

        public int TypeId
        {
            get { return _typeId; }
            set { Set(ref _typeId, value); }
        }

        /// <summary>
        /// Typed as object, so any value fits and readers must cast it to the type they expect; a
        /// wrong cast fails at run time.
        /// </summary>
        private object _content;
        /// <summary>
        /// 内容
        /// </summary>
        public object Content
        {
            get { return _content; }
            set { Set(ref _content, value); }
        }
        private string _companyName;
        /// <summary>
        /// 工程名称
        /// </summary>
        public string CompanyName
        {
            get { return _companyName; }
            set { Set(ref _companyName, value); }
        }
        private string _infoStoreItemKey;
        /// <summary>
        /// 工程类集的主键
        /// </summary>
        public string InfoStoreItemKey
        {
            get { return _infoStoreItemKey; }
            set { Set(ref _infoStoreItemKey, value); }
        }
    }
}
