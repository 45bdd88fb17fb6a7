/*
 * Request for a template download link that carries a packId. string.Format without arguments
 * returns each literal unchanged.
 */
namespace VeldeVo.ZL.IModule.SDK.Request
{
    public class GetTemplatePathRequest : IBaseRequest
    {
        public string packId { get; set; }

        public string GetRequestUrl()
        {
            return string.Format("module/api/download/queryLink", new object[0]);
        }

        public string GetRequestDescription()
        {
            return string.Format("获取模板下载链接", new object[0]);
        }
    }
}
