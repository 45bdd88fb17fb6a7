namespace VeldeVo.CloudCommon.Model
{
    public enum RecycleStatus
    {
        /// <summary>
        /// A record moves from Normal, to InRecycle, to Deleted.
        /// </summary>
        Normal = 0, //正常
        InRecycle = 1,//在回收站
        Deleted = 2, //已删除
    }
}
