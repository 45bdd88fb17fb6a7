namespace VeldeVo.ZL.Bussiness.Message

{
    /// <summary>

    /// 消息内容类 注销帐号

    /// </summary>

    public class LogoutMessage

    {

    }
}
