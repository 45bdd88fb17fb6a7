/*
 * Plain token record with no logic: access and SSO tokens, expiry minutes, user id and name,
 * hardware id and a heartbeat value.
 */
namespace VeldeVo.CloudClient.Model
{
    public class ServerToken
    {
        public string AccessToken { get; set; }

        public string SSOToken { get; set; }

        public string SSODesToken { get; set; }

        public int ExpireMinute { get; set; }

        public string UserId { get; set; }

        public string UserName { get; set; }

        public string HardWareId { get; set; }

        public int HeartBeatDiff { get; set; }
    }
}
