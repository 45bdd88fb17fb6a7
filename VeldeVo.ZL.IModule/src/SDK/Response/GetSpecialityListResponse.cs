/*
 * Speciality list response that adds a SpecialityInfo list to the base error fields.
 */
using System.Collections.Generic;
using VeldeVo.ZL.IModule.SDK.Model;

namespace VeldeVo.ZL.IModule.SDK.Response
{
    public class GetSpecialityListResponse : BaseResponse
    {
        public List<SpecialityInfo> SpecialityList;
    }
}
