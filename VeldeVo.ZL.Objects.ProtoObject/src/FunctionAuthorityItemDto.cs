namespace VeldeVo.ZL.Objects.ProtoObject
{
    /// <summary>
    /// 授权菜单列表传输对象
    /// </summary>
    public class FunctionAuthorityItemDto
    {
        /// <summary>
        /// 组名
        /// </summary>
        public string NodeName { get; set; }
        /// <summary>
        /// 菜单ID
        /// </summary>
        public int NodeId { get; set; }
        /// <summary>
        /// 父ID
        /// </summary>
        public int ParentId { get; set; }
        /// <summary>
        /// 排序ID
        /// </summary>
        public int OrderId { get; set; }
        /// <summary>
        /// 组名称
        /// </summary>
        public string GroupName { get; set; }
        /// <summary>
        /// 关键字
        /// </summary>
        public string Key { get; set; }
    }
}
