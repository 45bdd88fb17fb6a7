using VeldeVo.CloudCommon.Model;
using VeldeVo.TorroRel;
using System;
using System.Runtime.Serialization;

namespace VeldeVo.CloudClient.BLL
{
    public delegate void TaskManStateChange(object sender, bool isRunning);

    [Serializable]
    public enum FileTaskOperateState
    {
        /// <summary>
        /// 未开始
        /// </summary>
        NotStart = 0,
        /// <summary>
        /// 操作初始化
        /// </summary>
        Init = 6,
        /// <summary>
        /// 开始操作
        /// </summary>
        Statting = 0x3,
        /// <summary>
        /// 操作撤消
        /// </summary>
        Canceled = 1,
        /// <summary>
        /// 操作中途停止
        /// </summary>
        Stopped = 2,
        /// <summary>
        /// 操作出错
        /// </summary>
        Error = 4,
        /// <summary>
        /// 操作完成
        /// </summary>
        Completed = 5
    }

    public enum OperateFlagControl
    {
        AddFlag = 0,
        ModifyFlag = 1,
        DeleteFlag = 2,
        DownloadFlag = 3
    }

    /// <summary>
    /// 文件操作接口
    /// </summary>
    public interface IGeneralFileOperate : IDisposable, ISerializable
    {
        /// <summary>
        /// 操作参数
        /// </summary>
        FileOperateTaskArgs TaskArgs { get; }

        /// <summary>
        /// 文件指纹
        /// </summary>
        FileActivity Activity { get; }

        /// <summary>
        /// 父节点
        /// </summary>
        IGeneralFileOperate Parent { get; }

        /// <summary>
        /// 操作结果
        /// </summary>
        int FileOperateResult { get; }

        /// <summary>
        /// 数据
        /// </summary>
        Object Data { get; set; }

        /// <summary>
        /// 文件名
        /// </summary>
        string FileName { get; }

        /// <summary>
        /// 文件或文件夹节点NodeId
        /// </summary>
        Guid NodeId { get; }

        /// <summary>
        /// 文件的md5
        /// </summary>
        string FileMd5 { get; }

        /// <summary>
        /// zip文件的md5
        /// </summary>
        string ZipFileMd5 { get; set; }

        /// <summary>
        /// zip文件名
        /// </summary>
        string ZipFileName { get; }

        /// <summary>
        /// 是否为zip文件
        /// </summary>
        bool IsZip { get; }

        /// <summary>
        /// 操作是否成功
        /// </summary>
        bool IsSuccess { get; }

        /// <summary>
        /// 操纵ID
        /// </summary>
        string OperateId { get; }

        /// <summary>
        /// 文件操作类型
        /// </summary>
        FileOperateType FileOperateType { get; set; }

        /// <summary>
        /// 文件/文件夹操作状态
        /// </summary>
        FileTaskOperateState OperateState { get; set; }

        /// <summary>
        /// 文件操作缓存类型
        /// </summary>
        TaskCacheType TaskCacheType { get; set; }

        /// <summary>
        /// 操作过程
        /// </summary>
        void Work();

        /// <summary>
        /// 停止过程
        /// </summary>
        void StopOperate();

        /// <summary>
        /// 开始操作
        /// </summary>
        void StartOperate();

        /// <summary>
        /// 取消操作
        /// </summary>
        void Cancel();
    }
}
