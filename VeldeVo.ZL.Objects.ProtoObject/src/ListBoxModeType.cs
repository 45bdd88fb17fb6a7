namespace VeldeVo.ZL.Objects.ProtoObject
{
    /// <summary>
    /// 列表模式 按类型
    /// </summary>
    public class ListBoxModeType : BatchWayBase
    {
        /// <summary>
        /// Key for the list mode, applied from CurNode according to HaveSelf.
        /// </summary>
        public int Key { set; get; }
    }
}
