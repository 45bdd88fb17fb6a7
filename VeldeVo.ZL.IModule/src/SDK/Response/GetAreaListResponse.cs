/*
 * Area list response that adds an AreaInfo list to the base error fields.
 */
using System.Collections.Generic;
using VeldeVo.ZL.IModule.SDK.Model;

namespace VeldeVo.ZL.IModule.SDK.Response
{
    public class GetAreaListResponse : BaseResponse
    {
        public List<AreaInfo> AreaInfoList;
    }
}
