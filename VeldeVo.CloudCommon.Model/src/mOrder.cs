/*
 * Represents one customer order: its owner, company, project, type, state, term, and the space and
 * user quotas it grants, each held as a nullable field behind a pass-through property. ToObject
 * copies the order into any type with a public parameterless constructor using BaseLib.ToObject.
 * ToExt does this for mOrderExt, which declares no members of its own, then lets an optional
 * callback work on a one-item list before returning its first element. GetBase hands back the same
 * instance.
 */
using System;
using System.Collections.Generic;
using VeldeVo.Common;

namespace VeldeVo.CloudCommon.Model {
    /// <summary>
    /// ，客户订单
    /// 数据模型:mOrder
    /// </summary>
    [Serializable]
    public class mOrder {
        /// <summary>
        /// Null in any field means unset; none of the setters validate, so state, type and term
        /// codes are stored exactly as assigned.
        /// </summary>
        private Guid? _OrderID;
        private String _OrderName;
        private Guid? _UserID;
        private Int32? _CompanyID;
        private Int32? _OrderType;
        private Int32? _OrderUseCycle;
        private Int32? _OrderState;
        private DateTime? _CreateTime;
        /// <summary>
        /// CreateUser is text while ModifyUser below is a Guid, so the creator and the last
        /// modifier are recorded in different forms.
        /// </summary>
        private String _CreateUser;
        /// <summary>
        /// The space quota is a 64-bit value and the user quota a 32-bit one; this class does not
        /// compare either with any project's usage.
        /// </summary>
        private Int64? _OrderMaxSpaceSize;
        private Int32? _OrderMaxUsers;
        private Guid? _ProjectId;
        private Guid? _ModifyUser;
        private DateTime? _ModifyTime;
        /// <summary>
        /// 订单编号
        /// </summary>
        public Guid? OrderID {
            get {
                return _OrderID; }
            set {
                _OrderID = value; }
        }
        /// <summary>
        /// 订单名称
        /// </summary>
        public String OrderName {
            get {
                return _OrderName; }
            set {
                _OrderName = value; }
        }
        /// <summary>
        /// 用户编号
        /// </summary>
        public Guid? UserID {
            get {
                return _UserID; }
            set {
                _UserID = value; }
        }
        /// <summary>
        /// 公司ID
        /// </summary>
        public Int32? CompanyID {
            get {
                return _CompanyID; }
            set {
                _CompanyID = value; }
        }
        /// <summary>
        /// 订单类型
        /// </summary>
        public Int32? OrderType {
            get {
                return _OrderType; }
            set {
                _OrderType = value; }
        }
        /// <summary>
        /// 订单使用期限
        /// </summary>
        public Int32? OrderUseCycle {
            get {
                return _OrderUseCycle; }
            set {
                _OrderUseCycle = value; }
        }
        /// <summary>
        /// 订单状态
        /// </summary>
        public Int32? OrderState {
            get {
                return _OrderState; }
            set {
                _OrderState = value; }
        }
        /// <summary>
        /// 订单创建时间
        /// </summary>
        public DateTime? CreateTime {
            get {
                return _CreateTime; }
            set {
                _CreateTime = value; }
        }
        /// <summary>
        /// 订单创建人
        /// </summary>
        public String CreateUser {
            get {
                return _CreateUser; }
            set {
                _CreateUser = value; }
        }
        /// <summary>
        /// 订单项目网盘大小
        /// </summary>
        public Int64? OrderMaxSpaceSize {
            get {
                return _OrderMaxSpaceSize; }
            set {
                _OrderMaxSpaceSize = value; }
        }
        /// <summary>
        /// 订单项目用户数量
        /// </summary>
        public Int32? OrderMaxUsers {
            get {
                return _OrderMaxUsers; }
            set {
                _OrderMaxUsers = value; }
        }
        /// <summary>
        /// 项目编号
        /// </summary>
        public Guid? ProjectId {
            get {
                return _ProjectId; }
            set {
                _ProjectId = value; }
        }
        /// <summary>
        /// 订单修改人
        /// </summary>
        public Guid? ModifyUser {
            get {
                return _ModifyUser; }
            set {
                _ModifyUser = value; }
        }
        /// <summary>
        /// 订单修改时间
        /// </summary>
        public DateTime? ModifyTime {
            get {
                return _ModifyTime; }
            set {
                _ModifyTime = value; }
        }

        /// <summary>
        /// 返回基本对象
        /// 用于转换数据类型Model的强类型继承类
        /// </summary>
        /// <returns></returns>
        public mOrder GetBase() {
            // Returns this object itself; changes made through the result affect the caller's
            // instance.
            return this;
        }

        /// <summary>
        /// 转换为强类型的非集合对象
        /// 用于转换数据类型Model的强类型继承类
        /// </summary>
        /// <param name="toObjType">转换为的强类型</param>
        public object ToObject(Type toObjType) {
            // Reflection requires a public constructor with no parameters; otherwise conInfo is
            // null and Invoke throws NullReferenceException.
            var conInfo = toObjType.GetConstructor(new Type[] { });
            var newObj = conInfo.Invoke(null);
            // Field values reach the new object only through BaseLib.ToObject; this method copies
            // nothing itself.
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
            // The cast to T throws InvalidCastException if toObjType does not produce a T.
            return (T)newObj;
        }
        /// <summary>
        ///  转换为指定类型
        /// </summary>
        /// <returns></returns>
        public mOrderExt ToExt(Action<List<mOrderExt>> doModelExtMethod) {
            List<mOrderExt> retLst = new List<mOrderExt>();
            // The same type is passed as T and as toObjType, so the cast in ToObject<T> always
            // succeeds here.
            retLst.Add(ToObject<mOrderExt>(typeof(mOrderExt)));
            if (doModelExtMethod != null) {
                doModelExtMethod(retLst);
            }
            // Returns the list's first item after the callback runs, including any item the
            // callback put in its place; if the callback removes it, indexing throws
            // ArgumentOutOfRangeException.
            return retLst[0];
        }
    }
}
