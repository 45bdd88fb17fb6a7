namespace VeldeVo.TORMEZO.CloudSynchronous
{
    /// <summary>
    /// 同步请求类型；名称即包头的4字节类型名，值即 MessageBase 的命令类型
    /// </summary>
    public enum RequestType
    {
        /// <summary>开始同步</summary>
        STAR = 1,
        /// <summary>下载新增更新数据</summary>
        DOWN,
        /// <summary>下载删除数据</summary>
        DELE,
        /// <summary>上传新增更新数据</summary>
        UPUP,
        /// <summary>上传删除数据</summary>
        UPDE,
        /// <summary>同步完成</summary>
        DONE,
        /// <summary>取消同步</summary>
        CANC
    }
}
