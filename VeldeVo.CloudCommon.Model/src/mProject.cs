/*
 * Holds one project record, each value in a nullable field behind a pass-through property. It
 * covers the name, organisation, creator, descriptive details, schedule, location, space and user
 * quotas, planned and used figures, recycle state and top flag. ToObject builds a target object
 * through its public parameterless constructor and passes it with this instance to
 * BaseLib.ToObject. ToExt does the same for mProjectExt, gives an optional callback a one-item
 * list to adjust, and returns its first item; GetBase returns this instance. The setters check
 * nothing, so paired values such as dates, space or days are never compared here.
 */
using System;
using System.Collections.Generic;
using VeldeVo.Common;

namespace VeldeVo.CloudCommon.Model {
    /// <summary>
    /// 项目表
    /// 数据模型:mProject
    /// </summary>
    [Serializable]
    public class mProject {
        /// <summary>
        /// Every field starts null; a null value means the property was not set or not loaded,
        /// which differs from zero or an empty string.
        /// </summary>
        private Guid? _ProjectID;
        private String _ProjectName;
        private Guid? _OrgID;
        private String _Remark;
        private DateTime? _AddTime;
        private String _AddUser;
        private DateTime? _UpdateTime;
        private String _UpdateUser;
        private Guid? _UserID;
        /// <summary>
        /// ImageUrl and ImageUrlSmall are separate strings; setting one does not derive the other.
        /// </summary>
        private String _ImageUrl;
        private String _ProjectSite;
        /// <summary>
        /// ProjectCost and CoveredArea are free text, unlike InvestmentAmount and FloorArea further
        /// down, which are decimals; no unit or number format is enforced for the text ones.
        /// </summary>
        private String _ProjectCost;
        private String _CoveredArea;
        private String _DevelopmentOrganization;
        private String _DesignOrganization;
        private String _ConstructionOrganization;
        /// <summary>
        /// StartingDate and CompletionDate are independent nullable values; nothing here requires
        /// the start to come before the completion.
        /// </summary>
        private DateTime? _StartingDate;
        private DateTime? _CompletionDate;
        private Int32? _CoID;
        /// <summary>
        /// ProjectType and BusinessType are raw codes; any int or null is stored.
        /// </summary>
        private Int32? _ProjectType;
        private Int32? _BusinessType;
        /// <summary>
        /// UsedSpaceSize and MaxSpaceSize are 64-bit counts that this class never compares, so a
        /// used value above the maximum is stored without complaint.
        /// </summary>
        private Int64? _UsedSpaceSize;
        private Int64? _MaxSpaceSize;
        private Int32? _RecycleStatus;
        /// <summary>
        /// RecycleBatch is a timestamp stored next to RecycleStatus, with no rule here tying one to
        /// the other.
        /// </summary>
        private DateTime? _RecycleBatch;
        /// <summary>
        /// MaxUsers is a plain count; no member list is counted against it here.
        /// </summary>
        private Int32? _MaxUsers;
        /// <summary>
        /// ExpiredTime is stored as given; nothing here compares it with the current time.
        /// </summary>
        private DateTime? _ExpiredTime;
        private String _ImageUrlSmall;
        private String _NodeSuffix;
        /// <summary>
        /// Latitude and Longitude are decimals with no range check, so values outside ±90 and ±180
        /// are accepted.
        /// </summary>
        private Decimal? _Latitude;
        private Decimal? _Longitude;
        /// <summary>
        /// AreaID, ProvinceID and CityID are stored independently; nothing here checks that the
        /// area belongs to the city or the city to the province.
        /// </summary>
        private Int32? _AreaID;
        private Int32? _ProvinceID;
        private Int32? _CityID;
        private Decimal? _InvestmentAmount;
        private Decimal? _FloorArea;
        /// <summary>
        /// Planned and used days, like planned and used spending below, are separate values; this
        /// class derives no remaining amount from them.
        /// </summary>
        private Int32? _PlanedDays;
        private Int32? _UsedDays;
        private Decimal? _PlanedPrice;
        private Decimal? _UsedPrice;
        /// <summary>
        /// mProjectExt declares its own IsTop of type int?, which hides this one. Code holding an
        /// mProjectExt reference reads and writes that property, while code holding an mProject
        /// reference reaches _IsTop, so the two can differ on one object.
        /// </summary>
        private Int32? _IsTop;

