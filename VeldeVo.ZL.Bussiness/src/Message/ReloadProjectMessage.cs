namespace VeldeVo.ZL.Bussiness.Message

{
    /// <summary>

    /// 消息内容类 打开工程

    /// </summary>

    public class ReloadProjectMessage

    {

        /// <summary>

        /// 模板路径

        /// </summary>

        public string TempPath { get; set; }



        /// <summary>

        /// 模板文件路径

        /// </summary>

        public string PackFile { get; set; }



        /// <summary>

        /// 是否为云同步上传后的打开工程

        /// </summary>

        public bool IsCloudSyncSuccess { get; set; }


        /// <summary>
        /// 工程包Guid
        /// </summary>
        public string PackGuid { get; set; }

        /// <summary>
        /// 是否为创建工程后的重新加载
        /// </summary>
        public bool IsCreatedProject { get; set; }
    }
}
