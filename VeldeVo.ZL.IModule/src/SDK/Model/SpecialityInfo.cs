/*
 * Holds a speciality's name, id and code, all as strings.
 */
namespace VeldeVo.ZL.IModule.SDK.Model
{
    public class SpecialityInfo
    {
        public string specName { get; set; }

        public string spceId { get; set; }

        public string spceCode { get; set; }
    }
}