        /// <summary>
        /// This Guid key is never generated here; a new instance keeps it null until assigned.
        /// </summary>
        public Guid? ProjectID {
            get {
                return _ProjectID; }
            set {
                _ProjectID = value; }
        }
        /// <summary>
        /// 项目名称
        /// </summary>
        public String ProjectName {
            get {
                return _ProjectName; }
            set {
                _ProjectName = value; }
        }
        /// <summary>
        /// 组织编号
        /// </summary>
        public Guid? OrgID {
            get {
                return _OrgID; }
            set {
                _OrgID = value; }
        }
        /// <summary>
        /// 备注
        /// </summary>
        public String Remark {
            get {
                return _Remark; }
            set {
                _Remark = value; }
        }
        /// <summary>
        /// 添加时间
        /// </summary>
        public DateTime? AddTime {
            get {
                return _AddTime; }
            set {
                _AddTime = value; }
        }
        /// <summary>
        /// 添加用户
        /// </summary>
        public String AddUser {
            get {
                return _AddUser; }
            set {
                _AddUser = value; }
        }
        /// <summary>
        /// 修改时间
        /// </summary>
        public DateTime? UpdateTime {
            get {
                return _UpdateTime; }
            set {
                _UpdateTime = value; }
        }
        /// <summary>
        /// 修改用户
        /// </summary>
        public String UpdateUser {
            get {
                return _UpdateUser; }
            set {
                _UpdateUser = value; }
        }
        /// <summary>
        /// 创建用户ID
        /// </summary>
        public Guid? UserID {
            get {
                return _UserID; }
            set {
                _UserID = value; }
        }
        /// <summary>
        /// 项目封面图大
        /// </summary>
        public String ImageUrl {
            get {
                return _ImageUrl; }
            set {
                _ImageUrl = value; }
        }
        /// <summary>
        /// 项目地址
        /// </summary>
        public String ProjectSite {
            get {
                return _ProjectSite; }
            set {
                _ProjectSite = value; }
        }
        /// <summary>
        /// 项目成本
        /// </summary>
        public String ProjectCost {
            get {
                return _ProjectCost; }
            set {
                _ProjectCost = value; }
        }
        /// <summary>
        /// 占地面积
        /// </summary>
        public String CoveredArea {
            get {
                return _CoveredArea; }
            set {
                _CoveredArea = value; }
        }
        /// <summary>
        /// 开发单位
        /// </summary>
        public String DevelopmentOrganization {
            get {
                return _DevelopmentOrganization; }
            set {
                _DevelopmentOrganization = value; }
        }
        /// <summary>
        /// 设计单位
        /// </summary>
        public String DesignOrganization {
            get {
                return _DesignOrganization; }
            set {
                _DesignOrganization = value; }
        }
        /// <summary>
        /// 施工单位
        /// </summary>
        public String ConstructionOrganization {
            get {
                return _ConstructionOrganization; }
            set {
                _ConstructionOrganization = value; }
        }
        /// <summary>
        /// period 开始时间,start
        /// </summary>
        public DateTime? StartingDate {
            get {
                return _StartingDate; }
            set {
                _StartingDate = value; }
        }
        /// <summary>
        /// period 结束时间,end
        /// </summary>
        public DateTime? CompletionDate {
            get {
                return _CompletionDate; }
            set {
                _CompletionDate = value; }
        }
        /// <summary>
        /// 暂未使用
        /// </summary>
        public Int32? CoID {
            get {
                return _CoID; }
            set {
                _CoID = value; }
        }
        /// <summary>
        /// '类型选项0私人项目，1：公开项目'
        /// </summary>
        public Int32? ProjectType {
            get {
                return _ProjectType; }
            set {
                _ProjectType = value; }
        }
        /// <summary>
        /// '业务类型',新建时无需指定，在订单生成的时候才准确指定
        /// </summary>
        public Int32? BusinessType {
            get {
                return _BusinessType; }
            set {
                _BusinessType = value; }
        }
        /// <summary>
        /// 已使用空间大小
        /// </summary>
        public Int64? UsedSpaceSize {
            get {
                return _UsedSpaceSize; }
            set {
                _UsedSpaceSize = value; }
        }
        /// <summary>
        /// 最大可使用空间大小
        /// </summary>
        public Int64? MaxSpaceSize {
            get {
                return _MaxSpaceSize; }
            set {
                _MaxSpaceSize = value; }
        }
        /// <summary>
        /// 回收区中状态-1删除之前的状态 -2批次恢复 -3彻底删除 1进入回收区
        /// </summary>
        public Int32? RecycleStatus {
            get {
                return _RecycleStatus; }
            set {
                _RecycleStatus = value; }
        }
        public DateTime? RecycleBatch {
            get {
                return _RecycleBatch; }
            set {
                _RecycleBatch = value; }
        }
        public Int32? MaxUsers {
            get {
                return _MaxUsers; }
            set {
                _MaxUsers = value; }
        }
        /// <summary>
        /// 分配人员到期时间，创建者可查看到期时间
        /// </summary>
        public DateTime? ExpiredTime {
            get {
                return _ExpiredTime; }
            set {
                _ExpiredTime = value; }
        }
        /// <summary>
        /// 项目封面图小
        /// </summary>
        public String ImageUrlSmall {
            get {
                return _ImageUrlSmall; }
            set {
                _ImageUrlSmall = value; }
        }
        /// <summary>
        /// 节点编号后缀
        /// </summary>
        public String NodeSuffix {
            get {
                return _NodeSuffix; }
            set {
                _NodeSuffix = value; }
        }
        /// <summary>
        /// 纬度
        /// </summary>
        public Decimal? Latitude {
            get {
                return _Latitude; }
            set {
                _Latitude = value; }
        }
        /// <summary>
        /// 经度
        /// </summary>
        public Decimal? Longitude {
            get {
                return _Longitude; }
            set {
                _Longitude = value; }
        }
        /// <summary>
        /// 区ID
        /// </summary>
        public Int32? AreaID {
            get {
                return _AreaID; }
            set {
                _AreaID = value; }
        }
        /// <summary>
        /// 省ID
        /// </summary>
        public Int32? ProvinceID {
            get {
                return _ProvinceID; }
            set {
                _ProvinceID = value; }
        }
        /// <summary>
        /// 市ID
        /// </summary>
        public Int32? CityID {
            get {
                return _CityID; }
            set {
                _CityID = value; }
        }
        /// <summary>
        /// 投资金额
        /// </summary>
        public Decimal? InvestmentAmount {
            get {
                return _InvestmentAmount; }
            set {
                _InvestmentAmount = value; }
        }
        /// <summary>
        /// 建筑面积
        /// </summary>
        public Decimal? FloorArea {
            get {
                return _FloorArea; }
            set {
                _FloorArea = value; }
        }
        /// <summary>
        /// 计划天数
        /// </summary>
        public Int32? PlanedDays {
            get {
                return _PlanedDays; }
            set {
                _PlanedDays = value; }
        }
        /// <summary>
        /// 使用天数
        /// </summary>
        public Int32? UsedDays {
            get {
                return _UsedDays; }
            set {
                _UsedDays = value; }
        }
        /// <summary>
        /// 计划开支
        /// </summary>
        public Decimal? PlanedPrice {
            get {
                return _PlanedPrice; }
            set {
                _PlanedPrice = value; }
        }
        /// <summary>
        /// 已使用开支
        /// </summary>
        public Decimal? UsedPrice {
            get {
                return _UsedPrice; }
            set {
                _UsedPrice = value; }
        }
        /// <summary>
        /// 项目置顶属性
        /// </summary>
        public Int32? IsTop {
            get {
                return _IsTop; }
            set {
                _IsTop = value; }
        }

