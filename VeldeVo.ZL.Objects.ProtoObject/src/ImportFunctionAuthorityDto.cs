using System.Collections.Generic;

namespace VeldeVo.ZL.Objects.ProtoObject
{
    /// <summary>
    /// 导入授权菜单传输对象
    /// </summary>
    public class ImportFunctionAuthorityDto
    {
        /// <summary>
        /// 客户端版本
        /// </summary>
        public string ClientVersion { get; set; }
        /// <summary>
        /// 功能列表
        /// </summary>
        public List<FunctionAuthorityItemDto> FunctionItems { get; set; }
    }
}
