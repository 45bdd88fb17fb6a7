using System;
using VeldeVo.Log;
using VeldeVo.CloudCommon.Model;

namespace VeldeVo.CloudClient.BLL
{
    /// <summary>
    /// 软件、视频、资讯接口地址
    /// </summary>
    public class bimUrlBLL
    {
        public static readonly bimUrlBLL Instance = new bimUrlBLL();

        public mResult<mBimUrl> GetBimUrl()
        {
            try
            {
                return bimUrlApiAgency.GetBimUrl();
            }
            catch (Exception exception)
            {
                PmLog.Instance.Error(typeof(bimUrlBLL), exception);
                return new mResult<mBimUrl>() { Msg = exception.Message };
            }
        }
    }
}
