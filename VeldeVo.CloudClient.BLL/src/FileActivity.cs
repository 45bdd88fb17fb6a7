using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using VeldeVo.CloudCommon;
using VeldeVo.CloudCommon.Model;
using VeldeVo.TorroRel;

namespace VeldeVo.CloudClient.BLL
{
    /// <summary>
    /// 一次文件传输在传输列表中的记录
    /// </summary>
    [Serializable]
    public class FileActivity
    {
        public string OperateId { get; set; }
        public bool IsUpload { get; set; }
        public string FileName { get; set; }
        public string FullPathFileName { get; set; }
        public long FileSize { get; set; }
        public Guid NodeId { get; set; }
        public Guid SubProjectId { get; set; }
        public TaskCacheType CacheType { get; set; }
        public DateTime OpreateTime { get; set; }
        public DateTime? FinishTime { get; set; }
        public FileActivityStatus Statues { get; set; }
        public string StatusDescription { get; set; }
        /// <summary>
        /// 已传输字节数
        /// </summary>
        public long CurrentLength { get; set; }
        public float Speed { get; set; }
        public int ZipProgress { get; set; }
        public int ChekFileProgress { get; set; }

        /// <summary>
        /// 记录传输进度
        /// </summary>
        public void OnFileOperateProgressHandle(object sender, PmFileOperateEventArgs e)
        {
            CurrentLength = e.CurrentLength;
            Speed = e.Speed;
            if (e.TotalLength > 0) FileSize = e.TotalLength;
        }

        /// <summary>
        /// 记录结束（出错、取消、暂停）时的结果
        /// </summary>
        public void OnFileOperateResultHandle(object sender, PmFileOperateResultArgs e)
        {
            StatusDescription = e.OperateResult.OperateResultDescription();
        }
    }

    /// <summary>
    /// 传输列表；NumTransing为列表中的传输数，列表变化时通知
    /// </summary>
    [Serializable]
    public class FileActivityCollection : ObservableCollection<FileActivity>
    {
        [field: NonSerialized]
        public event PropertyChangedEventHandler NumTransingPropertyChanged;

        public int NumTransing => Count;

        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            base.OnCollectionChanged(e);
            NumTransingPropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(NumTransing)));
        }
    }
}
