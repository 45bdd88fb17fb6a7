namespace VeldeVo.CloudAccess
{
    using System;
    using Common.Extension;
    using System.Collections.Generic;

    /// <summary>
    /// Revit端设置模型锚点信息的参数模型
    /// </summary>
    public class SetModelPinInfoOperateModel : CloudModelBase, ICastable
    {
        /// <summary>
        /// 类型
        /// </summary>
        public int Type { get; set; }

        /// <summary>
        /// 位置信息
        /// </summary>
        public string Position { get; set; }

        /// <summary>
        /// 图片文件Id8
        /// </summary>
        public string PhotoFileId8 { get; set; }

        /// <summary>
        /// 图片文件Id7
        /// </summary>
        public string PhotoFileId7 { get; set; }

        /// <summary>
        /// 图片文件Id6
        /// </summary>
        public string PhotoFileId6 { get; set; }

        /// <summary>
        /// 图片文件Id5
        /// </summary>
        public string PhotoFileId5 { get; set; }

        /// <summary>
        /// 图片文件Id4
        /// </summary>
        public string PhotoFileId4 { get; set; }

        /// <summary>
        /// 图片文件Id3
        /// </summary>
        public string PhotoFileId3 { get; set; }

        /// <summary>
        /// 图片文件Id2
        /// </summary>
        public string PhotoFileId2 { get; set; }

        /// <summary>
        /// 图片文件Id1
        /// </summary>
        public string PhotoFileId1 { get; set; }

        /// <summary>
        /// 模型锚点Id
        /// </summary>
        public int MPID { get; set; }

        /// <summary>
        /// 模型锚点信息Id
        /// </summary>
        public int MIID { get; set; }

        /// <summary>
        /// 文字描述
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// 上传人
        /// </summary>
        public string AddUser { get; set; }

        /// <summary>
        /// 上传时间
        /// </summary>
        public string AddTime { get; set; }
    }

    /// <summary>
    /// Revit端新增或编辑锚点信息的图片的参数模型
    /// </summary>
    public class SetModelPinInfoPhotoOperateModel : CloudModelBase
    {
        /// <summary>
        /// 编辑锚点的Id
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// Revit端传入的图片的Base64编码
        /// 在使用该参数上传到云端时需要进行Base64解码
        /// </summary>
        public string Content { get; set; }
    }

    /// <summary>
    /// Revit端删除锚点信息的图片的参数模型
    /// </summary>
    public class SetDeleteModelPinInfoPhotoOperateModel : CloudModelBase
    {
        /// <summary>
        /// Revit端传入的锚点Id
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// Revit端传入的需要删除的图片字段名
        /// </summary>
        public string FieldName { get; set; }
    }

    /// <summary>
    /// Revit端设置复用关系的参数模型
    /// </summary>
    public class SetModelReuseOperateModel : CloudModelBase, ICastable
    {
        /// <summary>
        /// Batch of reuse relations to set in one request. There is no initializer, so the list
        /// stays null until a caller or deserializer assigns it; code that reads it must handle
        /// null as well as an empty list. Each entry is a full AddModelReuseOperateModel and so
        /// also carries its own CloudModelBase members alongside those of this container. Each
        /// entry pairs the reused component (the Operate fields) with the reusing component (the
        /// Reuse fields). SoftId and Revision are nullable on both sides, so an entry may name a
        /// component by its GUID alone. The list keeps insertion order and accepts the same pair
        /// more than once; this type does not remove duplicates.
        /// </summary>
        public List<AddModelReuseOperateModel> ModelReuseList { get; set; }
    }

    /// <summary>
    /// Revit端添加复用关系的参数模型
    /// </summary>
    public class AddModelReuseOperateModel : CloudModelBase, ICastable
    {
        /// <summary>
        /// Revit端传入的被复用构件的GUID
        /// </summary>
        public string OperateModelGuid { get; set; }

        /// <summary>
        /// Revit端传入的被复用构件的SoftId
        /// </summary>
        public int? OperateSoftId { get; set; }

        /// <summary>
        /// Revit端传入的被复用构件的Revision
        /// </summary>
        public int? OperateRevision { get; set; }

        /// <summary>
        /// Revit端传入的复用构件的Guid
        /// </summary>
        public string ReuseModelGuid { get; set; }

        /// <summary>
        /// Revit端传入的复用构件的SoftId
        /// </summary>
        public int? ReuseSoftId { get; set; }
        
        /// <summary>
        /// Revit端传入的复用构件的Revision
        /// </summary>
        public int? ReuseRevision { get; set; }
    }

    /// <summary>
    /// Revit端生成用户操作指定模型的URL的参数模型
    /// </summary>
    public class MakeQRCodeUrlOperateModel : CloudModelBase
    {
        /// <summary>
        /// 项目的Guid
        /// </summary>
        public Guid? ProjectId { get; set; }

        /// <summary>
        /// 子项目的Guid
        /// </summary>
        public Guid? SubProjectId { get; set; }

        /// <summary>
        /// 楼层的Guid
        /// </summary>
        public Guid? NodeId { get; set; }

        /// <summary>
        /// 文件的Guid
        /// </summary>
        public Guid? FileId { get; set; }

        /// <summary>
        /// 要操作的模型的Id，该Id是GlobalId 
        /// </summary>
        public string ModelId { get; set; }

        /// <summary>
        /// 要操作的模型的位置相关参数
        /// </summary>
        public string PositionJson { get; set; }

        /// <summary>
        /// 生成QRCode的类型
        /// 1、以URL方式生成只能操作一个模型
        /// </summary>
        public int? QRCodeType { get; set; }

        /// <summary>
        /// 生成QRCode的密码
        /// </summary>
        public string Password { get; set; }

        /// <summary>
        /// 生成QRCode的失效日期时间
        /// </summary>
        public DateTime? ExpiredDate { get; set; }

        /// <summary>
        /// 备注信息
        /// </summary>
        public string Memo { get; set; }
    }
}

