/*
 * This floating toolbar window for the 3D model view forwards every action to the
 * HoopsBaseViewModel found in its DataContext. Bind, run on Loaded, must come before any other
 * handler, because each handler dereferences _baseViewModel. The axis and work-segment flags are
 * first read from the display setting service and later replaced by the values carried in the
 * message sent when the settings window closes. Only a floor change uses these flags, to redraw
 * axes and work segments. Full screen is toggled by the button or by F12; the window's position is
 * saved on entry and restored on exit.
 */
using DevExpress.Mvvm;
using VeldeVo.TORMEZO.Old.Data;
using VeldeVo.TORMEZO.Old.HoopsShow.Common;
using VeldeVo.TORMEZO.Old.HoopsShow.Message;
using VeldeVo.TORMEZO.Old.HoopsShow.ViewModels;
using VeldeVo.TORMEZO.Old.HoopsShow.WinMessages;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

namespace VeldeVo.TORMEZO.Old.HoopsShow.Views {
    /// <summary>
    /// Interaction logic for HoopsViewToolBarWnd.xaml
    /// </summary>
    public partial class HoopsViewToolBarWnd : Window {

        /// <summary>
        /// Set in Bind from the view model and null until the window has loaded.
        /// </summary>
        HoopsDisplaySettingService _dispalySettingService;

        /// <summary>
        /// 系统专业类型
        /// </summary>
        public MajorType CurMajorType { get; set; }

        /// <summary>
        /// 模型显示模式
        /// </summary>
        public ShowModeType CurShowModeType { get; set; }

        /// <summary>
        /// 模型显示模式类型集合
        /// </summary>
        public List<ItemObject> ShowModeTypes { get; set; }

        /// <summary>
        /// 树型模型显示模式类型
        /// </summary>
        public List<ItemObject> ShowModeTypesTree { get; set; }

        /// <summary>
        /// 是否勾选工作坐标系
        /// </summary>
        public bool CheckAxis { get; set; }

        /// <summary>
        /// 是否勾选工作面显示
        /// </summary>
        public bool CheckWorksegment { get; set; }

        public bool _isShowModeChange=false;


        Point _oldPoint; // 缓存全屏按钮点击之前的窗体顶部高度和左部宽度;

        bool IsChanged = false;

        string _oldHoopsPos;

        /// <summary>
        /// 三维工具栏窗体事件调用的模型视图
        /// </summary>
        HoopsBaseViewModel _baseViewModel = null;

        /// <summary>
        /// 全屏显示状态标识, true:全屏, false:非全屏
        /// </summary>
        public bool _isFullScreenShowed = false;

        //全屏键盘快捷方式
        private RoutedUICommand clickCommand = new RoutedUICommand("click", "click", typeof(HoopsViewToolBarWnd), new InputGestureCollection() { new KeyGesture(Key.F12) });

        /// <summary>
        /// 初始化工具栏
        /// </summary>
        public HoopsViewToolBarWnd() {
            InitializeComponent();
            // After the settings window closes, the flags take the values carried by the message
            // instead of being read from the service again.
            Messenger.Default.Register<HoopsDisplaySettingMessage>(this, OnDisplaySettingWindowClosed);

            //绑定全屏快捷键
            btnFullScreen.CommandBindings.Add(new CommandBinding(clickCommand, btnFullScreen_Click));
        }

        /// <summary>
        /// 初始化菜单工具栏
        /// </summary>
        private void wndToolBar_Loaded(object sender, RoutedEventArgs e) {
            // Binding waits for Loaded so that DataContext is already in place.
            Bind();
        }

        /// <summary>
        /// 绑定相关数据
        /// </summary>
        public void Bind() {

            // The cast throws if DataContext is some other type; a null DataContext gives null
            // here, and the next line then throws.
            _baseViewModel = (HoopsBaseViewModel)this.DataContext;
            _dispalySettingService = _baseViewModel.DispalySettingService;

            // This needs _dispalySettingService, so it must run after the line above.
            InitCheckAxisAndWorksegment();
        }

        /// <summary>
        /// 点击显示设置
        /// </summary>
        private void btnSetting_Click(object sender, RoutedEventArgs e) {

            // The window's Owner, not the toolbar itself, is passed as the parent for the settings
            // window.
            _baseViewModel.ShowSetting(this.Owner);

        }

        /// <summary>
        /// 显示设置窗口关闭时, 执行坐标系和工作面设置的方法
        /// </summary>
        /// <param name="message"></param>
        private void OnDisplaySettingWindowClosed(HoopsDisplaySettingMessage message) {
            this.CheckAxis = message.CheckAxis;
            this.CheckWorksegment = message.CheckWorksegment;
        }

