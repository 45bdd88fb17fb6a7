/*
 * Template list response that adds a TemplateInfo list to the base error fields.
 */
using System.Collections.Generic;
using VeldeVo.ZL.IModule.SDK.Model;

namespace VeldeVo.ZL.IModule.SDK.Response
{
    public class GetTemplateListResponse : BaseResponse
    {
        public List<TemplateInfo> TemplateList;
    }
}
