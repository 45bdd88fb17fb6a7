namespace VeldeVo.ZL.Entity.Constant
{
    /// <summary>
    /// 界面提示文本
    /// </summary>
    public static class Lanuage
    {
        public static class LoginView
        {
            public static class LoginInfo
            {
                /// <summary>账号被迫下线的提示，{0} 为原因</summary>
                public const string ReminderContent = "您已下线：{0}。程序将退出。";
            }
        }
    }
}
