/*
 * Release list response that adds a TemplateReleaseInfo list to the base error fields.
 */
using System.Collections.Generic;
using VeldeVo.ZL.IModule.SDK.Model;

namespace VeldeVo.ZL.IModule.SDK.Response
{
    public class GetTemplateReleaseListResponse : BaseResponse
    {
        public List<TemplateReleaseInfo> TemplateReleaseList;
    }
}
