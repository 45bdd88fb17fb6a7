/*
 * Holds total, used and free space as longs; none is computed from the others.
 */
namespace VeldeVo.ZL.IModule.Model
{
    public class UserSpace
    {
        public long TotalSpace { get; set; }

        public long UsedSpace { get; set; }

        public long FreeSpace { get; set; }
    }
}
