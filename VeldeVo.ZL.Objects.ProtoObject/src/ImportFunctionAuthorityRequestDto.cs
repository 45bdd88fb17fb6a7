namespace VeldeVo.ZL.Objects.ProtoObject
{
    /// <summary>
    /// 菜单导入请求传输对象
    /// </summary>
    public class ImportFunctionAuthorityRequestDto
    {
        /// <summary>
        /// ID
        /// </summary>
        public string id { get; set; }
    }
}
