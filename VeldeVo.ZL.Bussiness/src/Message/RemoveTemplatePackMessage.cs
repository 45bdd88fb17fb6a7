namespace VeldeVo.ZL.Bussiness.Message

{
    /// <summary>

    /// 消息内容类 卸载模板

    /// </summary>

    public class RemoveTemplatePackMessage

    {

        /// <summary>

        /// 模板Guid

        /// </summary>

        public string PackGuid { get; set; }



        /// <summary>

        /// 处理结果

        /// </summary>

        public int Result { get; set; }



        /// <summary>

        /// 构造函数

        /// </summary>

        public RemoveTemplatePackMessage()
        {
            // Result starts at 1, so a receiver that never writes it leaves 1 for the sender to
            // read back. Any other value is visible only if a receiver assigns it, and the sender
            // must check it after the send returns.
            this.Result = 1;
        }
    }


}
