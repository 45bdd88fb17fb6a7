/*
 * Request for the speciality list. It has no parameters and returns a fixed relative URL and a
 * fixed Chinese description.
 */
namespace VeldeVo.ZL.IModule.SDK.Request
{
    public class GetSpecialityListRequest : IBaseRequest
    {
        public string GetRequestUrl()
        {
            return string.Format("module/api/startup/specInfo", new object[0]);
        }

        public string GetRequestDescription()
        {
            return string.Format("获取专业信息", new object[0]);
        }
    }
}
