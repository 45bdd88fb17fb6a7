/*
 * Describes one recycle bin entry: who recycled it and when, its business name, type and size, the
 * project name, and Guid? keys for the project, subproject, node and file involved. Every value
 * lives in a nullable field with a pass-through property, so an entry can carry any subset of
 * these keys, and nothing here checks which ones are filled. ToExt creates an mRecyclebinExt,
 * which adds only paging fields, through the reflective ToObject<T>. It passes that object to an
 * optional callback in a one-element list and returns index 0.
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
    public class mRecyclebin
    {

        private Guid? _ID;
        /// <summary>
        /// ID and FID are separate Guid? values, and the FK_ fields below are further Guid? keys;
        /// the class keeps no link between any of them.
        /// </summary>
        private Guid? _FID;
        private DateTime? _RecycleTime;
        private string _RecycleUserName;
        private Guid? _RecycleUserID;
        private string _BusinessName;
        private int? _BusinessType;
        /// <summary>
        /// long? so sizes past the int range fit.
        /// </summary>
        private long? _FileSize;
        private string _ProjectName;
        private Guid? _FK_ProjectId;
        private Guid? _FK_SubprojectId;
        private Guid? _FK_NodeId;
        private Guid? _FK_FileId;
        /// <summary>
        /// DeleteTime is kept apart from RecycleTime; either can be null, and no ordering between
        /// them is checked.
        /// </summary>
        private DateTime? _DeleteTime;
        /// <summary>
        /// IsModelNode and NodeType are int? codes stored exactly as given.
        /// </summary>
        private int? _IsModelNode;
        private DateTime? _BusinessUploadDate;
        private int? _NodeType;
        private string _FileExtension;
        public Guid? ID
        {
            get { return _ID; }
            set { _ID = value; }
        }
        public Guid? FID
        {
            get { return _FID; }
            set { _FID = value; }
        }
        public DateTime? RecycleTime
        {
            get { return _RecycleTime; }
            set { _RecycleTime = value; }
        }
        public string RecycleUserName
        {
            get { return _RecycleUserName; }
            set { _RecycleUserName = value; }
        }
        public Guid? RecycleUserID
        {
            get { return _RecycleUserID; }
            set { _RecycleUserID = value; }
        }
        public string BusinessName
        {
            get { return _BusinessName; }
            set { _BusinessName = value; }
        }
        public int? BusinessType
        {
            get { return _BusinessType; }
            set { _BusinessType = value; }
        }
        public long? FileSize
        {
            get { return _FileSize; }
            set { _FileSize = value; }
        }
        public string ProjectName
        {
            get { return _ProjectName; }
            set { _ProjectName = value; }
        }
        public Guid? FK_ProjectId
        {
            get { return _FK_ProjectId; }
            set { _FK_ProjectId = value; }
        }
        public Guid? FK_SubprojectId
        {
            get { return _FK_SubprojectId; }
            set { _FK_SubprojectId = value; }
        }
        public Guid? FK_NodeId
        {
            get { return _FK_NodeId; }
            set { _FK_NodeId = value; }
        }
        public Guid? FK_FileId
        {
            get { return _FK_FileId; }
            set { _FK_FileId = value; }
        }
        public DateTime? DeleteTime
        {
            get { return _DeleteTime; }
            set { _DeleteTime = value; }
        }
        public int? IsModelNode
        {
            get { return _IsModelNode; }
            set { _IsModelNode = value; }
        }
        public DateTime? BusinessUploadDate
        {
            get { return _BusinessUploadDate; }
            set { _BusinessUploadDate = value; }
        }
        public int? NodeType
        {
            get { return _NodeType; }
            set { _NodeType = value; }
        }
        public string FileExtension
        {
            get { return _FileExtension; }
            set { _FileExtension = value; }
        }

        /// <summary>
        /// 获得基类对象
        /// </summary>
        public mRecyclebin GetBase()
        {
            // No copy: callers get this object back, typed as mRecyclebin.
            return this;
        }
        /// <summary>
        /// 把对象转换成(object+new的方式)
        /// </summary>
        /// <typeparam name="toObjType">待转换的类型</typeparam>
        /// <returns></returns>
        public object ToObject(Type toObjType)
        {
            // A null toObjType throws here; a type lacking a public parameterless constructor
            // yields null and throws on the next line.
            ConstructorInfo constructor = toObjType.GetConstructor(System.Type.EmptyTypes);
            object newObj = constructor.Invoke(null);
            // BaseLib.ToObject receives this record first and the fresh instance second, and the
            // fresh instance is returned.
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
            // Cast to T; a mismatch with toObjType throws InvalidCastException.
            return (T)newObj;
        }

        /// <summary>
        /// 扩展转换ext
        /// </summary>
        /// <returns></returns>
        public mRecyclebinExt ToExt(Action<List<mRecyclebinExt>> doModelExtMethod)
        {
            List<mRecyclebinExt> res = new List<mRecyclebinExt>();
            res.Add(ToObject<mRecyclebinExt>(typeof(mRecyclebinExt)));
            if (doModelExtMethod != null)
            {
                // The callback sees a list with exactly one element and may change it or replace
                // it.
                doModelExtMethod(res);
            }
            return res[0];
        }
    }

    /// <summary>
    /// 实体类mRecyclebin 扩展属性，与实体外参数对应
    /// </summary>
    [Serializable]
    public class mRecyclebinExt : mRecyclebin
    {
        public int? CurPage { get; set; }
        /// <summary>
        /// CurPage and PageSize are int? and start null; this class does not check that they are
        /// positive.
        /// </summary>
        public int? PageSize { get; set; }
    }
}
