namespace VeldeVo.ZL.Bussiness.Message

{
    /// <summary>

    /// 消息内容类 打开模板

    /// </summary>

    public class LoadPackMessage

    {

        /// <summary>

        /// 模板Guid

        /// </summary>

        public string PackGuid { get; set; }



        /// <summary>

        /// 模板文件路径

        /// </summary>

        public string PackFile { get; set; }



        /// <summary>

        /// 模板名字

        /// </summary>

        public string PackName { get; set; }



        /// <summary>

        /// 是否为云同步上传后的打开模板

        /// </summary>

        public bool IsCloudSyncSuccess { get; set; }



        /// <summary>

        /// 模板操作

        /// </summary>

        public Bussiness.TemplateOperation TemplateOperation { get; set; }



        /// <summary>

        /// 是否为创建工程后的打开模板

        /// </summary>

        public bool IsCreatedProject { get; set; }

    }



    /// <summary>
    /// Selects the action a LoadPackMessage carries; Edit is the default, because it is the zero
    /// value and an object initializer that leaves TemplateOperation unset gets Edit.
    /// </summary>
    public enum  TemplateOperation

    {

        Edit,

        Delete

    }

}