        /// <summary>
        /// 初始化坐标系与工作面复选框状态
        /// </summary>
        private void InitCheckAxisAndWorksegment() {

            // Both flags start false, and whatever LoadXml does not set through ref stays false.
            var isAxisChecked = false;
            var isWorksegChecked = false;

            _dispalySettingService.LoadXml(ref isAxisChecked, ref isWorksegChecked);
            this.CheckAxis = isAxisChecked;
            this.CheckWorksegment = isWorksegChecked;
        }

        /// <summary>
        /// 全屏显示按钮
        /// </summary>
        private void btnFullScreen_Click(object sender, RoutedEventArgs e) {

            // Window state changes only when ShowFullScreen returns true. For example, a toolbar
            // at Left 300, Top 40 saves (300, 40) and moves to (0, 0); leaving full screen puts it
            // back at (300, 40).
            if(_isFullScreenShowed){
                if (_baseViewModel.ShowFullScreen(false,this)) {
                    _isFullScreenShowed = false;
                    this.Top = _oldPoint.Y;
                    this.Left = _oldPoint.X;
                    btnFullScreen.Content = "全屏显示";
                    this.btnSetting.Visibility = Visibility.Visible;
                }
            } else {
                // The position is saved before the call, so it is overwritten even if entering
                // full screen fails.
                _oldPoint = new Point(this.Left, this.Top);
                if (_baseViewModel.ShowFullScreen(true,this)) {
                    _isFullScreenShowed = true;
                    this.Top = 0.0;
                    this.Left = 0.0;
                    btnFullScreen.Content = "退出全屏";
                    this.btnSetting.Visibility = Visibility.Collapsed;
                }
            }
        }

        /// <summary>
        /// 专业发生变化
        /// </summary>
        private void tcbMajors_NodeSelectChanged(object sender, NodeSelectChangedEventArgs e) {

            // This assumes CurrentItem is an ItemObject whose ItemID casts to MajorType.
            var item = (ItemObject)tcbMajors.CurrentItem;
            CurMajorType = (MajorType)item.ItemID;

            //改变专业
            _baseViewModel.ChangedMarjors(_baseViewModel.CurShowMode, CurMajorType,
                tcbFloors.CheckedSelectItems, tcbComTypes.CheckedSelectItems, tcbWorksegments.CheckedSelectItems);

            // The floor and component-type lists are refreshed only after the view model has
            // applied the new major.
            tcbFloors.RefreshData();
            tcbComTypes.RefreshData();
        }

        /// <summary>
        /// 楼层选择变化
        /// </summary>
        private void tcbFloors_NodeCheckStateChanged(object sender, NodeCheckStateChangedEventArgs e) {

            //改变选择
            _baseViewModel.ChangedMarjors(_baseViewModel.CurShowMode, _baseViewModel.CurMajor,
                tcbFloors.CheckedSelectItems, tcbComTypes.CheckedSelectItems, tcbWorksegments.CheckedSelectItems);

            // Each checked node's Tag is cast to ModelFloor. These come from the event arguments,
            // while ChangedMarjors was given tcbFloors.CheckedSelectItems.
            var CheckedItems = e.CheckedItems.Select(item => (ModelFloor)item.Tag).ToList();

            //重新显示坐标系和楼层
            _baseViewModel.ShowAxisAndWorkSegs(CheckedItems,CheckAxis,CheckWorksegment);
        }

        /// <summary>
        /// 构件类别选择变化
        /// </summary>
        private void tcbComTypes_NodeCheckStateChanged(object sender, NodeCheckStateChangedEventArgs e) {
            // Unlike a floor change, this does not redraw axes or work segments.
            _baseViewModel.ChangedMarjors(_baseViewModel.CurShowMode, _baseViewModel.CurMajor,
    tcbFloors.CheckedSelectItems, tcbComTypes.CheckedSelectItems, tcbWorksegments.CheckedSelectItems);
        }

        /// <summary>
        /// 工作面选择变化
        /// </summary>
        private void tcbWorksegments_NodeCheckStateChanged(object sender, NodeCheckStateChangedEventArgs e) {

            //改变选择
            _baseViewModel.ChangedMarjors(_baseViewModel.CurShowMode, _baseViewModel.CurMajor,
                tcbFloors.CheckedSelectItems, tcbComTypes.CheckedSelectItems, tcbWorksegments.CheckedSelectItems);
        }

        private void tcbSubProjects_NodeSelectChanged(object sender, NodeSelectChangedEventArgs e) {
            // The cast assumes the selected node is an ItemObject; the popup is closed only after
            // the sub-project has been changed.
            _baseViewModel.ChangeSubProject((ItemObject)tcbSubProjects.CurrentItem);
            tcbSubProjects.ClosePopup();
        }

        private void wndToolBar_Deactivated(object sender, EventArgs e) {
            // Losing focus drops Topmost so other windows can cover the toolbar; nothing here sets
            // it back.
            if(this.Topmost) {
                this.Topmost = false;
            }
        }
    }
}
