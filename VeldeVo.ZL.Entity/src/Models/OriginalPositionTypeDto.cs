/*
 * Carries a config id together with separate point, line and area counts, all as plain settable
 * values with no change notification.
 */
namespace VeldeVo.ZL.Entity.Models
{
    public class OriginalPositionTypeDto
    {
        public int AssConfigId { get; set; }

        public int PointCount { get; set; }

        public int LineCount { get; set; }

        public int AreaCount { get; set; }
    }
}
