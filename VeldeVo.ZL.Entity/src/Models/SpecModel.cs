using GalaSoft.MvvmLight;

namespace VeldeVo.ZL.Entity.Models
{
    /// <summary>
    /// 专业字典
    /// </summary>
    public class SpecModel : ObservableObject
    {
        public int Id { get; set; }

        public string SpecCode { get; set; }

        public string SpecName { get; set; }
    }
}
