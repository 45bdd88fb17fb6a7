using System;
using System.Collections.Generic;
using VeldeVo.Common.Extension;

namespace VeldeVo.CloudCommon.Model
{
    /// <summary>
    /// 单点登录服务返回结果基类
    /// </summary>
    [Serializable]
    public class ZZResultMode
    {
    }

    /// <summary>
    /// 单点登录服务的员工信息
    /// </summary>
    [Serializable]
    public class ZZEmployees : ZZResultMode
    {
        /// <summary>
        /// 用户Guid字符串
        /// </summary>
        public string openId { get; set; }
    }

    /// <summary>
    /// 单点登录服务的企业信息
    /// </summary>
    [Serializable]
    public class ZZCompanyInfo : ZZResultMode
    {
        public string coid { get; set; }
        public string cono { get; set; }
        public string coname { get; set; }
        public string fullname { get; set; }
        public string logoUrl { get; set; }
        public string createid { get; set; }
        public string createname { get; set; }
        public UserCompanyPosition roleid { get; set; }
    }

    /// <summary>
    /// 用户开通的应用
    /// </summary>
    [Serializable]
    public class mUserApp
    {
        public int AppID { get; set; }
        public string AppName { get; set; }

        public override string ToString()
        {
            return AppName;
        }
    }

    /// <summary>
    /// 项目成员及其在项目中的权限
    /// </summary>
    [Serializable]
    public class mUserProjectExt
    {
        public Guid? ProjectID { get; set; }
        public Guid? UserID { get; set; }
        /// <summary>
        /// 权限隔离码（ePowerType按位），空为未隔离
        /// </summary>
        public int? PowerCode { get; set; }
    }

    /// <summary>
    /// 云平台用户
    /// </summary>
    [Serializable]
    public class mCloudUser : ICastable, ISerizlizeUrl
    {
        public string UserGuid { get; set; }
        public string Account { get; set; }
        public string name { get; set; }
        public string UserTrueName { get; set; }
        public string mobile { get; set; }
        public string picUrl { get; set; }
        public int? CoId { get; set; }
        public string CoNo { get; set; }
        public UserStatus status { get; set; }
        public List<mUserApp> UserApps { get; set; }
        public List<mUserCompany> UserCompanys { get; set; }
    }

    /// <summary>
    /// 云平台用户：查询参数与登录会话信息
    /// </summary>
    [Serializable]
    public class mCloudUserExt : mCloudUser
    {
        public int? PageSize { get; set; }
        public string CompanyName { get; set; }
        public int? Version { get; set; }
        public bool IsAdmin { get; set; }
        public mClientProjectExt UserCurProject { get; set; }
        public mUserCompany UserCurCompany { get; set; }
        public mUserCompany LastLoginCompany { get; set; }
        public mUserPower UserPower { get; set; }
    }

    /// <summary>
    /// 客户端使用的项目（查询条件同mProjectExt）
    /// </summary>
    [Serializable]
    public class mClientProjectExt : mProjectExt, ICastable, ISerizlizeUrl
    {
        public string deadLineStr { get; set; }
        public int? deadLineStatus { get; set; }
        public long? deadLine { get; set; }
    }
}
