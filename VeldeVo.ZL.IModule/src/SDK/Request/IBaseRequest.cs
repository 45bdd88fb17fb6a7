namespace VeldeVo.ZL.IModule.SDK.Request
{
    /// <summary>
    /// Requests supply their own URL and a description, so the caller does not build addresses
    /// itself.
    /// </summary>
    public interface IBaseRequest
    {
        /// <summary>
        /// 得到请求URL
        /// </summary>
        string GetRequestUrl();

        /// <summary>
        /// 得到请求描述
        /// </summary>
        string GetRequestDescription();
    }
}
