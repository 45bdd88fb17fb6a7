/*
 * Result codes are kept as public int constants, each tagged with a DescriptionAttribute that
 * holds its message text. Because the codes are plain ints, PmFileOperateResultArgs.OperateResult
 * and similar members accept any int value. A description can only be read through reflection on
 * the const field. Values fall into blocks: 0 to 58 for general, project and file outcomes, 101 to
 * 116 for login and authorization, and 65521 to 65535 for client-side states that include pauses
 * and waits as well as failures.
 */
using System.ComponentModel;

namespace VeldeVo.CloudCommon.Model
{
    /// <summary>
    /// Being a class rather than an enum, it gives no type check on stored codes, and an int with
    /// no matching constant has no description.
    /// </summary>
    public class OperateResult
    {
        /// <summary>
        /// The only success value; every other constant marks a failure, a pause, a wait or a
        /// condition such as the project already being latest.
        /// </summary>
        [Description("操作成功")]
        public const int Succeed = 0;

        [Description("服务端报错异常")]
        public const int ServerException = 1;

        [Description("文件服务器服务端异常")]
        public const int FileServerException = 2;

        [Description("客户端报错异常")]
        public const int ClientException = 3;

        [Description("文件服务器客户端异常")]
        public const int FileClientException = 4;

        [Description("接口调用异常")]
        public const int InterfaceInvokeException = 5;

        [Description("网络异常，请重试！")]
        public const int OssException = 6;

        [Description("内部逻辑错误")]
        public const int IncorrectInternalLogic = 7;

        [Description("接口没有实现")]
        public const int InterfaceNotImplemented = 8;

        [Description("失败状态")]
        public const int FailStatusCode = 9;

        [Description("硬盘空间不足")]
        public const int OutOfDiskSpace = 10;

        /// <summary>
        /// Numbering jumps from 10 to 21, so codes 11 to 20 have no constant.
        /// </summary>
        [Description("非法参数")]
        public const int InvalidParam = 21;

        [Description("登录失败")]
        public const int LogInFailed = 22;

        [Description("登录过期")]
        public const int LoginSessionExpired = 23;

        [Description("无权限")]
        public const int NoPrivilege = 24;

        [Description("用户取消操作")]
        public const int FileCanceled = 25;

        [Description("操作数据库错误")]
        public const int OperateDatabaseFailed = 26;

        [Description("批量删除错误")]
        public const int BatchDeleteFailed = 27;

        [Description("项目不存在")]
        public const int ProjectNotExits = 28;

        [Description("工程不存在")]
        public const int SubProjectNotExits = 29;

        [Description("操作失败")]
        public const int Failed = 30;

        [Description("工程锁定")]
        public const int SubProjectLocked = 31;

        [Description("工程下无文件")]
        public const int SubProjectNoFileExits = 32;

        [Description("获取工程版本号失败")]
        public const int FailedGetSubProjectRevisionId = 33;

        [Description("新增节点失败")]
        public const int FailedAddNode = 34;

        [Description("新增项目失败")]
        public const int FailedAddProject = 35;

        [Description("新增工程失败")]
        public const int FailedAddSubProject = 36;

        [Description("新增工程版本号失败")]
        public const int FailedAddSubProjectRevisionId = 37;

        [Description("节点不存在")]
        public const int NodeNotExsist = 38;
        
        [Description("工程版本不存在")]
        public const int SubProjectRevisionNotExsist = 39;

        [Description("项目名称已存在")]
        public const int SubProjectNameExsist = 40;

        [Description("服务端操作失败")]
        public const int ServerOperateFailed = 41;

        [Description("没有相应数据")]
        public const int EmptyData = 42;

        /// <summary>
        /// Its description text is the same as FileInUse (52), so a lookup by description cannot
        /// tell these two codes apart.
        /// </summary>
        [Description("文件被占用")]
        public const int FileCheckUseFailedBeforeSync = 43;

        [Description("部分文件失败")]
        public const int SomeFilesFailedWhenSync = 44;

        [Description("当前工程已经最新版本")]
        public const int CurrentProjectIsLatest = 45;

