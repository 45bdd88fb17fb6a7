using DevExpress.Mvvm;
using System.Collections.Generic;
using System.Windows;
using VeldeVo.TORMEZO.HoopsShow.Common;
using VeldeVo.TORMEZO.HoopsShow.Service;
using VeldeVo.TORMEZO.HoopsShow.ViewModel;

namespace VeldeVo.TORMEZO.HoopsShow.View
{
    /// <summary>
    /// 轴网、分区显示设置窗口；确定后由视图模型发"CloseSettingWnd"消息关闭
    /// </summary>
    public partial class HoopsDisplaySettingWnd : Window
    {
        public HoopsDisplaySettingWnd(HoopsDisplaySettingService service, List<ItemObject> listFloor, List<ItemObject> listWorksegs, HoopsControl hoopsCtrl)
        {
            InitializeComponent();
            DataContext = HoopsDisplaySettingViewModel.Create(service, listFloor, listWorksegs, hoopsCtrl);
            Messenger.Default.Register<object>(this, "CloseSettingWnd", msg => Close());
            Closed += (s, e) => Messenger.Default.Unregister(this);
        }
    }
}
