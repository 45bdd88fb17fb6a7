using ProtoBuf;
using Newtonsoft.Json;


namespace VeldeVo.ZL.Objects.ProtoObject
{
	/// <summary>
	/// 角色表
	/// </summary>
    public class RoleDto 
    {
        /// <summary>
        /// 角色ID
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        ///角色名
        /// </summary>
        public string RoleName { get; set; }

        /// <summary>
        /// 标准化角色名
        /// </summary>
        public string NormalizedName { get; set; }

        /// <summary>
        /// 是否为系统角色
        /// </summary>
        public bool IsSystem { get; set; }

    }
}
