using VeldeVo.CloudCommon.Model;

namespace VeldeVo.TorroRel
{
    /// <summary>
    /// 对象存储传输结果（取值同OperateResult）
    /// </summary>
    public enum FileOperateResultEnum
    {
        Success = OperateResult.Succeed,
        ServerException = OperateResult.FileServerException,
        PrepareFileFailed = OperateResult.FileClientException,
        NetDisconnection = OperateResult.OssException,
        FilePermissionDenied = OperateResult.NoPrivilege,
        OperateCanceled = OperateResult.FileCanceled,
        FileIsNotExists = OperateResult.FileNotExits,
        CantAccessOrWriteTargetFile = OperateResult.FileInUse,
        LocalPartETagNotEqualsServer = OperateResult.InvalidFileMd5,
        FileOperateFailed = OperateResult.FileOperateError,
        UnknowError = OperateResult.Unknown
    }
}

namespace VeldeVo.Common
{
    /// <summary>
    /// PMS文件服务器传输结果（取值同OperateResult）
    /// </summary>
    public enum GlobalFileManError
    {
        E_NOERROR = OperateResult.Succeed,
        E_SERVERERROR = OperateResult.FileServerException,
        E_UserCancel = OperateResult.FileCanceled,
        E_UPLOAD_FILE_NOT_EXIST = OperateResult.FileNotExits,
        E_LOCALFILEIOERROR = OperateResult.FileInUse,
        E_DOWNLOAD_NODIDIR_OR_SAMEFILE = OperateResult.InvalidFileMd5,
        E_INVALID_FILETYPE = OperateResult.FileNotExitsOrFileNameIllegal,
        E_NETWORKERROR = OperateResult.NetworkExption
    }
}
