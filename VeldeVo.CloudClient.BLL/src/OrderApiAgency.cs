/*
 * Static GET wrappers over the order endpoint that fetch orders by a user ID string or by an
 * integer ID, each adding a random rd value.
 */
using VeldeVo.CloudCommon.Model;
using System;
using VeldeVo.Common.Extension;
using System.Net.Http;

namespace VeldeVo.CloudClient.BLL
{
    public class OrderApiAgency : WebApiAgencyBase
    {

        const string Api = "order";

        protected internal static mResult<mOrderExt> GetOrderList(string userid)
        {
            return GetRemoteSource<mResult<mOrderExt>, mOrderExt>($"{Api}?id={userid}&rd={new Random().Next()}", HttpMethod.Get);
        }

        protected internal static mResult<mOrderExt> GetOrderList(int cid)
        {
            // Both overloads send their value in the same id parameter.
            return GetRemoteSource<mResult<mOrderExt>, mOrderExt>($"{Api}?id={cid.ToString()}&rd={new Random().Next()}", HttpMethod.Get);
        }
    }
}
