/*
 * Data holder for one material line: node id and name, specification, planned and actual
 * consumption, unit, budget and a nullable editor byte.
 */
namespace VeldeVo.CloudCommon.Model
{
 public class materialInfo
    {
        public string nodeId { get; set; }
        public string nodeName { get; set; }
        public string specifications { get; set; }
        public double? consumption { get; set; }
        public double? actualConsumption { get; set; }
        public string unit { get; set; }
        public double? budget { get; set; }
        public byte? editor { get; set; }
    }
}
