using System;

namespace VeldeVo.CloudCommon.Model {
    /// <summary>
    /// 文件对象处理完毕时，需要删除文件在七牛上的时候，会先往这里放一笔数据，等待一个独立的进程来处理，处理完后，需要删除这笔文件对象，目的是确保文件的信息都是正确的
    /// 数据模型:mPendingDeleteFile
    /// </summary>
    [Serializable]
    public class mPendingDeleteFileExt : mPendingDeleteFile { 
    }
}
