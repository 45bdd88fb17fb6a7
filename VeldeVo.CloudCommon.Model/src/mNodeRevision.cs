/*
 * Holds one revision record of a node, the name, user and time saved for a numbered change, as
 * nullable fields behind pass-through properties. ToObject creates the target through reflection
 * and fills it via BaseLib.ToObject. ToExt produces an mNodeRevisionExt and lets an optional
 * callback adjust a one-item list before returning its first item. GetBase returns this instance
 * unchanged.
 */
using System;
using System.Collections.Generic;
using VeldeVo.Common;

namespace VeldeVo.CloudCommon.Model {
    /// <summary>
    /// 版本
    /// 数据模型:mNodeRevision
    /// </summary>
    [Serializable]
    public class mNodeRevision {
        /// <summary>
        /// RevisionId is a Guid key while NodeRevisionId below is a 64-bit sequence number; the two
        /// are separate values and neither is generated by this class.
        /// </summary>
        private Guid? _RevisionId;
        private Guid? _NodeId;
        private Int64? _NodeRevisionId;
        private String _NodeName;
        private String _AddUser;
        private DateTime? _AddTime;
        /// <summary>
        /// IsCurrent, IsDel and SyncStatus are stored as given, with no range check on the codes.
        /// </summary>
        private Int32? _IsCurrent;
        private Int32? _IsDel;
        private Int32? _SyncStatus;
        /// <summary>
        /// 主键
        /// </summary>
        public Guid? RevisionId {
            get {
                return _RevisionId; }
            set {
                _RevisionId = value; }
        }
        /// <summary>
        /// 节点ID
        /// </summary>
        public Guid? NodeId {
            get {
                return _NodeId; }
            set {
                _NodeId = value; }
        }
        /// <summary>
        /// 修改本节点时候的系统的序列，每一个操作执行之前，SEQ会自动＋1
        /// </summary>
        public Int64? NodeRevisionId {
            get {
                return _NodeRevisionId; }
            set {
                _NodeRevisionId = value; }
        }
        /// <summary>
        /// 节点名称，每一个操作前，将名字保存下来
        /// </summary>
        public String NodeName {
            get {
                return _NodeName; }
            set {
                _NodeName = value; }
        }
        /// <summary>
        /// 操作用户
        /// </summary>
        public String AddUser {
            get {
                return _AddUser; }
            set {
                _AddUser = value; }
        }
        /// <summary>
        /// 修改的时间
        /// </summary>
        public DateTime? AddTime {
            get {
                return _AddTime; }
            set {
                _AddTime = value; }
        }
        /// <summary>
        /// 是否当前状态。不做为修改条件
        /// </summary>
        public Int32? IsCurrent {
            get {
                return _IsCurrent; }
            set {
                _IsCurrent = value; }
        }
        /// <summary>
        /// 删除标识 1已删除 0正常
        /// </summary>
        public Int32? IsDel {
            get {
                return _IsDel; }
            set {
                _IsDel = value; }
        }
        /// <summary>
        /// 0未同步1已同步
        /// </summary>
        public Int32? SyncStatus {
            get {
                return _SyncStatus; }
            set {
                _SyncStatus = value; }
        }

        /// <summary>
        /// 返回基本对象
        /// 用于转换数据类型Model的强类型继承类
        /// </summary>
        /// <returns></returns>
        public mNodeRevision GetBase() {
            // Same reference, not a copy.
            return this;
        }

        /// <summary>
        /// 转换为强类型的非集合对象
        /// 用于转换数据类型Model的强类型继承类
        /// </summary>
        /// <param name="toObjType">转换为的强类型</param>
        public object ToObject(Type toObjType) {
            // A target type without a public parameterless constructor leaves conInfo null, so
            // Invoke throws NullReferenceException.
            var conInfo = toObjType.GetConstructor(new Type[] { });
            var newObj = conInfo.Invoke(null);
            BaseLib.ToObject(this, newObj);
            return newObj;
        }
        /// <summary>
        /// 转换为强类型的非集合对象
        /// 用于转换数据类型Model的强类型继承类
        /// </summary>
        /// <param name="toObjType">转换为的强类型</param>
        public T ToObject<T>(Type toObjType) {
            var conInfo = toObjType.GetConstructor(new Type[] { });
            var newObj = conInfo.Invoke(null);
            BaseLib.ToObject(this, newObj);
            // Throws InvalidCastException when toObjType is not assignable to T.
            return (T)newObj;
        }
        /// <summary>
        ///  转换为指定类型
        /// </summary>
        /// <returns></returns>
        public mNodeRevisionExt ToExt(Action<List<mNodeRevisionExt>> doModelExtMethod) {
            List<mNodeRevisionExt> retLst = new List<mNodeRevisionExt>();
            // Nothing in this method sets mNodeRevisionExt.ProjectFile; a caller that needs it can
            // set it in the callback.
            retLst.Add(ToObject<mNodeRevisionExt>(typeof(mNodeRevisionExt)));
            if (doModelExtMethod != null) {
                doModelExtMethod(retLst);
            }
            // Returns whatever sits at index 0 after the callback, so a replacement item is
            // returned; an emptied list makes this throw ArgumentOutOfRangeException.
            return retLst[0];
        }
    }
}
