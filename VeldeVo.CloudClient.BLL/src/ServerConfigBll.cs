/*
 * Fetches server settings through ServerConfigApiAgency, falling back to built-in defaults when
 * the call fails or throws.
 */
using System;
using VeldeVo.Log;
using VeldeVo.CloudCommon.Model;

namespace VeldeVo.CloudClient.BLL
{
    public sealed class ServerConfigBll
    {
        private ServerConfigBll()
        {
        }

        public static readonly ServerConfigBll Instance = new ServerConfigBll();

        public mServerConfig GetServerConfig()
        {
            try
            {
                var result = ServerConfigApiAgency.GetServerConfig();
                if (result.Success)
                {
                    // A successful reply is returned even if its Item is null.
                    return result.Item;
                }
            }
            catch (Exception exception)
            {
                PmLog.Instance.Error(GetType(), "Failed in GetServerConfig with info error:{0}", exception);
            }

            // Defaults: polling and heartbeat on, polling every 10 s, refresh every 5 s, heartbeat
            // every 10 s.
            return new mServerConfig
            {
                EnablePolling = true,
                EnableHeartCheck = true,
                PollingIntervalSec = 10,
                RefreshIntervalSec = 5,
                HeartIntervalSec = 10
            };
        }
    }
}
