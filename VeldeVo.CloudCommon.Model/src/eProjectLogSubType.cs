namespace VeldeVo.CloudCommon.Model
{
    public enum eProjectLogSubType
    {
        /// <summary>
        /// Unkown=0 is the default for a log entry that has no subtype set.
        /// </summary>
        Unkown=0,
        /// <summary>
        /// 创建项目
        /// </summary>
        CreateProject=1,
        /// <summary>
        /// 删除项目
        /// </summary>
        DeleteProject = 2,
        /// <summary>
        /// 更新项目
        /// </summary>
        UpdateProject = 3,
        /// <summary>
        /// 上传工程
        /// </summary>
        UploadEnginerring = 4,
        /// <summary>
        /// 删除工程
        /// </summary>
        DeleteEnginerring=5,
        /// <summary>
        /// 锁定工程
        /// </summary>
        LockEnginerring=6,
        /// <summary>
        /// 解锁工程
        /// </summary>
        UnlockEnginerring=7,
        /// <summary>
        /// 删除工程版本
        /// </summary>
        DeleteEnginerringRevision=8,
        /// <summary>
        /// 上传文件
        /// </summary>
        UploadFile=9,
        /// <summary>
        /// 删除文件
        /// </summary>
        DeleteFile=10,
        /// <summary>
        /// 文件重命名
        /// </summary>
        RenameFile=11,
        /// <summary>
        /// 移动文件
        /// </summary>
        MoveFile=12,
    }
}
