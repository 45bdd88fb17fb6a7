/*
 * Fetches order lists through OrderApiAgency, either by user id or by an integer id, using one
 * shared instance. Both overloads return an empty list when the reply is unsuccessful or an
 * exception is thrown. An empty list can therefore mean either no orders or a failure.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VeldeVo.Log;
using VeldeVo.CloudClient.Model;
using VeldeVo.CloudCommon.Model;

namespace VeldeVo.CloudClient.BLL
{
    public class OrderBLL
    {
        private OrderBLL()
        {

        }

        public static readonly OrderBLL Instance = new OrderBLL();

        /// <summary>
        /// 获得用户订单集合
        /// </summary>
        /// <param name="uid"></param>
        /// <returns></returns>
        public List<mOrderExt> GetOrderList(string uid)
        {
            try
            {
                // A string argument selects this overload, and an int selects the one below.
                var result = OrderApiAgency.GetOrderList(uid);
                if (result.Success)
                {
                    return result.Items.ToList();
                }
            }
            catch (Exception exception)
            {
                PmLog.Instance.Error(typeof(FriendBLL), "Exception in GetOrderList,uid:{0},Message:{1}", uid,exception);
            }

            return new List<mOrderExt>();
        }

        /// <summary>
        /// 获得项目订单列表
        /// </summary>
        /// <param name="cid"></param>
        /// <returns></returns>
        public List<mOrderExt> GetOrderList(int cid)
        {
            try
            {
                // Same as the user overload but keyed by cid; exceptions are logged with the cid
                // value.
                var result = OrderApiAgency.GetOrderList(cid);
                if (result.Success)
                {
                    return result.Items.ToList();
                }
            }
            catch (Exception exception)
            {
                PmLog.Instance.Error(typeof(FriendBLL), "Exception in GetOrderList,cid:{0},Message:{1}", cid,exception);
            }

            return new List<mOrderExt>();
        }
    }
}
