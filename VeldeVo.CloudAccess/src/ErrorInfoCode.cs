using VeldeVo.CloudCommon.Model;

namespace VeldeVo.CloudAccess
{
    /// <summary>
    /// 返回给插件的操作结果（取值同OperateResult，描述由CloudCommonFun.OperateResultDescription给出）
    /// </summary>
    public enum ErrorInfoCode
    {
        Success = OperateResult.Succeed,
        OtherCloudException = OperateResult.ServerException,
        OtherException = OperateResult.ClientException,
        InvalidParameter = OperateResult.InvalidParam,
        NoPermission = OperateResult.NoPrivilege,
        GetDataFailed = OperateResult.Failed,
        SubProjectFileNotExistForSync = OperateResult.SubProjectNoFileExits,
        DataIsNull = OperateResult.EmptyData,
        NoNeedToUpdateSubProject = OperateResult.CurrentProjectIsLatest,
        NoImageFile = OperateResult.FileNotExits,
        LoginSSOFailed = OperateResult.OperateErrorSSOCheckFailed
    }
}
