/*
 * Carries one project log row as nullable fields behind pass-through properties. ToExt creates an
 * mProjectLogExt through ToObject<T>, lets an optional callback work on it inside a one-element
 * list, and returns index 0. ToObject builds the target with its public parameterless constructor
 * and passes it with this object to BaseLib.ToObject. mProjectLogExt adds paging values, an
 * ordering code and a date range.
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
    public class mProjectLog
    {

        private int? _LogID;
        private int? _LogType;
        private string _LogContent;
        private DateTime? _LogTime;
        private string _Creator;
        /// <summary>
        /// CreatorID is a string while ProjectID is Guid?, so the two identifiers are stored in
        /// different forms.
        /// </summary>
        private string _CreatorID;
        private int? _CoId;
        private int? _LogSubType;
        private Guid? _ProjectID;
        private string _ProjectName;
        public int? LogID
        {
            get { return _LogID; }
            set { _LogID = value; }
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
        public DateTime? LogTime
        {
            get { return _LogTime; }
            set { _LogTime = value; }
        }
        public string Creator
        {
            get { return _Creator; }
            set { _Creator = value; }
        }
        public string CreatorID
        {
            get { return _CreatorID; }
            set { _CreatorID = value; }
        }
        public int? CoId
        {
            get { return _CoId; }
            set { _CoId = value; }
        }
        public int? LogSubType
        {
            get { return _LogSubType; }
            set { _LogSubType = value; }
        }
        public Guid? ProjectID
        {
            get { return _ProjectID; }
            set { _ProjectID = value; }
        }
        public string ProjectName
        {
            get { return _ProjectName; }
            set { _ProjectName = value; }
        }

        /// <summary>
        /// 获得基类对象
        /// </summary>
        public mProjectLog GetBase()
        {
            // Returns this same instance under the base type; no copy is made.
            return this;
        }
        /// <summary>
        /// 把对象转换成(object+new的方式)
        /// </summary>
        /// <typeparam name="toObjType">待转换的类型</typeparam>
        /// <returns></returns>
        public object ToObject(Type toObjType)
        {
            // A type without a public parameterless constructor makes GetConstructor return null,
            // and the Invoke below then throws NullReferenceException.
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
            // The created object is cast to T, which throws InvalidCastException if toObjType does
            // not produce a T.
            ConstructorInfo constructor = toObjType.GetConstructor(System.Type.EmptyTypes);
            object newObj = constructor.Invoke(null);
            BaseLib.ToObject(this, newObj);
            return (T)newObj;
        }

        /// <summary>
        /// 扩展转换ext
        /// </summary>
        /// <returns></returns>
        public mProjectLogExt ToExt(Action<List<mProjectLogExt>> doModelExtMethod)
        {
            List<mProjectLogExt> res = new List<mProjectLogExt>();
            // The type argument and the Type object match here, so the cast in ToObject<T>
            // succeeds.
            res.Add(ToObject<mProjectLogExt>(typeof(mProjectLogExt)));
            if (doModelExtMethod != null)
            {
                doModelExtMethod(res);
            }
            // Returns whatever the callback left at index 0, which may be a replacement object; an
            // emptied list makes this throw ArgumentOutOfRangeException.
            return res[0];
        }
    }

    /// <summary>
    /// 实体类mProjectLog 扩展属性，与实体外参数对应
    /// </summary>
    [Serializable]
    public class mProjectLogExt : mProjectLog
    {
        public int? CurPage { get; set; }
        public int? PageSize { get; set; }
        /// <summary>
        /// OrderBy is an int?, so any ordering choice is passed as a number; nothing in this class
        /// limits its range.
        /// </summary>
        public int? OrderBy { get; set; }
        /// <summary>
        /// BeginDate and EndDate are stored as given and either may be null; no check here keeps
        /// BeginDate at or before EndDate.
        /// </summary>
        public DateTime? BeginDate { get; set; }
        public DateTime? EndDate { get; set; }
    }
}
