namespace VeldeVo.ZL.CloudService.Model.ReqEntity
{
}
