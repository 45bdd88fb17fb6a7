/*
 * Empty MVVM Light view model with no state or behaviour of its own.
 */
using GalaSoft.MvvmLight;

namespace VeldeVo.ZL.GARTEREL.ViewModels
{
    public class CloudRibbonPageViewModel:ViewModelBase
    {
    }
}
