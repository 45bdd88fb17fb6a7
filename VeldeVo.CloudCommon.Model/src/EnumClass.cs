using System.ComponentModel;

namespace VeldeVo.CloudCommon.Model
{
    /// <summary>
    /// 响应结果枚举
    /// </summary>
    public enum eResultCode
    {

        /// <summary>
        /// 操作成功
        /// </summary>
        操作成功 = 0,
        /// <summary>
        /// 失败
        /// </summary>
        失败状态=9,
        /// <summary>
        /// 操作失败
        /// </summary>
        操作失败 = 30,
        /// <summary>
        /// 服务端操作失败
        /// </summary>
        服务端操作失败 = 41,
        /// <summary>
        /// 非法参数 
        /// </summary>
        非法参数 = 21,
        /// <summary>
        /// 权限不足 
        /// </summary>
        权限不足 = 24,
        /// <summary>
        /// 报错异常
        /// </summary>
        报错异常 = 1,
        /// <summary>
        /// 重新登录
        /// </summary>
        重新登录 = 23,
       /// <summary>
       /// 工程锁定
       /// </summary>
        工程锁定 = 31,
       /// <summary>
       /// 空间大小超限
       /// </summary>
        空间大小超限 = 55,
        /// <summary>
        /// 节点不存在 
        /// </summary>
        节点不存在 = 38,
        /// <summary>
        /// 项目不存在
        /// </summary>
        项目不存在 = 28,
        /// <summary>
        /// 工程不存在
        /// </summary>
        工程不存在 = 29,
        /// <summary>
        /// 工程已被删除
        /// </summary>
        工程已被删除 = 48,
        /// <summary>
        /// 工程版本不存在  
        /// </summary>
        工程版本不存在 = 39,
        /// <summary>
        /// 新增工程失败  
        /// </summary>
        新增工程失败 = 36,
        /// <summary>
        /// 新增项目失败
        /// </summary>
        新增项目失败 = 35,
        /// <summary>
        /// 文件不存在 
        /// </summary>
        文件不存在 = 51,
        /// <summary>
        /// 项目名称已存在
        /// </summary>
        项目名称已存在=40,
        /// <summary>
        /// 参数有误
        /// </summary>
        参数有误=101,
        /// <summary>
        /// 未检测到加密锁
        /// </summary>
        未检测到加密锁=102,
        /// <summary>
        /// 异地登录
        /// </summary>
        异地登录=103,
        /// <summary>
        /// 未授权
        /// </summary>
        未授权=105,
        /// <summary>
        /// 授权到期
        /// </summary>
        授权到期=106,
        /// <summary>
        /// 非正式版授权
        /// </summary>
        非正式版授权=107,
        /// <summary>
        /// 节点数超出
        /// </summary>
        节点数超出=108,
        /// <summary>
        /// 非法请求
        /// </summary>
        非法请求=110,
        /// <summary>
        /// 会话丢失
        /// </summary>
        会话丢失=111,
        /// <summary>
        /// 令牌过期
        /// </summary>
        令牌过期=112,
        /// <summary>
        /// 用户未登录
        /// </summary>
        用户未登录=113,
        /// <summary>
        /// SSO校验失败
        /// </summary>
        SSO校验失败=114,
        /// <summary>
        /// 未指定登录企业
        /// </summary>
        未指定登录企业=115,
        /// <summary>
        /// 没有加入任何企业
        /// </summary>
        没有加入任何企业=116,
        Ok = 0,
        Exception = 1,
        参数错误 = 21,
        User_Validation = 22,
        Unauthorized = 23,
        无此工程 = 29,
        开启同步失败 = 33,
        ServerError = 41,
        同步失败 = 44,
        CloudClientLoginAuth_BeKicked = 103,
        Company_Active_Invalid = 106,
        CloudClientLoginAuth_Initiative = 111,
        Enterprise_Default_Is_NotSet = 115,
        Company_No_Access = 116,
        Multi_User_Admin = 117
    }
    /// <summary>
    /// 服务调用渠道枚举
    /// </summary>
    public enum eServiceCaller
    {
        /// <summary>
        /// eServiceCaller records which channel the call came through, WebApi or IceServer.
        /// </summary>
        WebApi = 1,
        IceServer = 2
    }

 
    /// <summary>
    /// 项目类型枚举
    /// </summary>
    public enum ProjectType
    {
        /// <summary>
        /// The explicit 0 and 1 values are what get stored and sent, so they must not be
        /// renumbered.
        /// </summary>
        FormalProject = 0,
        StudyProject = 1
    }
    /// <summary>
    /// 请求结果类型
    /// </summary>
    public enum ResultType
    {
        /// <summary>
        /// ResultType has no explicit values, so they run from 0 in declaration order. Inserting a
        /// member shifts every later value.
        /// </summary>
        Start,//开始
        Stop,//暂停
        Cancel,//取消
        Error,//出错
        Success,//成功
        Finished,//完成
        Canceled = Cancel,
        Stoped = Stop,
        FileIsBeCanceled = Cancel,
        ProjectFileOperate = 6,//子项目文件操作自行完成
    }
    /// <summary>
    /// 登录结果
    /// </summary>
    public enum LoginResult
    {
        /// <summary>
        /// Default=0 is also what an uninitialized LoginResult holds, so it means no result yet.
        /// </summary>
        Default = 0,
        Success = 1,
        Failed = 2,
    }
    /// <summary>
    /// 授权校验类型
    /// </summary>
    public enum eAuthType
    {
        /// <summary>
        /// eAuthType uses power-of-two values so the checks can be combined as bits. For example,
        /// 1|4=5 asks for both the pass check and the sync check.
        /// </summary>
        CheckPass = 1,
        CheckModule = 2,
        CheckSync = 4,
    }
    /// <summary>
    /// 工程版本文件类型
    /// </summary>
    public enum eFileType
    {
        /// <summary>
        /// Word文档
        /// </summary>
        Word = 1,
        /// <summary>
        /// AutoCAD绘图文件
        /// </summary>
        Draw = 2,
        /// <summary>
        /// 报表
        /// </summary>
        Report = 3,
        /// <summary>
        /// 图片文件
        /// </summary>
        Pic = 4,
        /// <summary>
        /// 视频文件
        /// </summary>
        Video = 5,
        /// <summary>
        /// 压缩文件
        /// </summary>
        Compress = 6,
        /// <summary>
        /// 其它文件类型
        /// </summary>
        Other = 7,
        /// <summary>
        /// 模型文件
        /// </summary>
        Model = 8,
        /// <summary>
        /// From 100 upward the values are internal storage categories, apart from the document
        /// kinds 1 to 8.
        /// </summary>
        ImageFile = 100,
        ModelFile=101,
        ProjectFile=102,
        ProjectDependFile=103,
        ProjectAttachFile = 104,
        ProjectReportDataFile = 105,
        ProjectCollisionDataFile = 106,
        ProjectHeightAnalysisFile = 107,
        ProjectReservedHoleFile = 108,
        SubProjectOtherResult = 109,
        ProjectReportDataFileForTJ = 110,
        ProjectModelFile = 111,
        SQLiteFile = 112,
        //BIM模型文件+BIM过滤信息文件
        ProfessionalDataFile=119,
        /// <summary>
        /// MaxProjectFileType shares the value 112 with SQLiteFile. Enum.GetName and ToString may
        /// return either name for 112.
        /// </summary>
        MaxProjectFileType =112,
        ProjectAutoDetect=200,
        /// <summary>
        /// UnknownFileType and UnknownNode use 65535, the largest ushort, as the unknown marker.
        /// </summary>
        UnknownFileType = 65535,
        其他 = Other,
        二维零件 = ImageFile,
        Img = ImageFile,
        SubProjectImageFile = ImageFile,
        PMSCHZ = ImageFile,
        三维模型 = ModelFile,
        Mod = ModelFile,
        主模型文件 = ModelFile,
        ProjectOwnedFile = ModelFile,
        卫星附属文件 = ProjectAttachFile,
        PCREPORT = Report,
        HBIM = ProfessionalDataFile
    }
    /// <summary>
    /// The Description texts are the display labels. The numbers 0 to 3 are the stored status.
    /// </summary>
    public enum convertStatus {
        [Description("未转化")]
        toBeConverted = 0,
        [Description("正在转换")]
        Converting = 1,
        [Description("转换成功")]
        Converted = 2,
        [Description("转换失败")]
        convertFailed = 3,
    }
    /// <summary>
    /// 节点类型
    /// </summary>
   public enum eNodeType
    {
        /// <summary>
        /// 主项目节点
        /// </summary>
        RootNode=1,
        /// <summary>
        /// 子项目节点
        /// </summary>
        SubProjectNode=2,
        /// <summary>
        /// 目录节点
        /// </summary>
        DirectoryNode = 100,
        /// <summary>
        /// 文件节点
        /// </summary>
        FileNode = 101,
        /// <summary>
        /// 模型节点
        /// </summary>
        ModelNode = 102,
        /// <summary>
        /// 模型目录节点
        /// </summary>
        ModelDirectoryNode = 103,
        /// <summary>
        /// 绘图节点
        /// </summary>
        CADNode = 104,
        /// <summary>
        /// 绘图目录节点
        /// </summary>
        CADDirectoryNode=105,
        /// <summary>
        /// 专业数据节点
        /// </summary>
        ProfessionNode=106,
        /// <summary>
        /// 专业数据目录节点
        /// </summary>
        ProfessionDirectoryNode=107,
        /// <summary>
        /// The UnknownNode marker lies outside both the project range (1 to 2) and the content
        /// range (100 to 107).
        /// </summary>
        UnknownNode = 65535,
        ProjectNode = RootNode,
        SubProject = SubProjectNode,
        ProjectDirectory = DirectoryNode,
        ProjectFile = FileNode,
        FILE = FileNode,
        文件 = FileNode,
        工程文件 = FileNode,
        FileInSubProject = FileNode,
        FileModel = ModelNode,
        FileInVirtualSubProject = ModelNode,
        VirtualDir = ModelDirectoryNode,
        草图 = CADNode,
        LinkFile = 108,
    }
   /// <summary>
   /// SSOInterfaceNumber values are the interface numbers of the SSO service.
   /// ChangeUserLastCompany=205 lies outside its 1041-1047 company group, and the values are not in
   /// numeric order.
   /// </summary>
   public enum SSOInterfaceNumber
   {
       UnKown = 0,
       GetUserSoftAuthInfo = 301,
       AddEmployees = 1001,
       UpdateEmployeesInfo = 1002, 
       UpdateEmployeesStatus = 1003,
       DeleteEmployees = 1004,
       UpdateEmployeesDepartment = 1005,
       GetAllStaffInfo = 1006,
       GetEmployeeInfo = 1007,
       SyncEmployeesInfo = 1009,
       ChangeEmployeePWD = 1010,
       AddDepartment=1031,
       UpdateDepartment=1032,
       DeleteDepartment=1033,
       GetAllDepartment=1034,
       GetUserCompanys = 1041,
       AddCompany=1042,
       UpdateCompany=1043,
       DeleteCompany=1044,
       GetCompanyConfig=1045,
       GetCompanyInfo = 1046,
       GetUserLastCompanyInfo = 1047,
       ChangeUserLastCompany = 205,
       GetUserInfo = 6001,
       GetUserInfoByMemberNo = 6020,
   }

