/*
 * Carries one template package's identity, location and download state, together with progress
 * values that a bound view can watch. The progress, function name, icon and message properties go
 * through MvvmLight's Set, so changing them raises PropertyChanged. The other properties,
 * including IsStop and IsError, are plain auto-properties that raise no notification. The two
 * content methods only compute text from CurProgress, MaxProgress, IsError and IsStop and set no
 * property, so a caller has to write their results into CurFuctionName or DownLoadInfoMessage for
 * the view to show them.
 */
using GalaSoft.MvvmLight;

namespace VeldeVo.ZL.Entity.Models
{
    /// <summary>
    /// 模板下载进度信息
    /// </summary>
    public class TemplateDownLoadInfo : ObservableObject
    {
        #region 模板信息
        /// <summary>
        /// 地区
        /// </summary>
        public string areaName { get; set; }
        /// <summary>
        /// 地区ID
        /// </summary>
        public string areaId { get; set; }
        /// <summary>
        /// 专业名称
        /// </summary>
        public string specName { get; set; }
        /// <summary>
        /// 专业ID
        /// </summary>
        public string specId { get; set; }
        /// <summary>
        /// 模板ID
        /// </summary>
        public string packId { get; set; }
        /// <summary>
        /// 模板名称
        /// </summary>
        public string packName { get; set; }
        /// <summary>
        /// 模板唯一标识GUID
        /// </summary>
        public string packGuid { get; set; }
        /// <summary>
        /// 模板版本
        /// </summary>
        public string packVersion { get; set; }
        /// <summary>
        /// 模板数量
        /// </summary>
        public string numberCount { get; set; }
        /// <summary>
        /// 模板最大兆数
        /// </summary>
        public double maxSize { get; set; }
        /// <summary>
        /// 下载状态类型
        /// </summary>
        public int downloadStateType { get; set; }
        /// <summary>
        /// 授权状态类型
        /// </summary>
        public int authorizeStateType { get; set; }
        /// <summary>
        /// 下载步骤类型
        /// </summary>
        public int DownloadStepType { get; set; }
        /// <summary>
        /// 显示模板的选中状态
        /// </summary>
        public bool Selected { get; set; }
        /// <summary>
        /// 下载路径-解压后的文件夹路径
        /// </summary>
        public string DownLoadFilePath { get; set; }
        #endregion

        #region 注释信息
        /// <summary>
        /// Both progress values start at zero, so a new instance counts as finished: CurProgress
        /// equals MaxProgress, and both content methods report completion until MaxProgress is
        /// given a value.
        /// </summary>
        private double _maxProgress = 0d;
        /// <summary>
        /// 最大字节数
        /// </summary>
        public double MaxProgress { get { return _maxProgress; } set { Set<double>(ref _maxProgress, value); } }
        private double _curProgress = 0d;
        /// <summary>
        /// 当前进度
        /// </summary>
        public double CurProgress { get { return _curProgress; } set { Set<double>(ref _curProgress, value); } }
        private string _curFuctionName;
        /// <summary>
        /// 正在下载的信息
        /// </summary>
        public string CurFuctionName { get { return _curFuctionName; } set { Set<string>(ref _curFuctionName, value); } }
        private string _curFuctionIconUrl;
        /// <summary>
        /// 正在下载的操作信息图标(“√”暂停下载、取消”X”、加载中没有可以点击文字不变？)
        /// </summary>
        public string CurFuctionIconUrl { get { return _curFuctionIconUrl; } set { Set<string>(ref _curFuctionIconUrl, value); } }
        private string _downLoadInfoMessage;
        /// <summary>
        /// 下载信息描述
        /// </summary>
        public string DownLoadInfoMessage { get { return _downLoadInfoMessage; } set { Set<string>(ref _downLoadInfoMessage, value); } }
        /// <summary>
        /// 文件下载是否已经中断
        /// </summary>
        public bool IsStop { get; set; }
        /// <summary>
        /// 文件下载是否已经出现错误
        /// </summary>
        public bool IsError { get; set; }
        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrorMessage { get; set; }
        /// <summary>
        /// 数据库的文件路径
        /// </summary>
        public string DbFilePath { get; set; }
        #endregion

        #region 根据状态获取信息

        /// <summary>
        /// Completion is tested first, so equal progress returns "完成" even when IsError or IsStop
        /// is set. Otherwise an error outranks a pause, and a download still running yields an
        /// empty string. The test is exact double equality.
        /// </summary>
        public string GetCurFuctionNameContent()
        {
            if (CurProgress != MaxProgress)
            {
                if (IsError) return "错误";
                else if (IsStop) return "暂停";
                return "";
            }
            return "完成"; 
        }

        public string GetDownLoadInfoMessageContent()
        {
            // The text is maxSize and a space, followed by a state chosen in the same order of
            // precedence as GetCurFuctionNameContent. The percentage is not rounded: maxSize 12.5,
            // CurProgress 30 and MaxProgress 120 give "12.5 25% 下载中", while CurProgress 40 would
            // show 33.333...%.
            return string.Format("{0} ", maxSize) + (CurProgress == MaxProgress ? "已完成" : IsError ? "下载出错" : IsStop ? string.Format("已暂停 ({0}%)", (CurProgress*100)/MaxProgress) : string.Format("{0}% 下载中", (CurProgress * 100) / MaxProgress));
        }
        #endregion
    }
}
