/*
 * Groups a project's users into two mCloudUserExt lists, managers and members. Either list is null
 * until assigned.
 */
using System.Collections.Generic;

namespace VeldeVo.CloudCommon.Model
{
    public class mProjectUserInfo
    {
        /// <summary>
        /// 项目经理
        /// </summary>
        public List<mCloudUserExt> ProjectManagers { get; set; }
        /// <summary>
        /// 项目成员
        /// </summary>
        public List<mCloudUserExt> ProjectMembers { get; set; }
    }
}
