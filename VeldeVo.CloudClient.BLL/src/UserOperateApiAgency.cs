/*
 * Fetches a user's companies, company orders, own orders and study project order state. Each is a
 * GET built from a UserOperate action name with the user's id as a query parameter, sent through
 * the base class's GetOperateRemoteSource rather than GetRemoteSource.
 */
using System;
using System.Net.Http;
using VeldeVo.CloudCommon.Model;

namespace VeldeVo.CloudClient.BLL
{
    public class UserOperateApiAgency:WebApiAgencyBase
    {
        protected internal static mResult<mUserCompany> GetCompanyLists(Guid userId)
        {
            // The Guid is appended in its default hyphenated 36-character form, and no body is
            // passed.
            return GetOperateRemoteSource<mResult<mUserCompany>, object>("UserOperate/GetCompanyLists?userId=" + userId, HttpMethod.Get);
        }

        protected internal static mResult<mCompanyOrderInfo> GetCompanyOrderLists(System.Guid userId)
        {
            return GetOperateRemoteSource<mResult<mCompanyOrderInfo>, object>("UserOperate/GetCompanyOrderLists?userId=" + userId, HttpMethod.Get);
        }

        protected internal static mResult<mOrderExt> GetUserOrderLists(System.Guid userId)
        {
            return GetOperateRemoteSource<mResult<mOrderExt>, object>("UserOperate/GetUserOrderLists?userId=" + userId, HttpMethod.Get);
        }

        protected internal static mResult<mStudyProjectAndOrderState> GetStudyProjectAndOrderState(System.Guid userId)
        {
            return GetOperateRemoteSource<mResult<mStudyProjectAndOrderState>, object>("UserOperate/GetStudyProjectAndOrderState?userId=" + userId, HttpMethod.Get);

        }
    }


}
