/*
 * A WPF toolbar window that turns the user's choices of show mode, floors, component types and
 * work segments into calls on the HoopsBrowserViewModel found in its DataContext. Bind, run on
 * Loaded or through RefreshData, sets the view model and the display setting service that every
 * handler uses, so nothing works before it has run. Each check-state change hands all three
 * checked lists to ChangedMarjors. Each popup close sends the checked IDs to HoopsStaComInfos. The
 * full-screen button switches modes through the view model and saves the window position so it can
 * be restored.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using VeldeVo.TORMEZO.Old.Data;
using VeldeVo.TORMEZO.Old.HoopsShow.Common;
using VeldeVo.TORMEZO.Old.HoopsShow.ViewModels;
using VeldeVo.TORMEZO.Old.HoopsShow.WinMessages;
using DevExpress.Xpf.Grid;
using TextBlock = System.Windows.Controls.TextBlock;

namespace VeldeVo.TORMEZO.Old.HoopsShow.Views
{
    /// <summary>
    /// HoopsBrowserToolBarWnd.xaml 的交互逻辑
    /// </summary>
    public partial class HoopsBrowserToolBarWnd : Window
    {
        #region 变量定义

        #region 属性
        /// <summary>
        /// 是否切换了显示方式
        /// </summary>
        private bool _isShowModeChange = false;

        /// <summary>
        /// 是否检查显示轴线
        /// </summary>
        public bool CheckAxis { get; set; }

        /// <summary>
        /// 是否检查显示作业面
        /// </summary>
        public bool CheckWorksegment { get; set; }
        #endregion

        /// <summary>
        /// 当前视图模型
        /// </summary>
        private HoopsBrowserViewModel _baseViewModel;

        /// <summary>
        /// 设置服务
        /// </summary>
        private HoopsDisplaySettingService _dispalySettingService;

        /// <summary>
        /// 是否已经全屏显示
        /// </summary>
        public bool _isFullScreenShowed = false;

        /// <summary>
        /// 原来的屏幕位置
        /// </summary>
        Point _oldPoint;

        /// <summary>
        /// 最原始的操作方式
        /// </summary>
        string _oldHoopsPos;

        #endregion

        #region 构造函数、重载
        /// <summary>
        /// 构造函数
        /// </summary>
        public HoopsBrowserToolBarWnd()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 窗体大小重构完成
        /// </summary>
        /// <param name="e"></param>
        protected override void OnSourceInitialized(EventArgs e)
        {
            base.OnSourceInitialized(e);
        }



        #endregion

        #region 方法

        /// <summary>
        /// 显示轴线和作业面检查项
        /// </summary>
        private void InitCheckAxisAndWorksegment()
        {
            // Properties cannot be passed by ref, so LoadXml fills these locals, which start as
            // false, and the results are copied into CheckAxis and CheckWorksegment. The floor
            // handler later passes these values to ShowAxisAndWorkSegs.
            bool checkAxis = false;
            bool checkWorksegment = false;
            _dispalySettingService.LoadXml(ref checkAxis, ref checkWorksegment);
            CheckAxis = checkAxis;
            CheckWorksegment = checkWorksegment;
        }

        /// <summary>
        /// 数据绑定
        /// </summary>
        public void Bind()
        {
            // The cast throws if DataContext holds another type. If DataContext is null,
            // _baseViewModel becomes null and the next line throws.
            _baseViewModel = (HoopsBrowserViewModel)DataContext;
            _dispalySettingService = _baseViewModel.DispalySettingService;
            InitCheckAxisAndWorksegment();
            // A default is picked only when nothing is selected yet, so a repeat call through
            // RefreshData keeps the user's current show mode.
            if (tcbShowModes.CurrentItem == null)
            {
                // ItemID packs two values: ItemID / 100 - 10 is the show mode and ItemID % 100 is
                // the major. For example, 1203 gives 12 - 10 = 2 as the show mode and 3 as the
                // major. This picks the first item whose show mode matches, whatever its major,
                // and sets null if none matches.
                tcbShowModes.CurrentItem = _baseViewModel.ShowModeTypes.FirstOrDefault(x => x.ItemID / 100 - 10 == (int)_baseViewModel.CurShowMode);
            }
        }

        /// <summary>
        /// Re-reads DataContext and the axis/work-segment settings by running Bind again.
        /// </summary>
        public void RefreshData()
        {
            Bind();
        }


        #endregion

        #region 事件
        /// <summary>
        /// 模型选择改变事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TcbShowModes_OnNodeSelectChanged(object sender, NodeSelectChangedEventArgs e)
        {
            // The selected node is assumed to be an ItemObject; any other type makes the cast
            // throw.
            ItemObject itemData = (ItemObject)e.CurrentSelectItem;
            MajorType newMajor = (MajorType)(itemData.ItemID % 100);
            // Decoded with the same scheme as in Bind. ItemID 1105 gives show mode 1 and major 5.
            ShowModeType newShowMode = (ShowModeType)(itemData.ItemID / 100 - 10);
            var oldMajor = _baseViewModel.CurMajor;
            var oldShowMode = _baseViewModel.CurShowMode;
            // Reselecting the current combination does nothing, so the view model is not rebuilt
            // for no change.
            if (newMajor == oldMajor && newShowMode == oldShowMode) return;
            _baseViewModel.ChangedMarjors(
                newShowMode,
                newMajor,
                tcbFloors.CheckedSelectItems,
                tcbComTypes.CheckedSelectItems,
                tcbWorksegments.CheckedSelectItems
                );
            // The floor and component type boxes are refreshed only after ChangedMarjors has
            // updated the view model, so they show its new state.
            tcbFloors.RefreshData();
            tcbComTypes.RefreshData();
        }

        /// <summary>
        /// 提示框关闭事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TcbShowModes_OnPopupClosed(object sender, RoutedEventArgs e)
        {
            // Floors and ComTypes are deferred LINQ queries, so CheckedSelectItems is read when
            // HoopsStaComInfos enumerates them. Component types keep only items with ParentType >
            // 0, which leaves out top-level nodes. Work segments are passed as items, not IDs.
            var Floors = tcbFloors.CheckedSelectItems.Select((x) => x.ItemID);
            var ComTypes = tcbComTypes.CheckedSelectItems.Where((x) => x.ParentType > 0).Select((x) => x.ItemID);
            var checkedSegments = tcbWorksegments.CheckedSelectItems;
            // Unlike the other popup handlers, this one passes an empty callback instead of null.
            _baseViewModel.HoopsStaComInfos(
                _baseViewModel.CurShowMode,
                _baseViewModel.CurMajor,
                ComTypes, Floors,
                checkedSegments,
                true
                , () => { }

                );
        }

        /// <summary>
        /// 楼层选择框改变事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TcbFloors_OnNodeCheckStateChanged(object sender, NodeCheckStateChangedEventArgs e)
        {
            // The view model is updated first, then axes and work segments are drawn for the
            // checked floors using the settings loaded in Bind.
            _baseViewModel.ChangedMarjors(_baseViewModel.CurShowMode, _baseViewModel.CurMajor, tcbFloors.CheckedSelectItems,
                tcbComTypes.CheckedSelectItems, tcbWorksegments.CheckedSelectItems 
                );

            // Each checked node's Tag must hold a ModelFloor, or the cast throws.
            var checkedFoolr = e.CheckedItems.Select(item => (ModelFloor)item.Tag).ToList();
            _baseViewModel.ShowAxisAndWorkSegs(checkedFoolr, CheckAxis, CheckWorksegment);

        }

        /// <summary>
        /// 楼层选择框弹出提示关闭事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TcbFloors_OnPopupClosed(object sender, RoutedEventArgs e)
        {
            // Same request as the show-mode popup, but with a null callback.
            var Floors = tcbFloors.CheckedSelectItems.Select((x) => x.ItemID);
            var ComTypes = tcbComTypes.CheckedSelectItems.Where((x) => x.ParentType > 0).Select((x) => x.ItemID);
            var checkedSegments = tcbWorksegments.CheckedSelectItems;
            _baseViewModel.HoopsStaComInfos(
                _baseViewModel.CurShowMode,
                _baseViewModel.CurMajor,
                ComTypes, Floors,
                checkedSegments,
                true,
                null
                );
        }

        /// <summary>
        /// 专业选择框改变事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TcbComTypes_OnNodeCheckStateChanged(object sender, NodeCheckStateChangedEventArgs e)
        {
            // Same view-model update as for floors, but with no axis or work-segment redraw.
            _baseViewModel.ChangedMarjors(_baseViewModel.CurShowMode, _baseViewModel.CurMajor, tcbFloors.CheckedSelectItems,
                 tcbComTypes.CheckedSelectItems, tcbWorksegments.CheckedSelectItems
                    );
        }

        /// <summary>
        /// 专业选择框关闭提示事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TcbComTypes_OnPopupClosed(object sender, RoutedEventArgs e)
        {
            // Sends the same floor and component-type filters as the other popup handlers. Nodes
            // with ParentType of 0 or below are dropped.
            var Floors = tcbFloors.CheckedSelectItems.Select((x) => x.ItemID);
            var ComTypes = tcbComTypes.CheckedSelectItems.Where((x) => x.ParentType > 0).Select((x) => x.ItemID);
            var checkedSegments = tcbWorksegments.CheckedSelectItems;
            _baseViewModel.HoopsStaComInfos(
                _baseViewModel.CurShowMode,
                _baseViewModel.CurMajor,
                ComTypes, Floors,
                checkedSegments,
                true,
                null
                );
        }

        /// <summary>
        /// 作业面选择框值的改变
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tcbWorksegments_NodeCheckStateChanged(object sender, NodeCheckStateChangedEventArgs e)
        {
            // A work-segment change takes the same path as a component-type change, so all three
            // lists reach the view model together.
            _baseViewModel.ChangedMarjors(_baseViewModel.CurShowMode, _baseViewModel.CurMajor, tcbFloors.CheckedSelectItems,
                 tcbComTypes.CheckedSelectItems, tcbWorksegments.CheckedSelectItems 
                    );
        }


        /// <summary>
        /// 作业面选择框关闭提示事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tcbWorksegments_PopupClosed(object sender, RoutedEventArgs e)
        {
            // Sends the current filters, including the checked work-segment items, once this popup
            // closes.
            var Floors = tcbFloors.CheckedSelectItems.Select((x) => x.ItemID);
            var ComTypes = tcbComTypes.CheckedSelectItems.Where((x) => x.ParentType > 0).Select((x) => x.ItemID);
            var checkedSegments = tcbWorksegments.CheckedSelectItems;
            _baseViewModel.HoopsStaComInfos(
                _baseViewModel.CurShowMode,
                _baseViewModel.CurMajor,
                ComTypes, Floors,
                checkedSegments,
                true,
                null
                );
        }

        /// <summary>
        /// 窗体加载好了
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void HoopsBrowserToolBarWnd_OnLoaded(object sender, RoutedEventArgs e)
        {
            // Bind needs DataContext to be set before this window loads.
            Bind();
        }

        /// <summary>
        /// 全屏显示
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnFullScreen_Click(object sender, RoutedEventArgs e)
        {
            // Window state, the button text and the settings button change only when
            // ShowFullScreen returns true. If it fails, _isFullScreenShowed and the UI stay as
            // they were.
            if (_isFullScreenShowed)
            {
                if (_baseViewModel.ShowFullScreen(false, this))
                {
                    this._isFullScreenShowed = false;
                    // Puts the window back where it was before full screen, using the point saved
                    // on entry.
                    this.Top = _oldPoint.Y;
                    this.Left = _oldPoint.X;

                    btnFullScreen.Content = "全屏显示";
                    // The settings button, hidden while in full screen, is shown again.
                    btnSetting.Visibility = Visibility.Visible;
                }
            }
            else
            {
                // The position is saved before the call, even if entering full screen then fails.
                // A later successful attempt overwrites it.
                _oldPoint = new Point(this.Left, this.Top);
                if (_baseViewModel.ShowFullScreen(true, this))
                {
                    this._isFullScreenShowed = true;
                    // The toolbar moves to the top-left corner of the screen while in full screen.
                    this.Top = 0;
                    this.Left = 0;
                    btnFullScreen.Content = "退出全屏";

                    // Settings cannot be opened while in full screen.
                    btnSetting.Visibility = Visibility.Collapsed;
                }
            }
        }

  
        /// <summary>
        /// 设置模型
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSetting_Click(object sender, RoutedEventArgs e)
        {
            // The settings dialog is given the application's main window, not this toolbar.
            _baseViewModel.ShowSetting(Application.Current.MainWindow);
        }

        /// <summary>
        /// 显示模型类型
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tcbShowModes_CustomShowText(object sender, CustomShowTextEventArgs e)
        {
            // If the item is not an ItemObject, ShowText is left as the control set it.
            var newItem = e.CurrentItem as ItemObject;
            if (newItem != null)
            {
                var parentNode = _baseViewModel.ShowModeTypes.FirstOrDefault(node => node.ItemID == newItem.ParentType);
                if (parentNode != null)
                {
                    // The label is the parent's name, a colon, then the item's name. A parent "A"
                    // with child "B" shows "A:B".
                    e.ShowText = parentNode.ItemName + ":" + newItem.ItemName;
                }
                else
                {
                    // Items with no matching parent in ShowModeTypes show only their own name.
                    e.ShowText = newItem.ItemName;
                }
            }
        }
        #endregion
    }
}
