/*
 * Carries one source role ID and a list of target role IDs for copying role authorities.
 */
using System.Collections.Generic;

namespace VeldeVo.ZL.Objects.ProtoObject
{
    public class CopyRoleAuthorityDto
    {
        /// <summary>
        /// 源角色ID
        /// </summary>
        public int SrcRoleId { get; set; }

        /// <summary>
        /// 目标角色列表
        /// </summary>
        public List<int> DesRoleId { get; set; }
    }
}
