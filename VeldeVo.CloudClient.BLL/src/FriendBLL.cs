/*
 * Provides one shared instance that fetches friend and friend-request lists through
 * FriendApiAgency, and every path returns a list. An unsuccessful reply or an exception gives an
 * empty list, so callers cannot tell a failure from an empty result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VeldeVo.Log;
using VeldeVo.CloudCommon.Model;
using VeldeVo.CloudClient.Model;

namespace VeldeVo.CloudClient.BLL
{
    public class FriendBLL
    {
        private FriendBLL()
        {

        }

        /// <summary>
        /// The constructor is private, so this is the only instance.
        /// </summary>
        public static readonly FriendBLL Instance = new FriendBLL();

        /// <summary>
        /// 获取好友列表
        /// </summary>
        /// <param name="uid">登录用户Id(系统编码)</param>
        /// <returns></returns>
        public List<mCloudUserExt> GetFriendList(string uid)
        {
            try
            {
                var result = FriendApiAgency.GetFriendList(uid);
                if (result.Success)
                {
                    // ToList copies Items. A null Items would make it throw; the exception is
                    // caught and logged, and an empty list is returned.
                    return result.Items.ToList();
                }
            }
            catch (Exception exception)
            {
                PmLog.Instance.Error(typeof(FriendBLL), "Exception in GetFriendList,uid:{0},Message:{1}", uid,exception);
            }

            return new List<mCloudUserExt>();
        }

        /// <summary>
        /// 获取好友申请集合
        /// </summary>
        /// <param name="mids"></param>
        /// <returns></returns>
        public List<mCloudUserExt> GetFriendApplyList(string[] mids)
        {
            try
            {
                // Same pattern as GetFriendList, keyed by an array of ids rather than one user id.
                var result = FriendApiAgency.GetFriendApplyList(mids);
                if (result.Success)
                {
                    return result.Items.ToList();
                }
            }
            catch (Exception exception)
            {
                PmLog.Instance.Error(typeof(FriendBLL), "Exception in GetFriendApplyList,uid:{0},Message:{1}", mids,exception);
            }

            return new List<mCloudUserExt>();
        }
    }
}
