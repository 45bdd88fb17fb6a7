using VeldeVo.CloudCommon;
using VeldeVo.CloudCommon.Model;
using VeldeVo.Common;
using VeldeVo.Log;
using VeldeVo.Common.Helper;
using Newtonsoft.Json;
using VeldeVo.CloudClient.Model;

namespace VeldeVo.CloudAccess
{
    /// <summary>
    /// 操作数据基类
    /// </summary>
    public class CloudModelBase
    {
        /// <summary>
        /// 用户名称
        /// </summary>
        public string UserName { set; get; }

        /// <summary>
        /// 用户真实姓名
        /// </summary>
        public string TrueName { set; get; }

        /// <summary>
        /// 用户编码
        /// </summary>
        public string UserId { set; get; }

        /// <summary>
        /// 用户头像地址
        /// </summary>
        public string UserPicUrl { set; get; }

        /// <summary>
        /// 软件Id
        /// </summary>
        public int SoftId { set; get; }

        /// <summary>
        /// 块专业Id
        /// </summary>
        public int ModuleId { set; get; }

        /// <summary>
        /// 地区Id
        /// </summary>
        public int AreaId { set; get; }

        /// <summary>
        /// Api版本号
        /// </summary>
        public int? ApiVersion { get; set; }

        /// <summary>
        /// 签名串
        /// </summary>
        public string Signature { set; get; }

        /// <summary>
        /// 签名时间戳(秒)
        /// </summary>
        public long Timestamp { set; get; }

        /// <summary>
        /// 随机串
        /// </summary>
        public string RandNum { set; get; }
    }
}