        [Description("文件改名失败")]
        public const int FileChangeNameFail = 46;

        [Description("文件删除失败")]
        public const int FileDeleteFail = 47;

        [Description("工程已被删除")]
        public const int SubProjectIsDeleted = 48;

        [Description("软件号不合法")]
        public const int InvalidSoftId = 49;

        /// <summary>
        /// Code 50 is skipped, so FileNotExits follows InvalidSoftId (49) with a gap.
        /// </summary>
        [Description("文件不存在")]
        public const int FileNotExits = 51;

        [Description("文件被占用")]
        public const int FileInUse = 52;

        [Description("不正确的Md5值")]
        public const int InvalidFileMd5 = 53;

        [Description("传输错误")]
        public const int FileOperateError = 54;

        [Description("空间大小超限")]
        public const int NotEnoughSpace = 55;

        [Description("文件压缩失败")]
        public const int FileZipFailed = 56;

        [Description("文件解压失败")]
        public const int FileUnZipFailed = 57;

        [Description("文件不存在或文件路径不符合规定")]
        public const int FileNotExitsOrFileNameIllegal = 58;

        /// <summary>
        /// The block from 101 starts here; 104 and 109 have no constant.
        /// </summary>
        [Description("参数有误")]
        public const int OperateErrorInvalidParam = 101;

        [Description("未检测到加密锁")]
        public const int OperateErrorNoLockFound = 102;

        [Description("异地登录")]
        public const int OperateErrorLogInOtherPlace = 103;

        [Description("未授权")]
        public const int OperateErrorUnAuthorized = 105;

        [Description("授权到期")]
        public const int OperateErrorAuthorizeExpired = 106;    

        [Description("非正式版授权")]
        public const int OperateErrorNotFormalAuthorized = 107;

        [Description("节点数超出")]
        public const int OperateErrorOverNodeCount = 108;

        [Description("非法请求")]
        public const int OperateErrorInvalidRequest = 110;

        #region 增加Session错误返回码
        /// <summary>
        /// The session group continues the 101 block without a gap, from 111 up to 116.
        /// </summary>
        [Description("会话丢失")]
        public const int OperateErrorSessionLost = 111;

        [Description("令牌过期")]
        public const int OperateErrorTokenExpired = 112;

        [Description("用户未登录")]
        public const int OperateErrorNotLogIn = 113;

        [Description("SSO校验失败")]
        public const int OperateErrorSSOCheckFailed = 114; 

        [Description("未指定登录企业")]
        public const int OperateErrorNoCompanySelected = 115;

        [Description("没有加入任何企业")]
        public const int OperateErrorNoCompanyJoin = 116;
        #endregion

        /// <summary>
        /// This high block sits apart from the low codes and ends at Unknown, 65535.
        /// </summary>
        [Description("初始化同步股列表失败")]
        public const int FailedInitSyncSubprojectList = 65521;
        [Description("暂停")]
        public const int UserOperateToWait = 65522;
        [Description("等待文件压缩完成")]
        public const int WaitForFileZipCompleted = 65523;

        [Description("新建工程失败")]
        public const int NewSubprojectFailed = 65524;
        [Description("初始化失败")]
        public const int InitFaid = 65525;

        /// <summary>
        /// Its description text is the same as FileDeleteFail (47), although the codes differ.
        /// </summary>
        [Description("文件删除失败")]
        public const int FaileDeleteFile = 65526;
        [Description("压缩文件上传成功,获取文件MdD5失败")]
        public const int FileUploadSucessWithGetZipMd5Error = 65527;    

        [Description("与服务端通信超时取消")]
        public const int ConnServerTimeout = 65528;

        [Description("网络异常")]
        public const int NetworkExption = 65529;

        /// <summary>
        /// Declared before 65530; declaration order has no effect on the values.
        /// </summary>
        [Description("网络故障")]
        public const int NetworkcardExption = 65531;

        [Description("当前任务完成等待从属任务完成")]
        public const int WaitForChildTaskComplete = 65530;

        /// <summary>
        /// Highest code, used for an unknown exception.
        /// </summary>
        [Description("未知异常")]
        public const int Unknown = 65535;        
    }
}
