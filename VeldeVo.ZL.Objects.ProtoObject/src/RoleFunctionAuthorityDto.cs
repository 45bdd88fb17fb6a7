/*
 * Pairs a role ID with the list of function authorities granted to it.
 */
using System.Collections.Generic;

namespace VeldeVo.ZL.Objects.ProtoObject
{
    public class RoleFunctionAuthorityDto
    {
        public RoleFunctionAuthorityDto()
        {
            // Starts with an empty list so callers can add items without checking for null.
            this.Authorities = new List<FunctionAuthorityItem>();
        }

        /// <summary>
        /// 角色ID
        /// </summary>
        public int RoleId { get; set; }
        /// <summary>
        /// 授权功能列表
        /// </summary>
        public List<FunctionAuthorityItem> Authorities { get; set; }



        
    }
}
