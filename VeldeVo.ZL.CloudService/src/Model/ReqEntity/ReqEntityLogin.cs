using System;
using VeldeVo.ZL.CloudService.Model.RespEntity;

namespace VeldeVo.ZL.CloudService.Model.ReqEntity
{
    /// <summary>
    /// 登录
    /// </summary>
    public class ReqEntityLogin
    {
        /// <summary>
        /// 登录账号
        /// </summary>
        public String loginNo { get; set; }
        /// <summary>
        /// 密码
        /// </summary>
        public String pwd { get; set; }
    }
}
