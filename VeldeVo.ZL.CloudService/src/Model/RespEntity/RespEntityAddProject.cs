/*
 * Result of adding a project: its space, pjId and version.
 */
namespace VeldeVo.ZL.CloudService.Model.RespEntity
{
    public class RespEntityAddProject
    {
        public long space { get; set; }
        public int pjId { get; set; }
        public double version { get; set; }
    }
}
