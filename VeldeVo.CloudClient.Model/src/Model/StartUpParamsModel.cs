namespace VeldeVo.CloudClient.Model.Model
{
    /// <summary>
    /// 启动参数
    /// </summary>
    public class StartUpParamsModel
    {
        /// <summary>
        /// 是否带参数启动
        /// </summary>
        private bool _isRunWithParam = false;
        public bool isRunWithParam
        {
            get
            {
                return _isRunWithParam;
            }
            set
            {
                _isRunWithParam = value;
            }
        }

        /// <summary>
        /// Token过期时间
        /// </summary>
        public int ExpireMinute { get; set; }

        /// <summary>
        /// 心跳检查差值
        /// </summary>
        public int HeartBeatDiff { get; set; }

        /// <summary>
        /// 访问SSO的SSOToken
        /// </summary>
        public string SSOUserToken { get; set; }

        /// <summary>
        /// 调用产品系统组件Token
        /// </summary>
        public string SSOToken { get; set; }

        /// <summary>
        /// 调用云服务通用组件的Token
        /// </summary>
        public string Token { get; set; }

        /// <summary>
        /// 云服务系统的用户Guid
        /// </summary>
        public string UserGuid { get; set; }

        /// <summary>
        /// 云服务系统的用户名
        /// </summary>
        public string UserName { get; set; }

        /// <summary>
        /// 下载节点参数
        /// </summary>
        public string DownloadParam { get; set; }
    }
}
