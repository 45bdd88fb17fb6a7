/*
 * Adds a bindable Selected flag, raising PropertyChanged through the base class on every
 * assignment, to all the catalog entry properties it inherits.
 */
namespace VeldeVo.ZL.Architecture.Model
{
    public class ArchitectureCatalogModelExt : ArchitectureCatalogModel
    {
        private bool _selected;
        public bool Selected
        {
            get { return _selected; }
            set
            {
                _selected = value;
                RaisePropertyChanged(() => Selected);
            }
        }
    }
}
