/*
 * Declares five template-catalogue queries, each taking its own request type and returning its
 * paired response type, from area and speciality lists down to a template's path.
 */
using VeldeVo.ZL.IModule.Model;
using VeldeVo.ZL.IModule.SDK.Request;
using VeldeVo.ZL.IModule.SDK.Response;

namespace VeldeVo.ZL.IModule
{
    public interface ICloudTemplateService
    {
        GetAreaListResponse GetAreaList(GetAreaListRequest request);
        GetSpecialityListResponse GetSpecialityList(GetSpecialityListRequest request);
        GetTemplateListResponse GetTemplateList(GetTemplateListRequest request);
        GetTemplateReleaseListResponse GetTemplateReleaseList(GetTemplateReleaseListRequest request);
        GetTemplatePathResponse GetTemplatePath(GetTemplatePathRequest request);
    }
}
