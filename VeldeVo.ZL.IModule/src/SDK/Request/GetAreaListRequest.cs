/*
 * Request for the area list. It has no parameters and returns a fixed relative URL and a fixed
 * Chinese description.
 */
namespace VeldeVo.ZL.IModule.SDK.Request
{
    public class GetAreaListRequest : IBaseRequest
    {
        public string GetRequestUrl()
        {
            return string.Format("module/api/startup/areaInfo", new object[0]);
        }

        public string GetRequestDescription()
        {
            return string.Format("获取地区信息", new object[0]);
        }
    }
}
