/*
 * Records one server exception as an int? key, a message, method and class names, a time and a
 * free-form OtherData string. Each value sits in a nullable field behind a pass-through property.
 * ToExt builds an mServerExceptionExt, which adds no members, through the reflective ToObject<T>
 * and an optional callback over a one-element list.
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
    public class mServerException
    {

        private int? _ExceptionID;
        private string _ExceptionMsg;
        private string _MethodName;
        private DateTime? _ExceptionTime;
        /// <summary>
        /// OtherData is stored as an unparsed string; this class imposes no format on it.
        /// </summary>
        private string _OtherData;
        private string _ClassName;
        public int? ExceptionID
        {
            get { return _ExceptionID; }
            set { _ExceptionID = value; }
        }
        public string ExceptionMsg
        {
            get { return _ExceptionMsg; }
            set { _ExceptionMsg = value; }
        }
        public string MethodName
        {
            get { return _MethodName; }
            set { _MethodName = value; }
        }
        public DateTime? ExceptionTime
        {
            get { return _ExceptionTime; }
            set { _ExceptionTime = value; }
        }
        public string OtherData
        {
            get { return _OtherData; }
            set { _OtherData = value; }
        }
        public string ClassName
        {
            get { return _ClassName; }
            set { _ClassName = value; }
        }

        /// <summary>
        /// 获得基类对象
        /// </summary>
        public mServerException GetBase()
        {
            // Returns this instance rather than a copy.
            return this;
        }
        /// <summary>
        /// 把对象转换成(object+new的方式)
        /// </summary>
        /// <typeparam name="toObjType">待转换的类型</typeparam>
        /// <returns></returns>
        public object ToObject(Type toObjType)
        {
            // For a type without a public parameterless constructor this returns null, and Invoke
            // then throws NullReferenceException.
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
            // Throws InvalidCastException when the created object is not a T.
            return (T)newObj;
        }

        /// <summary>
        /// 扩展转换ext
        /// </summary>
        /// <returns></returns>
        public mServerExceptionExt ToExt(Action<List<mServerExceptionExt>> doModelExtMethod)
        {
            List<mServerExceptionExt> res = new List<mServerExceptionExt>();
            res.Add(ToObject<mServerExceptionExt>(typeof(mServerExceptionExt)));
            if (doModelExtMethod != null)
            {
                // Runs only when a callback was given; with null, the converted object is returned
                // unchanged.
                doModelExtMethod(res);
            }
            // An empty list after the callback makes this throw ArgumentOutOfRangeException.
            return res[0];
        }
    }

    /// <summary>
    /// 实体类mServerException 扩展属性，与实体外参数对应
    /// </summary>
    [Serializable]
    public class mServerExceptionExt : mServerException
    {
    }
}
