using VeldeVo.ZL.CloudService.pmJ2NgxAVYvuWZJ1bO;

namespace VeldeVo.ZL.CloudService.Common
{
    /// <summary>
    /// Identifies one table inside a sync package.
    /// </summary>
    public class PackTable
    {
        public int TableId { get; set; }

        public string TableName { get; set; }

        public PackTableType TableType { get; set; }
    }
}
