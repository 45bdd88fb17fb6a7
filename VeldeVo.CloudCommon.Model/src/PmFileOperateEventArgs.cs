using System;
using System.Windows.Threading;

namespace VeldeVo.CloudCommon.Model
{
    /// <summary>
    /// 上传或下載的事件传递参数
    /// </summary>
    [Serializable]
    public class PmFileOperateEventArgs : EventArgs
    {
        /// <summary>
        /// 上传或下載的事件传递参数构造方法
        /// </summary>
        /// <param name="operateId"></param>
        /// <param name="currentLength"></param>
        /// <param name="totalLength"></param>
        /// <param name="data"></param>
        public PmFileOperateEventArgs(string operateId, long currentLength, long totalLength, Object data)
        {
            // Only these four values are set here; speed, progress, finish time, key and bucket
            // stay at their defaults until the sender fills them.
            this.Data = data;
            this.OperateId = operateId;
            this.CurrentLength = currentLength;
            // TotalLength may be zero for an empty file, so any percentage computed from it must
            // guard the division.
            this.TotalLength = totalLength;
        }

        /// <summary>
        /// 当前文件的已上传部分或已下載部分
        /// </summary>
        public long CurrentLength { get; set; }
        /// <summary>
        /// 当前文件的总长度
        /// </summary>
        public long TotalLength { get; set; }
        /// <summary>
        /// 进度条进度
        /// </summary>
        public long CurrentProgress { get; set; }
        /// <summary>
        /// 请求操作Id
        /// </summary>
        public string OperateId { get; set; }
        /// <summary>
        /// 传输速度
        /// </summary>
        public float Speed { get; set; }

        /// <summary>
        /// 传输速度显示
        /// </summary>
        public string SpeedToShow { get; set; }

        /// <summary>
        ///  计算得到的预计传输完成时间
        /// </summary>
        public string ExpectedFinishTime { get; set; }
        /// <summary>
        /// 数据对象Key
        /// </summary>
        public string FileKey { get; set; }

        /// <summary>
        /// 数据对象的Bucket
        /// </summary>
        public string FileBucket { get; set; }

        /// <summary>
        /// 上传或下載标志
        /// </summary>
        public bool IsUpload { get; set; }

        /// <summary>
        /// 回调函数参数传递
        /// </summary>
        public Object Data { get; set; }

        /// <summary>
        /// Dispatcher is not serializable, so binary serialization of this [Serializable] class
        /// fails while it holds a value.
        /// </summary>
        public Dispatcher Dispatcher { get; set; }
    }
}