namespace VeldeVo.CloudAccess
{
    using VeldeVo.Common.Extension;

    /// <summary>
    /// 提供给Revit云协同插件调用的接口
    /// </summary>
    public interface ICloudAccess : IModelPin, IModelReuse
    {
        /// <summary>
        /// 初始化当前会话
        /// </summary>
        /// <param name="param">初始化参数</param>
        void InitData(string param);

        /// <summary>
        /// 登录接口方法
        /// </summary>
        /// <param name="param">登录参数,LoginOperateModel</param>
        /// <returns>登录结果</returns>
        string LogIn(string param);

        /// <summary>
        /// 登录SSO接口方法
        /// </summary>
        /// <param name="param">登录SSO参数</param>
        /// <returns>登录结果</returns>
        string LoginToSSO(string param);

        /// <summary>
        /// 获取登录SSO的用户Token
        /// </summary>
        /// <param name="param">参数</param>
        /// <returns>用户Token</returns>
        string GetSSOTicket(string param);

        /// <summary>
        /// 退出登录接口方法
        /// </summary>
        /// <param name="param">退出登录参数，为空</param>
        void LogOut(string param);

        /// <summary>
        /// 上传文件到SSO接口方法
        /// </summary>
        /// <param name="param">上传文件参数，HandleSSOFileModel</param>
        /// <param name="progressHandle">进度信息回调处理函数指针</param>
        /// <param name="resultHandle">结果回调处理函数指针</param>
        /// <returns>上传文件到SSO结果</returns>
        string UploadFileToSSO(string param, long progressHandle, long resultHandle);

        /// <summary>
        /// 从SSO下载文件接口方法
        /// </summary>
        /// <param name="param">下载文件参数，HandleSSOFileModel</param>
        /// <param name="progressHandle">进度信息回调处理函数指针</param>
        /// <param name="resultHandle">结果回调处理函数指针</param>
        /// <returns>从SSO下载文件结果</returns>
        string DownloadFileFromSSO(string param, long progressHandle, long resultHandle);

        /// <summary>
        /// 上传文件接口方法
        /// </summary>
        /// <param name="param">上传文件参数，HandleFileModel</param>
        /// <param name="progressHandle">进度信息回调处理函数指针</param>
        /// <param name="resultHandle">结果回调处理函数指针</param>
        /// <returns>上传文件结果</returns>
        string UploadFile(string param, long progressHandle, long resultHandle);

        /// <summary>
        /// 上传模型文件接口方法
        /// </summary>
        /// <param name="param">上传模型文件参数，UpdateModelFileOperateModel</param>
        /// <param name="progressHandle">进度信息回调处理函数指针</param>
        /// <param name="resultHandle">结果回调处理函数指针</param>
        /// <returns>上传模型文件结果</returns>
        string UploadModelFile(string param, long progressHandle, long resultHandle);

        /// <summary>
        /// 下载文件接口方法
        /// </summary>
        /// <param name="param">下载文件参数，DownloadFileOperateModel</param>
        /// <param name="progressHandle">进度信息回调处理函数指针</param>
        /// <param name="resultHandle">结果回调处理函数指针</param>
        /// <returns>下载文件结果</returns>
        string DownloadFile(string param, long progressHandle, long resultHandle);

