namespace VeldeVo.ZL.Objects.ProtoObject
{
    /// <summary>
    /// 形成登录Dto
    /// </summary>
    public class LoginDto
    {
        /// <summary>
        /// 客户端用户名
        /// </summary>
        public string UserName { get; set; }
        /// <summary>
        /// Rsa加密后密码
        /// </summary>
        public string Password { get; set; }
        /// <summary>
        /// 客户端唯一id
        /// </summary>
        public string ClinetId { get; set; }
    }
}
