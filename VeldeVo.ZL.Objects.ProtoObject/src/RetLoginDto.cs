namespace VeldeVo.ZL.Objects.ProtoObject
{
    /// <summary>
    /// 返回登录Dto
    /// </summary>
    public class RetLoginDto
    {
        /// <summary>
        /// token
        /// </summary>
        public string token { get; set; }
        /// <summary>
        /// ftp
        /// </summary>
        public string FtpServer { get; set; }
    }
}
