/*
 * Holds a bindable collection of VarConfigViewModel items; assigning a whole new collection raises
 * PropertyChanged, and the constructor leaves it null until a caller assigns one.
 */
using System.Collections.ObjectModel;
using GalaSoft.MvvmLight;
using VeldeVo.ZL.Entity.Models;

namespace VeldeVo.ZL.GARTEREL.ViewModels
{
    public class SettingVarConfigViewModel : ViewModelBase
    {
        private ObservableCollection<VarConfigViewModel> _varConfigModels;
        public ObservableCollection<VarConfigViewModel> VarConfigModels {
            get { return _varConfigModels; }
            set { _varConfigModels = value;
                this.RaisePropertyChanged("VarConfigModels");
            }
        }

        public SettingVarConfigViewModel()
        {
        }
    }
}
