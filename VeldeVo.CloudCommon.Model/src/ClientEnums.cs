namespace VeldeVo.CloudCommon.Model
{
    /// <summary>
    /// 客户端文件同步结果（取值同OperateResult）
    /// </summary>
    public enum EnumFileResultCode
    {
        操作已取消 = OperateResult.FileCanceled,
        数据操作失败 = OperateResult.OperateDatabaseFailed,
        子项目节点下没有任何文件 = OperateResult.SubProjectNoFileExits,
        服务器未能获取最新版本 = OperateResult.FailedGetSubProjectRevisionId,
        服务器未能获取最新版本下的节点 = OperateResult.SubProjectRevisionNotExsist,
        子项目无需同步 = OperateResult.CurrentProjectIsLatest,
        没有足够的可用空间 = OperateResult.NotEnoughSpace,
        创建同步文件元素失败 = OperateResult.FailedInitSyncSubprojectList,
        创建子项目节点失败 = OperateResult.NewSubprojectFailed,
        删除子项目服务器端失败 = OperateResult.FaileDeleteFile,
        操作等待中 = OperateResult.WaitForChildTaskComplete
    }

    /// <summary>
    /// 单个文件传输结果（取值同OperateResult）
    /// </summary>
    public enum FileOperateResult
    {
        OperateSuccess = OperateResult.Succeed,
        CancelFile = OperateResult.FileCanceled
    }

    public enum FileResult
    {
        操作成功 = OperateResult.Succeed,
        内部错误 = OperateResult.IncorrectInternalLogic
    }

    public enum ProjectOperateResult
    {
        操作失败 = OperateResult.Failed,
        操作暂停中 = OperateResult.UserOperateToWait
    }

    /// <summary>
    /// 单个文件任务的结果：停止与等待子任务两种结果由任务自身另行通知
    /// </summary>
    public enum CloudClientOperateFileResultCode
    {
        UploadFileSuccess = OperateResult.Succeed,
        FileOperateEggtionError = OperateResult.ClientException,
        CancelOperateUpload = OperateResult.FileCanceled,
        ForceStopOperateUpload = OperateResult.UserOperateToWait,
        GreatOrLittleThanFileLengthStop = OperateResult.WaitForChildTaskComplete
    }

    public enum CloudFileOperateResultCode
    {
        FileOperateInstanceIsNull = OperateResult.IncorrectInternalLogic,
        FileCheckFileMd5Error = OperateResult.InvalidFileMd5,
        FileUploadIng = OperateResult.WaitForFileZipCompleted
    }

    public enum PmFileOperateResultsEnum
    {
        FileOprtCanceled = OperateResult.FileCanceled,
        FailedToDelete = OperateResult.FileDeleteFail,
        FailedToUpload = OperateResult.FileOperateError,
        FileOperateGoOn = OperateResult.WaitForChildTaskComplete
    }

    public enum PMException
    {
        TempFile_AddFailed = OperateResult.NotEnoughSpace
    }

    /// <summary>
    /// 文档节点类型（取值同eNodeType）
    /// </summary>
    public enum NodeFileEnum
    {
        ProjectFolder = eNodeType.SubProjectNode,
        SubFolder = eNodeType.DirectoryNode,
        NodePath = eNodeType.DirectoryNode,
        NodeFile = eNodeType.FileNode,
        ModelFile = eNodeType.ModelNode,
        CadFile = eNodeType.CADNode,
        ImgFile = 109,
        NwcFile = 110,
        PdfFile = 111,
        WordFile = 112
    }

    public enum NodeDirecotryEnum
    {
        ProjectFolder = eNodeType.SubProjectNode,
        SubFolder = eNodeType.DirectoryNode
    }

    /// <summary>
    /// 节点排序方式（0-5见mNodeExt.OrderBy）
    /// </summary>
    public enum OrderByEnum
    {
        FileBasicInfoAlias = 6
    }

    /// <summary>
    /// 项目成员权限隔离位
    /// </summary>
    public enum ePowerType
    {
        JHBM = 1,
        DZBM = 2
    }

    /// <summary>
    /// 云平台应用（软件号）
    /// </summary>
    public enum AppIdEnum
    {
        BIM3DCalc = 101,
        PmBim3DInstallCalc = 102,
        BIMJSJCalc = 103,
        BIMMBCalc = 104,
        BIMSL = 105,
        BIM5D = 106,
        IBIM = 107,
        PmHiBim = 108
    }

    public enum eTerminalSoftType
    {
        Bim5DModel = AppIdEnum.BIM5D,
        Bim5DMultiProfessionModel = 109
    }

    public enum AppOfCloud
    {
        SiteFrame = 230
    }
}
