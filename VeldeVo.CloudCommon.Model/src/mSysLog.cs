/*
 * Holds one system log entry in nullable fields behind pass-through properties. It has a user
 * name, software and system ids, a module name, a separate problem system and module, a type,
 * content, a repair method text and a time. SystemName at the end is an auto-property with no
 * backing field declared here. ToExt produces an mSysLogExt through ToObject<T> and an optional
 * callback over a one-element list.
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
    public class mSysLog
    {

        private int? _LogId;
        private string _UserName;
        private int? _LogSoftId;
        private int? _LogSystemId;
        private string _LogModuleName;
        /// <summary>
        /// ProblemSystemId and ProblemModuleName are independent of LogSystemId and LogModuleName;
        /// nothing here requires them to match.
        /// </summary>
        private int? _ProblemSystemId;
        private string _ProblemModuleName;
        private int? _LogType;
        private string _LogContent;
        private string _RepairMethod;
        private DateTime? _LogTime;
        public int? LogId
        {
            get { return _LogId; }
            set { _LogId = value; }
        }
        public string UserName
        {
            get { return _UserName; }
            set { _UserName = value; }
        }
        public int? LogSoftId
        {
            get { return _LogSoftId; }
            set { _LogSoftId = value; }
        }
        public int? LogSystemId
        {
            get { return _LogSystemId; }
            set { _LogSystemId = value; }
        }
        public string LogModuleName
        {
            get { return _LogModuleName; }
            set { _LogModuleName = value; }
        }
        public int? ProblemSystemId
        {
            get { return _ProblemSystemId; }
            set { _ProblemSystemId = value; }
        }
        public string ProblemModuleName
        {
            get { return _ProblemModuleName; }
            set { _ProblemModuleName = value; }
        }
        public int? LogType
        {
            get { return _LogType; }
            set { _LogType = value; }
        }
        public string LogContent
        {
            get { return _LogContent; }
            set { _LogContent = value; }
        }
        public string RepairMethod
        {
            get { return _RepairMethod; }
            set { _RepairMethod = value; }
        }
        public DateTime? LogTime
        {
            get { return _LogTime; }
            set { _LogTime = value; }
        }

        /// <summary>
        /// 获得基类对象
        /// </summary>
        public mSysLog GetBase()
        {
            // Returns this instance itself under the base type.
            return this;
        }
        /// <summary>
        /// 把对象转换成(object+new的方式)
        /// </summary>
        /// <typeparam name="toObjType">待转换的类型</typeparam>
        /// <returns></returns>
        public object ToObject(Type toObjType)
        {
            // Without a public parameterless constructor on toObjType this is null, and the next
            // line throws NullReferenceException.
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
            // Throws InvalidCastException if the created object is not a T.
            return (T)newObj;
        }

        /// <summary>
        /// 扩展转换ext
        /// </summary>
        /// <returns></returns>
        public mSysLogExt ToExt(Action<List<mSysLogExt>> doModelExtMethod)
        {
            List<mSysLogExt> res = new List<mSysLogExt>();
            res.Add(ToObject<mSysLogExt>(typeof(mSysLogExt)));
            if (doModelExtMethod != null)
            {
                // The callback may edit the single element or replace it.
                doModelExtMethod(res);
            }
            // An empty list after the callback causes ArgumentOutOfRangeException here.
            return res[0];
        }
        /// <summary>
        /// Declared as an auto-property after ToExt rather than with a private field like the
        /// others; it is still a member of mSysLog and starts null.
        /// </summary>
        public string SystemName { get; set; }
    }
}
