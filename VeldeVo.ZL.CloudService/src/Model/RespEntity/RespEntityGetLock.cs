/*
 * Lock and update-version responses, both carrying one double version.
 */
namespace VeldeVo.ZL.CloudService.Model.RespEntity
{
    public class RespEntityUpdateProjectVersion : RespEntityGetLock
    {
    }

    public class RespEntityGetLock
    {
        public double version { get; set; }
    }
}
