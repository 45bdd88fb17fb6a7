using System;
using System.Collections.Generic;
using System.ComponentModel;
using VeldeVo.CloudCommon.Model;
using VeldeVo.Common.Extension;

namespace VeldeVo.CloudClient.Model
{
    [Serializable]
    public class mClientSubProjectExt : mSubProjectExt, ICastable, ISerizlizeUrl
    {
    }

    [Serializable]
    public class mClientSubProjectRevisionExt : mSubProjectRevisionExt, ICastable
    {
        /// <summary>
        /// 界面上管理操作的Visibility
        /// </summary>
        public object IsAdmin { get; set; }
    }

    /// <summary>
    /// 界面绑定用的节点
    /// </summary>
    [Serializable]
    public class MNodeResultExt : mNodeExt, INotifyPropertyChanged
    {
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    /// <summary>
    /// 子项目锁定信息
    /// </summary>
    [Serializable]
    public class SubProjectLockInfoModel
    {
        public SubProjectLockState LockState { get; set; }
        public string LockUserName { get; set; }
        public DateTime LockTime { get; set; }
    }

    /// <summary>
    /// 模型锚点（插件与服务端交换的形式，Id为字符串）
    /// </summary>
    public class mClientModelPin : ICastable
    {
        public int? MPID { get; set; }
        public string ProjectId { get; set; }
        public string SubProjectId { get; set; }
        public string NodeId { get; set; }
        public string FloorName { get; set; }
        public int? FloorId { get; set; }
        public string Handle { get; set; }
        public int? ComponentId { get; set; }
        public int? IsDependentComponent { get; set; }
        public string AddUser { get; set; }
        public DateTime? AddTime { get; set; }
        public int? IsEnable { get; set; }
        public string PositionJson { get; set; }
        public object Tasks { get; set; }
        public List<mModelPinInfo> PinInfos { get; set; }
    }

    /// <summary>
    /// 模型锚点信息
    /// </summary>
    public class mClientModelPinInfo : mModelPinInfo, ICastable
    {
        public string AddUser { get; set; }
    }

    public class ModelPinInfoAddModel
    {
        public string Id { get; set; }
        public string PhotoContent { get; set; }
    }

    /// <summary>
    /// 用户管理中的用户
    /// </summary>
    public class ManagementUser : mCloudUserExt
    {
        /// <summary>
        /// 开通的应用名，空格分隔
        /// </summary>
        public string UserAppList { get; set; }
    }

    /// <summary>
    /// 组织管理中的部门
    /// </summary>
    public class ManagementOrz : mOrg
    {
    }

    public class UrlPathModel : ICastable
    {
        public int? AppID { get; set; }
        public string NodeName { get; set; }
    }

    public class ProjectFilesModel
    {
    }

    public class FilePropertyChangeModel
    {
    }

    /// <summary>
    /// 同步中出错的文件
    /// </summary>
    [Serializable]
    public class SyncFileOperateResultModel
    {
        public string FileName { get; set; }
        public int OperateResult { get; set; }
        public bool IsUpload { get; set; }
    }

    public class queryBase
    {
    }
}
