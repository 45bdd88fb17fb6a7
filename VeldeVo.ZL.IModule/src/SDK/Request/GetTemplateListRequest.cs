/*
 * Request for the template list that carries area and spec codes. The URL and description stay
 * fixed and are not built from those codes.
 */
namespace VeldeVo.ZL.IModule.SDK.Request
{
    public class GetTemplateListRequest : IBaseRequest
    {
        public string areaCode { get; set; }

        public string specCode { get; set; }

        public string GetRequestUrl()
        {
            return string.Format("module/api/template/list2", new object[0]);
        }

        public string GetRequestDescription()
        {
            return string.Format("获取模板列表", new object[0]);
        }
    }
}
