using System;
using VeldeVo.Log;
using VeldeVo.CloudClient.Model.ModelCCBIM;
using VeldeVo.CloudCommon.Model;

namespace VeldeVo.CloudClient.BLL
{
    /// <summary>
    /// 用户信息（网页端接口）
    /// </summary>
    public class UserInfoBLL
    {
        public static readonly UserInfoBLL Instance = new UserInfoBLL();

        /// <summary>
        /// 当前用户可见的团队列表
        /// </summary>
        public mResult<Company_CCBIM> visibleCompanyList_CCBIM()
        {
            try
            {
                return UserInfoApiAgency.visibleCompanyList();
            }
            catch (Exception exception)
            {
                PmLog.Instance.Error(typeof(UserInfoBLL), exception);
                return new mResult<Company_CCBIM>() { Msg = exception.Message };
            }
        }
    }
}
