/*
 * Holds one node of a project's file tree as nullable fields behind pass-through properties, and
 * copies itself into other model types. ToObject builds the target type through its public
 * parameterless constructor and lets BaseLib.ToObject fill it from this instance. ToExt runs that
 * conversion into mNodeExt, wraps the result in a one-item list, and lets an optional callback
 * enrich or replace it before the first item is returned. GetBase returns this same instance typed
 * as mNode, and the methods need no call order.
 */
using System;
using System.Collections.Generic;
using VeldeVo.Common;

namespace VeldeVo.CloudCommon.Model {
    /// <summary>
    /// 文件列表
    /// 数据模型:mNode
    /// </summary>
    [Serializable]
    public class mNode {
        /// <summary>
        /// Every field is nullable, so null marks a value that was never set or loaded. The
        /// properties below only read and write these fields with no checks, so any code value or
        /// null is stored as given.
        /// </summary>
        private Guid? _NodeID;
        private string _NodeName;
        private Guid? _ParentID;
        private Guid? _ProjectID;
        private Guid? _SubProjectID;
        private int? _NodeType;
        private DateTime? _AddTime;
        private string _AddUser;
        private DateTime? _UpdateTime;
        private string _UpdateUser;
        private string _NodeIDPath;
        private Guid? _UserID;
        private int? _SyncStatus;
        private string _NodeAlias;
        /// <summary>
        /// Recycle codes are not validated, and RecycleBatch beside it is a timestamp with no rule
        /// here tying the two together.
        /// </summary>
        private int? _RecycleStatus;
        private DateTime? _RecycleBatch;
        private int? _IsPrivate;
        /// <summary>
        /// UID
        /// </summary>
        public Guid? NodeID {
            get {
                return _NodeID; }
            set {
                _NodeID = value; }
        }
        /// <summary>
        /// 名称
        /// </summary>
        public string NodeName {
            get {
                return _NodeName; }
            set {
                _NodeName = value; }
        }
        /// <summary>
        /// 父ID
        /// </summary>
        public Guid? ParentID {
            get {
                return _ParentID; }
            set {
                _ParentID = value; }
        }
        public Guid? ProjectID {
            get {
                return _ProjectID; }
            set {
                _ProjectID = value; }
        }
        public Guid? SubProjectID {
            get {
                return _SubProjectID; }
            set {
                _SubProjectID = value; }
        }
        /// <summary>
        /// 0-文件夹,1-文件
        /// </summary>
        public Int32? NodeType {
            get {
                return _NodeType; }
            set {
                _NodeType = value; }
        }
        public DateTime? AddTime {
            get {
                return _AddTime; }
            set {
                _AddTime = value; }
        }
        public string AddUser {
            get {
                return _AddUser; }
            set {
                _AddUser = value; }
        }
        public DateTime? UpdateTime {
            get {
                return _UpdateTime; }
            set {
                _UpdateTime = value; }
        }
        public string UpdateUser {
            get {
                return _UpdateUser; }
            set {
                _UpdateUser = value; }
        }
        /// <summary>
        /// 路径
        /// </summary>
        public string NodeIDPath {
            get {
                return _NodeIDPath; }
            set {
                _NodeIDPath = value; }
        }
        /// <summary>
        /// 记录创建人ID，只用于上下文接口，通过ToExt方法添加
        /// </summary>
        public Guid? UserID {
            get {
                return _UserID; }
            set {
                _UserID = value; }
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
        /// 节点混淆别名
        /// </summary>
        public String NodeAlias {
            get {
                return _NodeAlias; }
            set {
                _NodeAlias = value; }
        }
        /// <summary>
        /// 回收区中状态-1删除之前的状态 -2批次恢复 -3彻底删除 1进入回收区
        /// </summary>
        public Int32? RecycleStatus {
            get {
                return _RecycleStatus; }
            set {
                _RecycleStatus = value; }
        }
        public DateTime? RecycleBatch {
            get {
                return _RecycleBatch; }
            set {
                _RecycleBatch = value; }
        }
        /// <summary>
        /// 1私有 为null或其他值时共有
        /// </summary>
        public Int32? IsPrivate {
            get {
                return _IsPrivate; }
            set {
                _IsPrivate = value; }
        }

        /// <summary>
        /// 返回基本对象
        /// 用于转换数据类型Model的强类型继承类
        /// </summary>
        /// <returns></returns>
        public mNode GetBase() {
            // Returns the same reference, not a copy, so calling it on an mNodeExt only changes
            // the static type; edits through the result change the original object.
            return this;
        }

        /// <summary>
        /// 转换为强类型的非集合对象
        /// 用于转换数据类型Model的强类型继承类
        /// </summary>
        /// <param name="toObjType">转换为的强类型</param>
        public object ToObject(Type toObjType) {
            // Looks up the public constructor with no parameters; for a type without one this
            // yields null, and the next line throws NullReferenceException.
            var conInfo = toObjType.GetConstructor(new Type[] { });
            var newObj = conInfo.Invoke(null);
            // The new object's contents come from BaseLib.ToObject with this instance as the
            // source; the constructor itself is called with no arguments.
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
            // toObjType and T are independent, so a toObjType that is not assignable to T makes
            // this cast throw InvalidCastException; ToExt passes typeof(mNodeExt) for both, so its
            // cast succeeds.
            return (T)newObj;
        }
        /// <summary>
        ///  转换为指定类型
        /// </summary>
        /// <returns></returns>
        public mNodeExt ToExt(Action<List<mNodeExt>> doModelExtMethod) {
            // A list is handed to the callback so it can modify the item in place or replace it at
            // index 0, and that replacement is what gets returned.
            List<mNodeExt> retLst = new List<mNodeExt>();
            retLst.Add(ToObject<mNodeExt>(typeof(mNodeExt)));
            if (doModelExtMethod != null) {
                // With a null callback this is skipped and the plain converted copy is returned.
                doModelExtMethod(retLst);
            }
            // If the callback empties the list, this index throws ArgumentOutOfRangeException.
            return retLst[0];
        }
    }
}
