/*
 * Holds one project user group row behind properties that only read or write their fields. The row
 * has an int? group key, the owning project's Guid?, a name, an update time, two int? power codes,
 * a type and an order value. ToExt turns the record into an mProjectUserGroupExt through the
 * reflective ToObject<T> and an optional callback over a one-element list. That subclass adds no
 * members, so the result carries only these same properties.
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
    public class mProjectUserGroup
    {

        private int? _GroupID;
        private Guid? _ProjectID;
        private string _GroupName;
        private DateTime? _UpdateTime;
        /// <summary>
        /// ActionPowerCode and SoftPowerCode are stored as plain int? values; this class neither
        /// reads nor combines their bits.
        /// </summary>
        private int? _ActionPowerCode;
        private int? _SoftPowerCode;
        private int? _GroupType;
        private int? _OrderID;
        public int? GroupID
        {
            get { return _GroupID; }
            set { _GroupID = value; }
        }
        public Guid? ProjectID
        {
            get { return _ProjectID; }
            set { _ProjectID = value; }
        }
        public string GroupName
        {
            get { return _GroupName; }
            set { _GroupName = value; }
        }
        public DateTime? UpdateTime
        {
            get { return _UpdateTime; }
            set { _UpdateTime = value; }
        }
        public int? ActionPowerCode
        {
            get { return _ActionPowerCode; }
            set { _ActionPowerCode = value; }
        }
        public int? SoftPowerCode
        {
            get { return _SoftPowerCode; }
            set { _SoftPowerCode = value; }
        }
        public int? GroupType
        {
            get { return _GroupType; }
            set { _GroupType = value; }
        }
        public int? OrderID
        {
            get { return _OrderID; }
            set { _OrderID = value; }
        }

        /// <summary>
        /// 获得基类对象
        /// </summary>
        public mProjectUserGroup GetBase()
        {
            // Gives back the instance itself typed as the base, not a copy.
            return this;
        }
        /// <summary>
        /// 把对象转换成(object+new的方式)
        /// </summary>
        /// <typeparam name="toObjType">待转换的类型</typeparam>
        /// <returns></returns>
        public object ToObject(Type toObjType)
        {
            // The target type must have a public parameterless constructor; otherwise
            // GetConstructor yields null and the next line throws NullReferenceException.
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
            // InvalidCastException here means toObjType built something that is not a T.
            return (T)newObj;
        }

        /// <summary>
        /// 扩展转换ext
        /// </summary>
        /// <returns></returns>
        public mProjectUserGroupExt ToExt(Action<List<mProjectUserGroupExt>> doModelExtMethod)
        {
            List<mProjectUserGroupExt> res = new List<mProjectUserGroupExt>();
            res.Add(ToObject<mProjectUserGroupExt>(typeof(mProjectUserGroupExt)));
            if (doModelExtMethod != null)
            {
                // The callback may edit the single element or swap it for another object; a null
                // callback is skipped and the converted object is returned as is.
                doModelExtMethod(res);
            }
            // Throws ArgumentOutOfRangeException if the callback removed the element.
            return res[0];
        }
    }

    /// <summary>
    /// 实体类mProject_UserGroup 扩展属性，与实体外参数对应
    /// </summary>
    [Serializable]
    public class mProjectUserGroupExt : mProjectUserGroup
    {
    }
}
