/*
 * Basis dictionary entry of an Id and an Info text, both set through ObservableObject.Set, so
 * PropertyChanged fires only on an actual change.
 */
using GalaSoft.MvvmLight;

namespace VeldeVo.ZL.Entity.Models
{
    /// <summary>
    /// 建设依据字典
    /// </summary>
    public class BuildBasisModel : ObservableObject
    {
        private int _id;

        public int Id
        {
            get { return _id; }
            set { Set(ref _id, value); }
        }

        private string _info;
        public string Info
        {
            get { return _info; }
            set { Set(ref _info, value); }
        }
    }
}
