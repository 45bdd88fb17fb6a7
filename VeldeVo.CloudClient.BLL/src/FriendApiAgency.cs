/*
 * Static wrappers over the icefriend endpoint: a GET for a user's friend list, and a PUT that
 * sends an array of IDs to fetch friend-application users.
 */
using System;
using System.Net.Http;
using VeldeVo.CloudCommon.Model;
using VeldeVo.Common;
using VeldeVo.Common.Extension;

namespace VeldeVo.CloudClient.BLL
{
    public class FriendApiAgency : WebApiAgencyBase
    {
        const string Api = "icefriend";


        /// <summary>
        /// 获取好友列表
        /// </summary>
        /// <param name="uid"></param>
        /// <returns></returns>
        protected internal static mResult<mCloudUserExt> GetFriendList(string uid)
        {
            // The rd parameter carries a new random number on each call, so no two request URLs
            // are the same.
            return GetRemoteSource<mResult<mCloudUserExt>, mCloudUserExt>($"{Api}?id={uid}&rd={new Random().Next()}", HttpMethod.Get);
        }

        /// <summary>
        /// 返回好友对象列表，除了mids数组之外还包括自身的用户对象。
        /// </summary>
        /// <param name="mids">需要获取用户的mids列表</param>
        /// <returns></returns>
        protected internal static mResult<mCloudUserExt> GetFriendApplyList(string[] mids)
        {
            // The mids array travels as the PUT body rather than in the query string.
            return GetRemoteSource<mResult<mCloudUserExt>, string[]>($"{Api}/friendapplylist", HttpMethod.Put, mids);
        }
    }
}
