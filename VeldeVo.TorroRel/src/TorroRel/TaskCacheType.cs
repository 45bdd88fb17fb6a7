/*
 * Kinds of task cache. The first row counts from UploadCache 0 to DeflateFile 7, with UnknownCache
 * at int.MaxValue. Upload, Download and Result are aliases of 0, 1 and 3, and Other restarts the
 * count at 8, so Temp is 13.
 */
namespace VeldeVo.TorroRel
{
    /// <summary>
    /// 缓存任务类型
    /// </summary>
    public enum TaskCacheType
    {
        UploadCache,DownloadCache,SilentDownloadCache,ResultDownloadCache,DeleteCache,SyncCache,MulitProjectFileCache,DeflateFile,UnknownCache=int.MaxValue,
        Upload = UploadCache, Download = DownloadCache, Result = ResultDownloadCache, Other = DeflateFile + 1, Received, Error, AlwaysCached, NoCache, Temp
    }
}
