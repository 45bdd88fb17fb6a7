namespace VeldeVo.ZL.Bussiness.Message

{
    /// <summary>

    /// 消息内容类 登录成功

    /// </summary>

    public class LoginSuccessMessage

    {

    }
}
