namespace VeldeVo.ZL.Bussiness.Message

{
    /// <summary>

    /// 消息内容类 还原工程请求

    /// </summary>

    public class RecoveryProjectMessage

    {

        /// <summary>

        /// 文件所处路径

        /// </summary>

        public string FilePath { get; set; }



        /// <summary>

        /// 文件
        /// </summary>

        public string FileName { get; set; }

    }
}
