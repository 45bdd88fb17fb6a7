/*
 * Holds one subproject revision record, with each value in a nullable field behind a pass-through
 * property. It has a Guid? revision key, the subproject's Guid? and name, and a long? revision
 * number. It also has the updating user and date, a status, a remark and an IsHide value.
 * mSubProjectExt carries one of these objects. ToExt turns it into an mSubProjectRevisionExt,
 * which adds no members, through ToObject<T> and an optional callback over a one-element list.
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
    public class mSubProjectRevision
    {

        private Guid? _RevisionId;
        private Guid? _SubProjectID;
        private string _SubProjectName;
        /// <summary>
        /// SubProjectRevisionId is long? and separate from the Guid? RevisionId above, so the
        /// record carries two kinds of revision identifier.
        /// </summary>
        private long? _SubProjectRevisionId;
        private string _UpdateUser;
        private DateTime? _UpdateDate;
        private int? _Status;
        private string _Remark;
        /// <summary>
        /// IsHide is an int? rather than a bool, so it accepts any int or null.
        /// </summary>
        private int? _IsHide;
        public Guid? RevisionId
        {
            get { return _RevisionId; }
            set { _RevisionId = value; }
        }
        public Guid? SubProjectID
        {
            get { return _SubProjectID; }
            set { _SubProjectID = value; }
        }
        public string SubProjectName
        {
            get { return _SubProjectName; }
            set { _SubProjectName = value; }
        }
        public long? SubProjectRevisionId
        {
            get { return _SubProjectRevisionId; }
            set { _SubProjectRevisionId = value; }
        }
        public string UpdateUser
        {
            get { return _UpdateUser; }
            set { _UpdateUser = value; }
        }
        public DateTime? UpdateDate
        {
            get { return _UpdateDate; }
            set { _UpdateDate = value; }
        }
        public int? Status
        {
            get { return _Status; }
            set { _Status = value; }
        }
        public string Remark
        {
            get { return _Remark; }
            set { _Remark = value; }
        }
        public int? IsHide
        {
            get { return _IsHide; }
            set { _IsHide = value; }
        }

        /// <summary>
        /// 获得基类对象
        /// </summary>
        public mSubProjectRevision GetBase()
        {
            // The same object comes back, not a copy.
            return this;
        }
        /// <summary>
        /// 把对象转换成(object+new的方式)
        /// </summary>
        /// <typeparam name="toObjType">待转换的类型</typeparam>
        /// <returns></returns>
        public object ToObject(Type toObjType)
        {
            // If the type has no public parameterless constructor, GetConstructor returns null and
            // Invoke on the next line throws NullReferenceException.
            ConstructorInfo constructor = toObjType.GetConstructor(System.Type.EmptyTypes);
            object newObj = constructor.Invoke(null);
            // This record is handed to BaseLib.ToObject as the first argument, and only the new
            // object is returned.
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
            // The cast throws InvalidCastException when toObjType and T disagree.
            return (T)newObj;
        }

        /// <summary>
        /// 扩展转换ext
        /// </summary>
        /// <returns></returns>
        public mSubProjectRevisionExt ToExt(Action<List<mSubProjectRevisionExt>> doModelExtMethod)
        {
            List<mSubProjectRevisionExt> res = new List<mSubProjectRevisionExt>();
            res.Add(ToObject<mSubProjectRevisionExt>(typeof(mSubProjectRevisionExt)));
            if (doModelExtMethod != null)
            {
                doModelExtMethod(res);
            }
            // Returns whatever the callback left in the list, or the converted object when no
            // callback was passed.
            return res[0];
        }
    }

    /// <summary>
    /// 实体类mSubProjectRevision 扩展属性，与实体外参数对应
    /// </summary>
    [Serializable]
    public class mSubProjectRevisionExt : mSubProjectRevision
    {
    }
}
