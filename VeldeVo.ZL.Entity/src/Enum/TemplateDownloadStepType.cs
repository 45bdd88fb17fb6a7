namespace VeldeVo.ZL.Entity.Enum
{
    using System;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Template download steps from UnDownloadFile (0) to IsFinished (5), each carrying display
    /// text. The numbers rise with the step order the names give, so a greater value means a later
    /// step.
    /// </summary>
    public enum TemplateDownloadStepType
    {
        [Description("已完成")]
        IsFinished = 5,
        [Description("已下载文件")]
        IsDownloadFile = 1,
        [Description("未开始")]
        UnDownloadFile = 0,
        [Description("已解压文件")]
        DeCompressFile = 2,
        [Description("已加密数据")]
        IsEncryptedFile = 3,
        [Description("已拷到目标")]
        CopyToDestDirectory = 4
    }
}
