namespace VeldeVo.ZL.Objects.ProtoObject
{
    /// <summary>
    /// 功能列表传输对象
    /// </summary>
    public class FunctionAuthorityItem
    {
        /// <summary>
        /// 功能关键字
        /// </summary>
        public string Key { get; set; }
        /// <summary>
        /// 是否有权限
        /// </summary>
        public bool? Allow { get; set; }
    }
}
