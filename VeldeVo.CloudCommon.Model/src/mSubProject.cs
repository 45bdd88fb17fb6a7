/*
 * Holds one subproject row, with each value in a nullable field behind a pass-through property.
 * The row has its Guid? key and parent project key, an app id, and a lock state with the locking
 * user's Guid? and display name. It also has add and update audit values, a sync status, and a
 * recycle status with a batch time. ToExt builds an mSubProjectExt through the reflective
 * ToObject<T> and an optional callback over a one-element list. That subclass adds paging values,
 * a node object, an mSubProjectRevision object and a nullable report flag.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Xml.Serialization;
using System.Reflection;
using System.Web;
using System.Web.SessionState;
using VeldeVo.Common;

namespace VeldeVo.CloudCommon.Model
{
    /// <summary>
    /// 对应的存储过程返回的具体Model属性信息，与数据库中表字段信息相同
    /// </summary>
    [Serializable]
    public class mSubProject
    {

        private Guid? _SubProjectId;
        private Guid? _ProjectId;
        private int? _AppId;
        private int? _LockState;
        /// <summary>
        /// LockUser holds a Guid? while LockUserTrueName below holds a separate string; nothing
        /// here keeps these two or LockState consistent.
        /// </summary>
        private Guid? _LockUser;
        private string _SubProjectName;
        private DateTime? _AddTime;
        private string _AddUser;
        /// <summary>
        /// AddUser is a string and AddUserID a Guid?; the update side has only the UpdateUser
        /// string.
        /// </summary>
        private Guid? _AddUserID;
        private DateTime? _UpdateTime;
        private string _UpdateUser;
        private string _LockUserTrueName;
        private int? _SyncStatus;
        private int? _RecycleStatus;
        /// <summary>
        /// RecycleBatch is a DateTime? set independently of RecycleStatus.
        /// </summary>
        private DateTime? _RecycleBatch;
        public Guid? SubProjectId
        {
            get { return _SubProjectId; }
            set { _SubProjectId = value; }
        }
        public Guid? ProjectId
        {
            get { return _ProjectId; }
            set { _ProjectId = value; }
        }
        public int? AppId
        {
            get { return _AppId; }
            set { _AppId = value; }
        }
        public int? LockState
        {
            get { return _LockState; }
            set { _LockState = value; }
        }
        public Guid? LockUser
        {
            get { return _LockUser; }
            set { _LockUser = value; }
        }
        public string SubProjectName
        {
            get { return _SubProjectName; }
            set { _SubProjectName = value; }
        }
        public DateTime? AddTime
        {
            get { return _AddTime; }
            set { _AddTime = value; }
        }
        public string AddUser
        {
            get { return _AddUser; }
            set { _AddUser = value; }
        }
        public Guid? AddUserID
        {
            get { return _AddUserID; }
            set { _AddUserID = value; }
        }
        public DateTime? UpdateTime
        {
            get { return _UpdateTime; }
            set { _UpdateTime = value; }
        }
        public string UpdateUser
        {
            get { return _UpdateUser; }
            set { _UpdateUser = value; }
        }
        public string LockUserTrueName
        {
            get { return _LockUserTrueName; }
            set { _LockUserTrueName = value; }
        }
        public int? SyncStatus
        {
            get { return _SyncStatus; }
            set { _SyncStatus = value; }
        }
        public int? RecycleStatus
        {
            get { return _RecycleStatus; }
            set { _RecycleStatus = value; }
        }
        public DateTime? RecycleBatch
        {
            get { return _RecycleBatch; }
            set { _RecycleBatch = value; }
        }

        /// <summary>
        /// 获得基类对象
        /// </summary>
        public mSubProject GetBase()
        {
            // Hands back this instance typed as mSubProject; no new object is made.
            return this;
        }
        /// <summary>
        /// 把对象转换成(object+new的方式)
        /// </summary>
        /// <typeparam name="toObjType">待转换的类型</typeparam>
        /// <returns></returns>
        public object ToObject(Type toObjType)
        {
            // toObjType needs a public parameterless constructor; without one this returns null
            // and the next line throws NullReferenceException.
            ConstructorInfo constructor = toObjType.GetConstructor(System.Type.EmptyTypes);
            object newObj = constructor.Invoke(null);
            BaseLib.ToObject(this, newObj);
            return newObj;
        }
        /// <summary>
        /// 把对象转换成(object+new的方式)
        /// </summary>
        /// <param name="toObjType">待转换的类型</param>
        /// <returns></returns>
        public T ToObject<T>(Type toObjType)
        {
            ConstructorInfo constructor = toObjType.GetConstructor(System.Type.EmptyTypes);
            object newObj = constructor.Invoke(null);
            BaseLib.ToObject(this, newObj);
            // InvalidCastException here means toObjType does not produce a T.
            return (T)newObj;
        }

        /// <summary>
        /// 扩展转换ext
        /// </summary>
        /// <returns></returns>
        public mSubProjectExt ToExt(Action<List<mSubProjectExt>> doModelExtMethod)
        {
            List<mSubProjectExt> res = new List<mSubProjectExt>();
            res.Add(ToObject<mSubProjectExt>(typeof(mSubProjectExt)));
            if (doModelExtMethod != null)
            {
                // The callback may assign res[0] to another mSubProjectExt, and that object is
                // then returned instead.
                doModelExtMethod(res);
            }
            // If the callback empties the list, this indexer throws ArgumentOutOfRangeException.
            return res[0];
        }
    }

    /// <summary>
    /// 实体类SubProject 扩展属性，与实体外参数对应
    /// </summary>
    [Serializable]
    public class mSubProjectExt : mSubProject
    {
        public int? CurPage { get; set; }
        /// <summary>
        /// SubProjectNode and SubProjectRevision below are reference properties that start null;
        /// ToExt's own code does not set them.
        /// </summary>
        public int? PageSize { get; set; }
        /// <summary>
        /// 子项节点信息
        /// </summary>
        public mNodeExt SubProjectNode { get; set; }

        /// <summary>
        /// 专业模型状态回退要回退的文件
        /// </summary>
        public mSubProjectRevision SubProjectRevision { get; set; }
        /// <summary>
        /// bool? gives three states: null when unset, plus true and false.
        /// </summary>
        public bool? HasReport { get; set; }
    }
}
