using GalaSoft.MvvmLight;

namespace VeldeVo.ZL.GARTEREL.ViewModels
{
    public class PrintSetViewModel : ViewModelBase
    {
    }
}