        /// <summary>
        /// 子项目下载接口方法
        /// </summary>
        /// <param name="param">子项目下载参数，ProjectTaskModel</param>
        /// <param name="progressHandle">进度信息回调处理函数指针</param>
        /// <param name="resultHandle">结果回调处理函数指针</param>
        /// <returns>子项目下载结果</returns>
        string DownloadSubProject(string param, long progressHandle, long resultHandle);

        /// <summary>
        /// 子项目图纸下载接口方法
        /// </summary>
        /// <param name="param">子项目图纸下载参数，ProjectTaskModel</param>
        /// <param name="progressHandle">进度信息回调处理函数指针</param>
        /// <param name="resultHandle">结果回调处理函数指针</param>
        /// <returns>子项目图纸下载结果</returns>
        string DownloadSubProjectImage(string param, long progressHandle, long resultHandle);

        /// <summary>
        /// 删除文件接口方法
        /// </summary>
        /// <param name="param">删除文件参数，DeleteFileOperateModel</param>
        /// <param name="resultHandle">结果回调处理函数指针</param>
        /// <returns>删除文件结果</returns>
        string DeleteFile(string param, long resultHandle);

        /// <summary>
        /// 获取项目列表接口方法
        /// </summary>
        /// <param name="param">获取项目列表参数，GetProjectListOperateModel</param>
        /// <returns>获取项目列表结果</returns>
        string GetProjectListInfo(string param);

        /// <summary>
        /// 获取子项目列表接口方法
        /// </summary>
        /// <param name="param">获取子项目列表参数，GetSubProjectListOperateModel</param>
        /// <returns>获取子项目列表结果</returns>
        string GetSubProjectListInfo(string param);

        /// <summary>
        /// 获取子项目信息接口方法
        /// </summary>
        /// <param name="param">获取子项目信息参数，GetSubProjectInfoOperateModel</param>
        /// <returns>获取子项目信息结果</returns>
        string GetSubProjectInfo(string param);

        /// <summary>
        /// 获取子项目版本接口方法
        /// </summary>
        /// <param name="param">获取子项目版本参数，GetSubProjectInfoOperateModel</param>
        /// <returns>获取子项目版本结果</returns>
        string GetSubProjectRevision(string param);

        /// <summary>
        /// 获取子项目版本列表接口方法
        /// </summary>
        /// <param name="param">获取子项目版本参数，GetSubProjectInfoOperateModel</param>
        /// <returns>获取子项目版本列表结果</returns>
        string GetSubProjectRevisionList(string param);

        /// <summary>
        /// 获取子项目文件列表接口方法
        /// </summary>
        /// <param name="param">获取子项目文件列表参数，GetSubProjectInfoOperateModel</param>
        /// <returns>获取子项目文件列表结果</returns>
        string GetSubProjectFileList(string param);

        /// <summary>
        /// 锁定子项目接口方法
        /// </summary>
        /// <param name="param">锁定子项目参数，SubProjectLockOperateModel</param>
        /// <returns>锁定子项目结果</returns>
        string LockSubProject(string param);

        /// <summary>
        /// 解锁子项目接口方法
        /// </summary>
        /// <param name="param">解锁子项目参数，SubProjectUnLockOperateModel</param>
        /// <returns>解锁子项目结果</returns>
        string UnLockSubProject(string param);

        /// <summary>
        /// 设置子项目版本接口方法
        /// </summary>
        /// <param name="param">设置子项目版本参数，SetSubProjectRevisionOperateModel</param>
        /// <returns>设置子项目版本结果</returns>
        string SetFileRevision(string param);

        /// <summary>
        /// 创建子项目接口方法
        /// </summary>
        /// <param name="param">创建子项目，NewSubProjectOperateModel</param>
        /// <returns>创建子项目结果</returns>
        string NewSubProject(string param);

        /// <summary>
        /// 开始更新子项目接口方法
        /// </summary>
        /// <param name="param">开始更新子项目参数，UpdateSubProjectOperateModel</param>
        /// <returns>开始更新子项目结果</returns>
        string BeginUpdateSubProject(string param);

        /// <summary>
        /// 更新子项目接口方法
        /// </summary>
        /// <param name="param">更新子项目参数，UpdateSubProjectOperateModel</param>
        /// <param name="progressHandle">进度信息回调处理函数指针</param>
        /// <param name="resultHandle">结果回调处理函数指针</param>
        /// <returns>更新子项目结果</returns>
        string SyncSubProject(string param, long progressHandle, long resultHandle);

        /// <summary>
        /// 结束更新子项目接口方法
        /// </summary>
        /// <param name="param">结束更新子项目参数，UpdateSubProjectOperateModel</param>
        /// <returns>结束更新子项目结果</returns>
        string EndUpdateSubProject(string param);

