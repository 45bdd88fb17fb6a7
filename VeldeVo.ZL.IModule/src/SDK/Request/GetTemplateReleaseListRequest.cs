/*
 * Request for a template's release list that carries a packId. The URL and description are
 * constant, so packId never appears in them.
 */
namespace VeldeVo.ZL.IModule.SDK.Request
{
    public class GetTemplateReleaseListRequest : IBaseRequest
    {
        public string packId { get; set; }

        public string GetRequestUrl()
        {
            return string.Format("module/api/download/releaseList", new object[0]);
        }

        public string GetRequestDescription()
        {
            return string.Format("获取模板发布列表", new object[0]);
        }
    }
}