        /// <summary>
        /// 返回基本对象
        /// 用于转换数据类型Model的强类型继承类
        /// </summary>
        /// <returns></returns>
        public mProject GetBase() {
            // Returns the same reference, not a copy; for an mProjectExt it only changes the
            // static type seen by the caller.
            return this;
        }

        /// <summary>
        /// 转换为强类型的非集合对象
        /// 用于转换数据类型Model的强类型继承类
        /// </summary>
        /// <param name="toObjType">转换为的强类型</param>
        public object ToObject(Type toObjType) {
            // Finds the public constructor that takes no parameters; a target type lacking one
            // gives null here, and the following Invoke call then throws NullReferenceException.
            var conInfo = toObjType.GetConstructor(new Type[] { });
            var newObj = conInfo.Invoke(null);
            // All copying is delegated to BaseLib.ToObject, with this instance as the first
            // argument and the freshly built object as the second.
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
            // T and toObjType are not tied together, so this cast throws InvalidCastException when
            // the constructed type is not a T.
            return (T)newObj;
        }
        /// <summary>
        ///  转换为指定类型
        /// </summary>
        /// <returns></returns>
        public mProjectExt ToExt(Action<List<mProjectExt>> doModelExtMethod) {
            // The list holds exactly one item when the callback receives it.
            List<mProjectExt> retLst = new List<mProjectExt>();
            // Passing typeof(mProjectExt) as both T and the target type means the cast inside
            // ToObject<T> succeeds. mProjectExt's own query members, such as paging, ordering and
            // the user list, are left to the constructor defaults and to BaseLib.ToObject.
            retLst.Add(ToObject<mProjectExt>(typeof(mProjectExt)));
            if (doModelExtMethod != null) {
                // The callback may change the item, replace it, or add more; only index 0 is
                // returned, so extra items are dropped.
                doModelExtMethod(retLst);
            }
            // If the callback empties the list, this throws ArgumentOutOfRangeException.
            return retLst[0];
        }
    }
}
