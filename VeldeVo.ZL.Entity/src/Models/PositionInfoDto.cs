/*
 * Plain data carrier for a position given by two transverse and two vertical axis labels, a floor,
 * a component, and integer type and number codes.
 */
namespace VeldeVo.ZL.Entity.Models
{
    public class PositionInfoDto
    {
        public string TransverseAxisFirst { get; set; }

        public string TransverseAxisSecond { get; set; }

        public string VerticalAxisFirst { get; set; }

        public string VerticalAxisSecond { get; set; }

        public string Floor { get; set; }

        public string Component { get; set; }

        public int PositionType { get; set; }

        public int PositionNumber { get; set; }
    }
}
