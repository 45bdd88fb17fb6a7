/*
 * Holds one company account record: identity and contact strings, status and creator, storage
 * figures as longs, project counts, money amounts as decimals and finish figures as doubles. Every
 * value is nullable and starts null, since the class has no constructor that sets them. Nothing
 * here relates the figures to each other; used and maximum space, or target and completed amounts,
 * are stored independently. ToObject and ToExt turn a copy into another type, mCompanyExt for
 * ToExt, through reflection and BaseLib.ToObject.
 */
using System;
using System.Reflection;
using VeldeVo.Common;

namespace VeldeVo.CloudCommon.Model
{
	[Serializable]
    public class mCompany
	{
        /// <summary>
        /// 企业ID
        /// </summary>
		public int? CompanyID
		{
            get { return _CompanyID; }
			set{ _CompanyID=value;}
		}
        /// <summary>
        /// 注册号
        /// </summary>
		public string CompanyNo
		{
            get { return _CompanyNo; }
			set{ _CompanyNo=value;}
		}
        /// <summary>
        /// 企业名
        /// </summary>
		public string CompanyName
		{
            get { return _CompanyName; }
			set{ _CompanyName=value;}
		}
        /// <summary>
        /// 联系电话
        /// </summary>
		public string Phone
		{
            get { return _Phone; }
			set{ _Phone=value;}
		}
        /// <summary>
        /// 联系人
        /// </summary>
		public string Contact
		{
            get { return _Contact; }
			set{ _Contact=value;}
		}
        /// <summary>
        /// 备用电话
        /// </summary>
		public string Telephone
		{
            get { return _Telephone; }
			set{ _Telephone=value;}
		}
        /// <summary>
        /// 状态
        /// </summary>
		public int? Status
		{
            get { return _Status; }
			set{ _Status=value;}
		}
        /// <summary>
        /// 操作人
        /// </summary>
		public string Creator
		{
            get { return _Creator; }
			set{ _Creator=value;}
		}
        /// <summary>
        /// 操作时间
        /// </summary>
		public DateTime? CreateTime
		{
            get { return _CreateTime; }
			set{ _CreateTime=value;}
		}
		/// <summary>
		/// Stored as given; no check keeps it at or below MaxSpaceSize.
		/// </summary>
		public long? UsedSpaceSize
		{
            get { return _UsedSpaceSize; }
			set{ _UsedSpaceSize=value;}
		}
		public string CompanyFullName
		{
            get { return _CompanyFullName; }
			set{ _CompanyFullName=value;}
		}
		public string Logo
		{
            get { return _Logo; }
			set{ _Logo=value;}
		}

        /// <summary>
        /// 业务类型
        /// </summary>
        public int? BusinessType
        {
            get { return _BusinessType; }
            set { _BusinessType = value; }
        }
        public Guid? UserID
        {
            get { return _UserID; }
            set { _UserID = value; }
        }

        /// <summary>
        /// 空间大小
        /// </summary>
        public long? MaxSpaceSize
        {
            get { return _MaxSpaceSize; }
            set { _MaxSpaceSize = value; }
        }
        /// <summary>
        /// 项目最大数
        /// </summary>
        public int? ProjectType
        {
            // A plain nullable int with no limit applied here, despite the maximum-count
            // description; ProjectTotal is a separate value.
            get { return _ProjectType; }
            set { _ProjectType = value; }
        }
        /// <summary>
        /// 到期时间
        /// </summary>
        public DateTime? DeadLine
        {
            get { return _DeadLine; }
            set { _DeadLine = value; }
        }

        /// <summary>
        /// Set by callers only; nothing here compares it with ProjectType or updates it.
        /// </summary>
        public int? ProjectTotal
        {
            get { return _ProjectTotal; }
            set { _ProjectTotal = value; }
        }
        /// <summary>
        /// decimal keeps money amounts exact in base ten, so 0.1 + 0.2 is exactly 0.3, unlike the
        /// double used for the finish values.
        /// </summary>
        public decimal? TargetAmount 
        {
            get { return _TargetAmount; }
            set { _TargetAmount = value; }
        }
        public decimal? CompleteAmount
        {
            get { return _CompleteAmount; }
            set { _CompleteAmount = value; }
        }
        /// <summary>
        /// double, so values are binary approximations; the class does not derive this from
        /// TargetAmount and CompleteAmount.
        /// </summary>
        public double? PlanFinish
        {
            get { return _PlanFinish; }
            set { _PlanFinish = value; }
        }
        public double? RealFinish
        {
            get { return _RealFinish; }
            set { _RealFinish = value; }
        }


        /// <summary>
        /// Same object back, not a copy.
        /// </summary>
        public mCompany GetBase()
        {
            return this;
        }
        
        /// <summary>
        /// Backing fields for the properties above, each defaulting to null.
        /// </summary>
        private int? _CompanyID;
        private string _CompanyNo;
        private string _CompanyName;
        private string _Phone;
        private string _Contact;
        private string _Telephone;
        private int? _Status;
        private string _Creator;
        private DateTime? _CreateTime;
        private long? _UsedSpaceSize;
        private string _CompanyFullName;
        private string _Logo;
        private int? _BusinessType;
        private Guid? _UserID;
        private long? _MaxSpaceSize;
        private int? _ProjectType;
        private DateTime? _DeadLine;
        private int? _ProjectTotal;
        private decimal? _TargetAmount;
        private decimal? _CompleteAmount;
        private double? _PlanFinish;
        private double? _RealFinish;



        public object ToObject(Type toObjType)
        {
            // Needs a public parameterless constructor; if there is none, Invoke on the null
            // result throws.
            ConstructorInfo toInfo = toObjType.GetConstructor(Type.EmptyTypes);
            object toObj = toInfo.Invoke(null);

            BaseLib.ToObject(this, toObj);

            return toObj;
        }

        /// <summary>
        /// The returned object is toObjType's instance cast to T, so T must be toObjType or one of
        /// its bases or interfaces, else InvalidCastException.
        /// </summary>
        public T ToObject<T>(Type toObjType)
        {
            ConstructorInfo toInfo = toObjType.GetConstructor(Type.EmptyTypes);
            object toObj = toInfo.Invoke(null);

            BaseLib.ToObject(this, toObj);

            return (T)toObj;
        }


        /// <summary>
        /// Builds the mCompanyExt copy, hands it to the callback inside a one-item list, and
        /// returns whatever is at index 0 then; a callback that empties the list causes an
        /// ArgumentOutOfRangeException.
        /// </summary>
        public mCompanyExt ToExt(Action<System.Collections.Generic.List<mCompanyExt>> doModelExtMethod)
        {
            System.Collections.Generic.List<mCompanyExt> _ModelExt = new System.Collections.Generic.List<mCompanyExt>();
            _ModelExt.Add(this.ToObject<mCompanyExt>(typeof(mCompanyExt)));

            if (doModelExtMethod != null)
                doModelExtMethod(_ModelExt);

            return _ModelExt[0];
        }
    }
}
