/*
 * Records one stored file waiting to be deleted from object storage. It keeps the bucket and key
 * that locate the file, when it was queued and last checked, and a snapshot of the file's ID,
 * size, name, adder and add time. All values sit in nullable fields behind pass-through
 * properties. ToObject and ToExt copy the record into another type through a parameterless
 * constructor and BaseLib.ToObject, with ToExt targeting mPendingDeleteFileExt, which adds no
 * members. GetBase returns this instance.
 */
using System;
using System.Collections.Generic;
using VeldeVo.Common;

namespace VeldeVo.CloudCommon.Model {
    /// <summary>
    /// 文件对象处理完毕时，需要删除文件在七牛上的时候，会先往这里放一笔数据，等待一个独立的进程来处理，处理完后，需要删除这笔文件对象，目的是确保文件的信息都是正确的
    /// 数据模型:mPendingDeleteFile
    /// </summary>
    [Serializable]
    public class mPendingDeleteFile {
        /// <summary>
        /// PendingID is a nullable 32-bit key; this class never assigns it, so a new record keeps
        /// it null until it is set or loaded.
        /// </summary>
        private Int32? _PendingID;
        /// <summary>
        /// FileBucket and FileKey together locate the stored object; neither is checked for null or
        /// empty here.
        /// </summary>
        private String _FileBucket;
        private String _FileKey;
        private DateTime? _AddTime;
        /// <summary>
        /// This class never updates LastCheckTime itself; any change comes through the setter.
        /// </summary>
        private DateTime? _LastCheckTime;
        private String _AddUser;
        /// <summary>
        /// The file fields from here on hold details of the file as it was when queued, kept apart
        /// from AddTime and AddUser, which describe the queue entry itself.
        /// </summary>
        private Guid? _FileID;
        private Int64? _FileSize;
        private DateTime? _FileAddTime;
        private String _FileName;
        private String _FileAddUser;
        /// <summary>
        /// 主键ID
        /// </summary>
        public Int32? PendingID {
            get {
                return _PendingID; }
            set {
                _PendingID = value; }
        }
        /// <summary>
        /// 文件存储桶
        /// </summary>
        public String FileBucket {
            get {
                return _FileBucket; }
            set {
                _FileBucket = value; }
        }
        /// <summary>
        /// 存储的文件Key
        /// </summary>
        public String FileKey {
            get {
                return _FileKey; }
            set {
                _FileKey = value; }
        }
        /// <summary>
        /// 加入删除队列的时间
        /// </summary>
        public DateTime? AddTime {
            get {
                return _AddTime; }
            set {
                _AddTime = value; }
        }
        /// <summary>
        /// 最后检查时间，多次访问时间增加
        /// </summary>
        public DateTime? LastCheckTime {
            get {
                return _LastCheckTime; }
            set {
                _LastCheckTime = value; }
        }
        /// <summary>
        /// 增加用户
        /// </summary>
        public String AddUser {
            get {
                return _AddUser; }
            set {
                _AddUser = value; }
        }
        /// <summary>
        /// 文件ID
        /// </summary>
        public Guid? FileID {
            get {
                return _FileID; }
            set {
                _FileID = value; }
        }
        /// <summary>
        /// 文件大小
        /// </summary>
        public Int64? FileSize {
            get {
                return _FileSize; }
            set {
                _FileSize = value; }
        }
        /// <summary>
        /// 文件添加时间
        /// </summary>
        public DateTime? FileAddTime {
            get {
                return _FileAddTime; }
            set {
                _FileAddTime = value; }
        }
        /// <summary>
        /// 文件名
        /// </summary>
        public String FileName {
            get {
                return _FileName; }
            set {
                _FileName = value; }
        }
        /// <summary>
        /// 文件的添加用户
        /// </summary>
        public String FileAddUser {
            get {
                return _FileAddUser; }
            set {
                _FileAddUser = value; }
        }

        /// <summary>
        /// 返回基本对象
        /// 用于转换数据类型Model的强类型继承类
        /// </summary>
        /// <returns></returns>
        public mPendingDeleteFile GetBase() {
            // Returns the same reference, not a copy.
            return this;
        }

        /// <summary>
        /// 转换为强类型的非集合对象
        /// 用于转换数据类型Model的强类型继承类
        /// </summary>
        /// <param name="toObjType">转换为的强类型</param>
        public object ToObject(Type toObjType) {
            // Without a public parameterless constructor on the target type, conInfo is null and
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
            // Throws InvalidCastException when the created object is not a T.
            return (T)newObj;
        }
        /// <summary>
        ///  转换为指定类型
        /// </summary>
        /// <returns></returns>
        public mPendingDeleteFileExt ToExt(Action<List<mPendingDeleteFileExt>> doModelExtMethod) {
            List<mPendingDeleteFileExt> retLst = new List<mPendingDeleteFileExt>();
            // T and toObjType are the same type here, so the cast cannot fail.
            retLst.Add(ToObject<mPendingDeleteFileExt>(typeof(mPendingDeleteFileExt)));
            if (doModelExtMethod != null) {
                doModelExtMethod(retLst);
            }
            // Yields the first list item after the callback, or throws ArgumentOutOfRangeException
            // if the callback left the list empty.
            return retLst[0];
        }
    }
}
