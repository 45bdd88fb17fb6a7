/*
 * Template path response that adds one TemplateDownloadInfo to the base error fields.
 */
using VeldeVo.ZL.IModule.SDK.Model;

namespace VeldeVo.ZL.IModule.SDK.Response
{
    public class GetTemplatePathResponse : BaseResponse
    {
        public TemplateDownloadInfo DownloadInfo;
    }
}