        /// <summary>
        /// 暂停操作接口方法
        /// </summary>
        /// <param name="operateId">操作内容Id</param>
        void Stop(string operateId);

        /// <summary>
        /// 开始操作接口方法
        /// </summary>
        /// <param name="operateId">操作内容Id</param>
        void Start(string operateId);

        /// <summary>
        /// 取消操作接口方法
        /// </summary>
        /// <param name="operateId">操作内容Id</param>
        void Cancel(string operateId);

        /// <summary>
        /// 获取指定楼层的模型信息接口方法
        /// </summary>
        /// <param name="param">查看指定楼层的模型信息参数，GetModelListOperateModel</param>
        /// <returns>指定楼层的模型信息结果</returns>
        string GetModelListInfo(string param);

        /// <summary>
        /// 设置未授权事件回调方法
        /// </summary>
        /// <param name="param">设置未授权事件回调方法参数，为空</param>
        /// <param name="unauthorizedEvent">未授权事件回调方法指针</param>
        /// <returns>设置未授权事件回调方法结果</returns>
        string SetUnauthorizedEvent(string param, long unauthorizedEvent);

        /// <summary>
        /// 关闭Application接口方法
        /// </summary>
        void ShutDownApp();

        /// <summary>
        /// 获取子项目验证信息接口方法
        /// </summary>
        /// <param name="param">获取子项目验证信息参数，GetSubProjectVerificationInfoOperateModel</param>
        /// <returns>获取子项目验证信息结果</returns>
        string GetSubProjectVerificationInfo(string param);

        /// <summary>
        /// 切换用户登录公司
        /// </summary>
        /// <param name="companyId">公司Id</param>
        /// <returns>切换结果</returns>
        bool SwitchUserCompany(int companyId);

        /// <summary>
        /// 生成用户操作模型的地址
        /// </summary>
        /// <param name="param">参数</param>
        /// <returns>生成结果</returns>
        string MakeQRCodeUrl(string param);
    }

    /// <summary>
    /// 模型锚点接口功能定义
    /// </summary>
    public interface IModelPin
    {
        /// <summary>
        /// 更新模型锚点
        /// </summary>
        /// <param name="param">参数</param>
        /// <returns>更新结果</returns>
        string UpdateModelPinEntity(string param);

        /// <summary>
        /// 新增模型锚点
        /// </summary>
        /// <param name="param">参数</param>
        /// <returns>新增结果</returns>
        string AddModelPinEntity(string param);

        /// <summary>
        /// 删除模型锚点
        /// </summary>
        /// <param name="param">参数</param>
        /// <returns>删除结果</returns>
        string DeleteModelPinEntity(string param);
        
        /// <summary>
        /// 获取模型锚点
        /// </summary>
        /// <param name="param">参数</param>
        /// <returns>获取结果</returns>
        string GetModelPin(string param);
        
        /// <summary>
        /// 获取模型锚点列表
        /// </summary>
        /// <param name="param">参数</param>
        /// <returns>获取列表结果</returns>
        string GetModelPinList(string param);
        
        /// <summary>
        /// 获取模型锚点信息
        /// </summary>
        /// <param name="param">参数</param>
        /// <returns>获取模型锚点信息结果</returns>
        string GetModelPinInfo(string param);

        /// <summary>
        /// 更新模型锚点信息
        /// </summary>
        /// <param name="param">参数</param>
        /// <returns>更新模型锚点信息结果</returns>
        string UpdateModelPinInfoEntity(string param);

        /// <summary>
        /// 新增模型锚点信息
        /// </summary>
        /// <param name="param">参数</param>
        /// <returns>新增模型锚点信息结果</returns>
        string AddModelPinInfoEntity(string param);

        /// <summary>
        /// 删除模型锚点信息
        /// </summary>
        /// <param name="param">参数</param>
        /// <returns>删除模型锚点信息结果</returns>
        string DeleteModelPinInfoEntity(string param);

        /// <summary>
        /// 新增模型锚点信息图片
        /// </summary>
        /// <param name="param">参数</param>
        /// <returns>模型锚点信息图片新增结果</returns>
        string AddModelPinInfoPhotoEntity(string param);

        /// <summary>
        /// 删除模型锚点信息图片
        /// </summary>
        /// <param name="param">参数</param>
        /// <returns>模型锚点信息图片删除结果</returns>
        string DeleteModelPinInfoPhotoEntity(string param);
    }

    /// <summary>
    /// 模型复用关系的接口定义
    /// </summary>
    public interface IModelReuse
    {
        /// <summary>
        /// 添加构件的复用关系
        /// </summary>
        /// <param name="param">参数</param>
        /// <returns>添加结果</returns>
        string AddModelReuse(string param);
    }
}
