/*
 * Represents one request record with an int? key, a user Guid?, a project Guid? and an int?
 * status, all nullable fields behind pass-through properties. ToExt produces an
 * mProjectUserRequestExt, which declares nothing of its own, by way of ToObject<T> and an optional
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
    public class mProjectUserRequest
    {

        private int? _ReqID;
        private Guid? _UserID;
        private Guid? _ProjectID;
        /// <summary>
        /// Status accepts any int or null; no allowed values are enforced here.
        /// </summary>
        private int? _Status;
        public int? ReqID
        {
            get { return _ReqID; }
            set { _ReqID = value; }
        }
        public Guid? UserID
        {
            get { return _UserID; }
            set { _UserID = value; }
        }
        public Guid? ProjectID
        {
            get { return _ProjectID; }
            set { _ProjectID = value; }
        }
        public int? Status
        {
            get { return _Status; }
            set { _Status = value; }
        }

        /// <summary>
        /// 获得基类对象
        /// </summary>
        public mProjectUserRequest GetBase()
        {
            // Same reference the caller already holds, only typed as the base class.
            return this;
        }
        /// <summary>
        /// 把对象转换成(object+new的方式)
        /// </summary>
        /// <typeparam name="toObjType">待转换的类型</typeparam>
        /// <returns></returns>
        public object ToObject(Type toObjType)
        {
            // When toObjType has no public parameterless constructor this is null, and the
            // following Invoke throws NullReferenceException.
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
            // The cast throws InvalidCastException if the object built from toObjType is not a T.
            return (T)newObj;
        }

        /// <summary>
        /// 扩展转换ext
        /// </summary>
        /// <returns></returns>
        public mProjectUserRequestExt ToExt(Action<List<mProjectUserRequestExt>> doModelExtMethod)
        {
            List<mProjectUserRequestExt> res = new List<mProjectUserRequestExt>();
            // mProjectUserRequestExt has only its implicit parameterless constructor, which the
            // reflective lookup finds.
            res.Add(ToObject<mProjectUserRequestExt>(typeof(mProjectUserRequestExt)));
            if (doModelExtMethod != null)
            {
                doModelExtMethod(res);
            }
            // Index 0 holds either the converted object or what the callback put in its place.
            return res[0];
        }
    }

    /// <summary>
    /// 实体类mProject_UserRequest 扩展属性，与实体外参数对应
    /// </summary>
    [Serializable]
    public class mProjectUserRequestExt : mProjectUserRequest
    {
    }
}
