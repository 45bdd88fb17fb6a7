namespace VeldeVo.CloudCommon.Model
{
    public enum SyncStatus
    {
        /// <summary>
        /// Only Normal (0) means no sync or upload is in progress.
        /// </summary>
        Normal = 0, //正常
        Syncing = 1,//正在同步
        Uploading = 2,//正在上传
    }
}
