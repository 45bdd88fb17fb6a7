/*
 * An empty MVVM Light view model with no properties or commands.
 */
using GalaSoft.MvvmLight;

namespace VeldeVo.ZL.GARTEREL.ViewModels
{
    /// <summary>
    /// 工具集-ribbon -viewmodel
    /// </summary>
    public class SettingRibbonPageViewModel : ViewModelBase
    {
        public SettingRibbonPageViewModel()
        {
        }
    }
}