   /// <summary>
   /// The members after Unkown take 1, 2 and 3 in declaration order, so their order is part of the
   /// wire format.
   /// </summary>
   public enum AccountType
   {
       //未登记账号类型
       Unkown=0,
       //账号为手机
       Mobile,
       //账号为邮件
       Email,
       //账号为ZZ账号
       ZZ
   }
   /// <summary>
   /// Unknown uses the 65535 marker, like the other unknown values.
   /// </summary>
   public enum TempFileSource
   {
       CloudClient = 0,
       Web = 1,
       Phone = 2,
       Unknown = 65535,
       本地 = CloudClient
   }
   /// <summary>
   /// FileUpload is 0, so an unset TempFileType reads as a file upload.
   /// </summary>
   public enum TempFileType
   {
       FileUpload = 0,
       SubProjectSync = 1,
       上传 = FileUpload
   }
   //员工状态
   public enum UserStatus
   {
       //状态未知
       Unkown=0,
       /// <summary>
       /// Normal=1 and Disable=2 come from declaration order after Unkown=0.
       /// </summary>
       [Description("正常")]
       Normal,
       [Description("离职")]
       Disable
   }
   //用户性别类型
   public enum SexType
   {
       //未知性别
       Unkown=0,
       //男性
       Male,
       //女性
       Female,
       //默认未设置
       Default
   }
   /// <summary>
   /// The members are implicitly 0, 1 and 2, so reordering them changes the stored values.
   /// </summary>
   public enum UserAccountBindinStatus
   {
       //未知绑定状态
       Unkown=0,
       //绑定状态
       Binding,
       /// <summary>
       /// 解绑状态
       /// </summary>
       UnBinde,
   }
   /// <summary>
   /// UnKown is implicitly 0 and Delete is 3.
   /// </summary>
   public enum ZZDepartmentStatus
   {
       UnKown,
       //启用状态
       Normal,
       //禁用状态
       Disable,
       Delete,
   }
   //企业成员角色
   public enum UserCompanyPosition
   {
       /// <summary>
       /// Positions run 0 to 4 in declaration order. These values are stored in
       /// mUserCompany.roleid.
       /// </summary>
       Unkown=0,
       //员工
       Employee,
       //部门经理
       DepartmentManager,
       //超级管理员
       SuperManager,
       //企业人力
       EnterpriseManager,
       Manager = SuperManager,
       Staff = Employee,
   }
    /// <summary>
    /// 项目分组成员权限
    /// </summary>
   public enum eProjectPower {
        /// <summary>
        /// eProjectPower values are single bits so a member's module rights fit in one integer. For
        /// example, 查看|土建|Revit = 1+4+128 = 133.
        /// </summary>
        查看 = 1,
        管理=2,
        土建= 4,
        安装= 8,
        Pm5D施工 = 16,
        脚手架= 32,
        三维施工策划= 64,
        Revit= 128,
        云平台= 256,
        Bim模板= 512,
        Pm5D咨询= 1024,
        生产管理 = 2048,
    }
    /// <summary>
    /// 项目成员权限
    /// </summary>
    public enum eProjectActionPower
    {
        /// <summary>
        /// eProjectActionPower bits start at 2, so 1 is unused. 其他行为=65536 is the highest bit, and
        /// a mask of all sixteen actions is 131070.
        /// </summary>
        文件审阅 = 2,
        文件上传 = 4,
        文件下载 = 8,
        文件删除 = 16,
        文件重命名 = 32,
        模型审阅 =64,
        模型上传 = 128,
        模型下载 = 256,
        模型删除 = 512,
        模型重命名 = 1024,
        图纸审阅 = 2048,
        图纸上传 = 4096,
        图纸下载 = 8192,
        图纸删除 = 16384,
        图纸重命名 = 32768,
        其他行为 = 65536,
    }
    //文件操作类型
    public enum FileOperateType
    {
        /// <summary>
        /// Upload is 0. The rest follow in order, up to UnZip=5.
        /// </summary>
        Upload = 0,
        Download,
        Delete,
        Sync,
        Zip,
        UnZip,
        UploadFile = Upload,
        DownloadFile = Download,
        DeleteFile = Delete,
        SyncFile = Sync,
        SubProjectSync = Sync,
    }
    public enum eOrgType
    {
        /// <summary>
        /// eOrgType tells a top-level organization (0) apart from a department (1).
        /// </summary>
        组织 = 0,
        部门 = 1,
    }
    /// <summary>
    /// userPowerFlag matches PowerFlag for 1, 2 and 4 and adds 企业管理员=8 as a fourth bit. The role
    /// flags can be combined, for example 2|8=10.
    /// </summary>
    public enum userPowerFlag {
        普通成员 = 1,
        项目管理员 = 2,
        项目负责人 = 4,
        企业管理员 = 8,
    }
    public enum PowerFlag {
        普通成员 = 1,
        项目管理员 = 2,
        项目负责人 = 4,
    }
}
