/*
 * mZZUser adds user type, company number and account, company and app lists, department, paging
 * and search input, API version, caller and administered company ids to ZZEmployees. mCurUserInfo
 * is a small value-type record of the current user. Both expose a nullable Guid parsed from a
 * string id, openId from the base type for mZZUser and UserId for the struct. The Guid is parsed
 * again on each read, with no caching.
 */
using System;
using System.Collections.Generic;

namespace VeldeVo.CloudCommon.Model
{
    /// <summary>
    /// 用户类
    /// </summary>
    public class mZZUser:ZZEmployees
    {
        /// <summary>
        /// 用户类型：0id类员工，1email类员工，2企业账户，3学生账户，4企业会员账户
        /// </summary>
        public int? UserType { get; set; }
        /// <summary>
        /// 企业编号
        /// </summary>
        public int CoId { get; set; }
        /// <summary>
        /// 企业账号（软件号）
        /// </summary>
        public string CoNo { get; set; }

        /// <summary>
        /// Both lists stay null until assigned, because the constructor creates no collections.
        /// </summary>
        public List<mUserCompany> UserCompanys { get; set; }
        public List<mUserApp> UserApps { get; set; }

        /// <summary>
        /// 用户Guid
        /// </summary>
        public Guid? UserGuid
        {
            // Null or empty openId yields null. Any other text goes to new Guid, which throws
            // FormatException when it is not a Guid. For example, "abc" throws, while
            // "00000000-0000-0000-0000-000000000001" returns that Guid.
            get
            {
                if (!string.IsNullOrEmpty(openId))
                    return new Guid(openId);
                return null;
            }
        }
        
        /// <summary>
        /// 部门
        /// </summary>
        public int? departmentId { get; set; }

        /// <summary>
        /// 一页行数
        /// </summary>
        public int? PageSize { get; set; }
        /// <summary>
        /// 页码
        /// </summary>
        public int? CurPage { get; set; }
        /// <summary>
        /// 关键字模糊匹配
        /// </summary>
        public string SearchValue { set; get; }
        /// <summary>
        ///  当前调用者信息
        /// </summary>
        public int? ApiVersion { get; set; }
        /// <summary>
        /// 当前调用服务器软件信息
        /// </summary>
        public eServiceCaller ServiceCaller { get; set; }

        /// <summary>
        /// 企业管理员属性
        /// </summary>
        public List<int> AdminedCoIds { get; set; }
        /// <summary>
        /// Empty body, so every list and nullable member starts as null and CoId starts at 0.
        /// </summary>
        public mZZUser()
        { 
        }
    }

    /// <summary>
    /// 用于crb_context中保存用户信息的struct
    /// </summary>
    public struct mCurUserInfo
    {
        /// <summary>
        /// As a struct, copies are independent. In default(mCurUserInfo), UserId is null, so
        /// UserGuid returns null.
        /// </summary>
        public string UserId;
        public int CoId;
        public string CoNo;
        public string Name;
        public int? ApiVersion;
        public int LogInSoftId;
        public string LogInUserName;

        public Guid? UserGuid
        {
            get
            {
                // Same rule as mZZUser.UserGuid: empty or null gives null, and text that is not a
                // Guid throws FormatException.
                if (!string.IsNullOrEmpty(UserId))
                    return new Guid(UserId);
                return null;
            }
        }
    }
}
