/*
 * Fetches the application list from the remote "App" endpoint with a GET and rebuilds the shared
 * session list of apps from the returned items.
 */
using System;
using System.Net.Http;
using VeldeVo.CloudClient.Model;
using VeldeVo.CloudCommon.Model;
using VeldeVo.Common.Extension;

namespace VeldeVo.CloudClient.BLL
{
    public class AppApiAgency : WebApiAgencyBase
    {
        /// <summary>
        /// 获取应用列表
        /// </summary>
        protected internal static void GetAppList()
        {

            var result = GetRemoteSource<mResult<mApp>, object>("App", HttpMethod.Get);

            if (!result.Success)
                throw new Exception(result.Msg);

            // The list is cleared only after a successful response, so a failed request throws and
            // leaves the earlier entries untouched.
            GlobalClientObject.Session.AppDic.Clear();

            foreach (var app in result.Items)
            {
                // Items without an AppID are skipped, because both SoftId and Value come from
                // AppID.Value.
                if (app.AppID == null)
                    continue;

                GlobalClientObject.Session.AppDic.Add(new TextValueAndMajor()
                {
                    AppType = app.AppType,
                    Power = app.AppPowerCode,
                    Text = app.AppName,
                    SoftId = app.AppID.Value,
                    Value = app.AppID.Value.ToString()
                });
            }
        }
    }
}
