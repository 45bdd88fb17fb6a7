using System.ComponentModel;

namespace VeldeVo.CloudCommon.Model
{
   /// <summary>
   /// BusinessResultCode reuses the HTTP status numbers 200, 401, 403 and 500. InvalidParam=20161
   /// is a business code outside the HTTP range.
   /// </summary>
   public enum BusinessResultCode
    {
        /// <summary>
        /// 操作成功
        /// </summary>
        [Description("操作成功")]
        Succeed = 200,
        /// <summary>
        /// 服务器内部错误
        /// </summary>
        [Description("服务端报错异常")]
        ServerException = 500,
        /// <summary>
        /// 未授权
        /// </summary>
        [Description("无权限")]
        Unauthorized = 401,
        /// <summary>
        /// 禁止操作
        /// </summary>
        [Description("无权限")]
        Forbidden=403,
        /// <summary>
        /// 非法参数
        /// </summary>
        [Description("非法参数")]
        InvalidParam=20161
    }
}
