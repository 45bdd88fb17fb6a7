namespace VeldeVo.Common.CloudLink.Data
{
    /// <summary>
    /// 当前登录用户的票据（进程内唯一），登录、登出、会话丢失时由CloudOperateClass更新
    /// </summary>
    public class UserTicket
    {
        private static readonly UserTicket _current = new UserTicket();

        public static UserTicket Current
        {
            get { return _current; }
        }

        /// <summary>
        /// 登录账号
        /// </summary>
        public string UserNum { get; set; }
        /// <summary>
        /// 用户真实姓名
        /// </summary>
        public string UserName { get; set; }
        public string UserId { get; set; }
        public bool IsLogined { get; set; }
        /// <summary>
        /// 是否为云平台（非单点登录）用户
        /// </summary>
        public bool IsAccessCloudValidate { get; set; }
        public string SSOTicket { get; set; }
        public string Token { get; set; }
        public int? CompanyId { get; set; }
        public string CompanyName { get; set; }
        public string UserPicUrl { get; set; }
        /// <summary>
        /// 工程共享界面是否打开（打开时上传成功不提示）
        /// </summary>
        public bool IsOpenProjectShare { get; set; }
    }
}
