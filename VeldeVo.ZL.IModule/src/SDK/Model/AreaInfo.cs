/*
 * Holds an area's name, code and id, all as strings.
 */
namespace VeldeVo.ZL.IModule.SDK.Model
{
    public class AreaInfo
    {
        public string areaName { get; set; }

        public string areaCode { get; set; }

        public string areaId { get; set; }
    }
}
