/*
 * Puts one of two model viewer controls behind a single user control and picks between them by the
 * version number read from the model database. Load reads the version, closes any current view,
 * builds the matching viewer, copies the button and menu switches onto it and places it in the
 * container. The viewer opens the file only when its Loaded event fires. Every method shares _ver,
 * _view and _modelDbPath and branches on _ver: below 2 uses the older viewer, 2 or above the newer
 * one. Double-clicks from either viewer come out as one routed event on this control.
 */
using DevExpress.Mvvm.Native;
using VeldeVo.TORMEZO.HoopsShow.End;
using VeldeVo.TORMEZO.HoopsShow.Enums;
using VeldeVo.TORMEZO.HoopsShow.View;
using VeldeVo.TORMEZO.Data;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using VeldeVo.TORMEZO.HoopsShow.HoopsEventArgs;
using VeldeVo.TORMEZO.Old.HoopsShow;
using VeldeVo.TORMEZO.HoopsShow.Common;
using OldHoopsView = VeldeVo.TORMEZO.Old.HoopsShow.Views.HoopsView;

namespace VeldeVo.TORMEZO.HoopsShow
{
    /// <summary>
    /// HoopViewProxy.xaml 的交互逻辑
    /// </summary>
    public partial class HoopViewProxy : UserControl
    {
        public HoopViewProxy()
        {
            InitializeComponent();
        }


        #region 代理目标属性
        /// <summary>
        /// Version read by Load. Below 2 selects the older viewer, 2 and above the newer one. It
        /// stays 0 until the first Load.
        /// </summary>
        private double _ver = 0;
        /// <summary>
        /// Current viewer, of the type chosen by _ver. It is null before Load and after Close, and
        /// every public method checks for that.
        /// </summary>
        private UserControl _view = null;
        /// <summary>
        /// Set by Load before the viewer is created, and read later in _view_Loaded when the viewer
        /// opens the file.
        /// </summary>
        private string _modelDbPath = null;
        public int LoadStatus//0 没有任何模型  1 正在加载中  2 模型加载完成 3 加载过程中出现异常
        {
            get
            {
                // With no viewer the status is 0. Otherwise the viewer of the current version
                // reports its own status code. Load reads this to refuse a new load while one is
                // in progress.
                if (_view != null)
                {
                    if (_ver < 2)
                    {
                        return (_view as OldHoopsView).GetHoopsStatus();
                    }
                    else if (_ver >= 2)
                    {
                        return (_view as HoopsView).LoadStatus;
                    }
                    return 0;
                }
                return 0;
            }
        }

        /// <summary>
        /// 获得模型路径
        /// </summary>
        /// <returns></returns>
        public string GetModelFile()
        {
            return _modelDbPath;
        }

        private DbHelper GetDbHelper(string modelDbFile)
        {
            // Builds an SQLite connection string from the file path. Load uses it only to read the
            // model version.
            string connectionString = "Data source=" + modelDbFile;
            return new DbHelper("System.Data.SQLite", connectionString);
        }
        #endregion

        #region 依赖属性

        private static readonly Type _typeofThis = typeof(HoopViewProxy);

        /// <summary>
        /// The five switches with a true default are copied into the viewer only inside Load.
        /// Changing them after Load does not reach the viewer already shown.
        /// </summary>
        public static readonly DependencyProperty AlloShowSettingBtnProperty = DependencyProperty.Register("AlloShowSettingBtn", typeof(bool), _typeofThis, new PropertyMetadata(true));
        public bool AlloShowSettingBtn
        {
            get { return (bool)this.GetValue(AlloShowSettingBtnProperty); }
            set { this.SetValue(AlloShowSettingBtnProperty, value); }
        }

        public static readonly DependencyProperty AllowShowFullScreenBtnProperty = DependencyProperty.Register("AllowShowFullScreenBtn", typeof(bool), _typeofThis, new PropertyMetadata(true));
        public bool AllowShowFullScreenBtn
        {
            get { return (bool)this.GetValue(AllowShowFullScreenBtnProperty); }
            set { this.SetValue(AllowShowFullScreenBtnProperty, value); }
        }

        public static readonly DependencyProperty AllowShowPropertyMenuProperty = DependencyProperty.Register("AllowShowPropertyMenu", typeof(bool), _typeofThis, new PropertyMetadata(true));
        public bool AllowShowPropertyMenu
        {
            get { return (bool)this.GetValue(AllowShowPropertyMenuProperty); }
            set { this.SetValue(AllowShowPropertyMenuProperty, value); }
        }

        public static readonly DependencyProperty AllowShowDatumMenuProperty = DependencyProperty.Register("AllowShowDatumMenu", typeof(bool), _typeofThis, new PropertyMetadata(true));
        public bool AllowShowDatumMenu
        {
            get { return (bool)this.GetValue(AllowShowDatumMenuProperty); }
            set { this.SetValue(AllowShowDatumMenuProperty, value); }
        }

        public static readonly DependencyProperty AllowShowCostMenuProperty = DependencyProperty.Register("AllowShowCostMenu", typeof(bool), _typeofThis, new PropertyMetadata(true));
        public bool AllowShowCostMenu
        {
            get { return (bool)this.GetValue(AllowShowCostMenuProperty); }
            set { this.SetValue(AllowShowCostMenuProperty, value); }
        }

        public static readonly DependencyProperty AllowShowQrCodeMenuProperty = DependencyProperty.Register("AllowShowQrCodeMenu", typeof(bool), _typeofThis, new PropertyMetadata(true));
        public bool AllowShowQrCodeMenu
        {
            get { return (bool)this.GetValue(AllowShowQrCodeMenuProperty); }
            set { this.SetValue(AllowShowQrCodeMenuProperty, value); }
        }

        public static readonly DependencyProperty AllowShowProjectsComboboxProperty = DependencyProperty.Register("AllowShowProjectsCombobox", typeof(bool), _typeofThis, new PropertyMetadata(false));
        public bool AllowShowProjectsCombobox
        {
            get { return (bool)this.GetValue(AllowShowProjectsComboboxProperty); }
            set { this.SetValue(AllowShowProjectsComboboxProperty, value); }
        }

        public static readonly DependencyProperty AllowShowWorkSegmentsComboboxProperty = DependencyProperty.Register("AllowShowWorkSegmentsCombobox", typeof(bool), _typeofThis, new PropertyMetadata(false));
        public bool AllowShowWorkSegmentsCombobox
        {
            get { return (bool)this.GetValue(AllowShowWorkSegmentsComboboxProperty); }
            set { this.SetValue(AllowShowWorkSegmentsComboboxProperty, value); }
        }
        #endregion

        #region 路由事件
        /// <summary>
        /// AddOwner reuses the helper's event identity. That lets the accessors below, which
        /// register against the helper's field, reach the same event that
        /// HoopsEntDoubleClickedEvent and both raise paths use.
        /// </summary>
        public static readonly RoutedEvent HoopsEntDoubleClickedEvent = VeldeVo.TORMEZO.HoopsShow.Common.HoopsOperateEventHelper.HoopsEntDoubleClickedEvent.AddOwner(_typeofThis);
        public event EventHandler<HoopsViewElementHittedEventArgs> HoopsEntDoubleClicked
        {
            add { this.AddHandler(VeldeVo.TORMEZO.HoopsShow.Common.HoopsOperateEventHelper.HoopsEntDoubleClickedEvent, value); }
            remove { this.RemoveHandler(VeldeVo.TORMEZO.HoopsShow.Common.HoopsOperateEventHelper.HoopsEntDoubleClickedEvent, value); }
        }
        #endregion

        /// <summary>
        /// For older models both ids are passed; the newer viewer takes only objid, so floorid is
        /// ignored there. With no viewer an empty list is returned, never null.
        /// </summary>
        public List<Tuple<string, string, string>> GetEntObjAttritues(int objid, int floorid)
        {
            if (_view != null)
            {
                if (_ver < 2)
                {
                    return (_view as OldHoopsView).GetEntObjAttrs(objid, floorid);
                }
                if (_ver >= 2)
                {
                    return (_view as HoopsView).GetEntObjAttrs(objid);
                }
            }
            return new List<Tuple<string, string, string>>();
        }

        /// <summary>
        ///   加载模型文件
        /// </summary>
        /// <param name="modelDbPath"></param>
        /// <returns></returns>
        public void Load(string modelDbPath)
        {
            // A Load made while the status reads Loading is ignored, and the stored path stays
            // unchanged.
            if (LoadStatus == (int)HoopViewLoadStatus.Loading)
                return;

            _modelDbPath = modelDbPath;
            // Closes the previous viewer, which also empties the container and clears _view,
            // before a new one is built.
            if (HoopsViewContainer.Child != null)
            {
                Close();
            }
            DbHelper db = GetDbHelper(modelDbPath);
            // Opens the new file's database to read its version. This must happen before the
            // branch below chooses a viewer type.
            _ver = HoopsModelVersion.Get(db);
            if (_ver < 2)
            {
                // The older viewer gets the five switches and a callback. The callback wraps the
                // hit's floor and object ids into the shared event args and raises them from this
                // control, then returns true.
                _view = new OldHoopsView();
                (_view as OldHoopsView).AlloShowSettingBtn = AlloShowSettingBtn;
                (_view as OldHoopsView).AllowShowCostMenu = AllowShowCostMenu;
                (_view as OldHoopsView).AllowShowDatumMenu = AllowShowDatumMenu;
                (_view as OldHoopsView).AllowShowFullScreenBtn = AllowShowFullScreenBtn;
                (_view as OldHoopsView).AllowShowPropertyMenu = AllowShowPropertyMenu;
                (_view as OldHoopsView).SetHoopsDoubleClickFunc(e =>
                {
                    HoopsViewElementHittedEventArgs arg = new HoopsViewElementHittedEventArgs()
                    {
                        Source = this,
                        RoutedEvent = HoopViewProxy.HoopsEntDoubleClickedEvent,
                        EntityInfo = new ElementInfo() { FLoorID = e.FloorID, ObjID = e.ObjID }
                    };
                    this.RaiseEvent(arg);
                    return true;
                });
            }
            else if (_ver >= 2)
            {
                // The newer viewer gets the same five switches, but its QR code menu is always off
                // whatever AllowShowQrCodeMenu says. Its double-click event is forwarded by
                // HoopViewProxy_HoopsEntDoubleClicked.
                _view = new HoopsView();
                (_view as HoopsView).LoadCommandType = VeldeVo.TORMEZO.HoopsShow.Enums.LoadCommandType.Other;
                (_view as HoopsView).AlloShowSettingBtn = AlloShowSettingBtn;
                (_view as HoopsView).AllowShowCostMenu = AllowShowCostMenu;
                (_view as HoopsView).AllowShowDatumMenu = AllowShowDatumMenu;
                (_view as HoopsView).AllowShowFullScreenBtn = AllowShowFullScreenBtn;
                (_view as HoopsView).AllowShowPropertyMenu = AllowShowPropertyMenu;
                (_view as HoopsView).AllowShowQrCodeMenu = false;
                (_view as HoopsView).HoopsEntDoubleClicked += HoopViewProxy_HoopsEntDoubleClicked;
            }
            // Opening the file waits for the viewer's Loaded event, which WPF raises after the
            // next line puts the viewer into the visual tree.
            _view.Loaded += _view_Loaded;
            HoopsViewContainer.Child = _view;
        }

        /// <summary>
        /// 显示模型
        /// </summary>
        public void ShowHoops()
        {
            if (_view != null)
            {
                // The older viewer has a single ShowHoops(bool): false here shows the model, and
                // HideHoops passes true.
                if (_ver < 2)
                {
                    (_view as OldHoopsView).ShowHoops(false);
                }
                else if (_ver >= 2)
                {
                    (_view as HoopsView).ShowHoops();
                }
            }
        }

        /// <summary>
        /// 隐藏模型
        /// </summary>
        public void HideHoops()
        {
            if (_view != null)
            {
                if (_ver < 2)
                {
                    (_view as OldHoopsView).ShowHoops(true);
                }
                else if (_ver >= 2)
                {
                    (_view as HoopsView).HideHoops();
                }
            }
        }

        /// <summary>
        /// 高亮图元
        /// </summary>
        /// <param name="floorshowid"></param>
        /// <param name="handles"></param>
        public void SetHighLight(object floorshowid, List<string> handles)
        {
            if (_view != null)
            {
                // For older models floorshowid must be a string or an int; any other type
                // highlights nothing. The newer viewer receives the object as given.
                if (_ver < 2)
                {    //floorshowid 是 int 或者 string
                    if (floorshowid is string)
                    {
                        (_view as OldHoopsView).SetComEntHighLight(handles, (string)floorshowid);
                    }
                    else if (floorshowid is int)
                    {
                        (_view as OldHoopsView).SetComEntHighLight(handles, (int)floorshowid);
                    }

                }
                else if (_ver >= 2)
                {
                    (_view as HoopsView).SetHighLight(floorshowid, handles);
                }
            }
        }

        /// <summary>
        /// 关闭模型文件
        /// </summary>
        public void Close()
        {
            if (_view != null)
            {
                if (_ver < 2)
                {
                    (_view as OldHoopsView).Close();
                }
                else if (_ver >= 2)
                {
                    (_view as HoopsView).Close(true);
                }
                // Once _view is null, LoadStatus returns 0 and the other methods do nothing until
                // the next Load. _ver and _modelDbPath keep their last values.
                HoopsViewContainer.Child = null;
                _view = null;
            }
        }



        /// <summary>
        /// Passes the newer viewer's own args object on, so listeners get the same element info
        /// either way.
        /// </summary>
        private void HoopViewProxy_HoopsEntDoubleClicked(object sender, HoopsViewElementHittedEventArgs e)
        {
            this.RaiseEvent(e);
        }

        /// <summary>
        /// Opens _modelDbPath in whichever viewer Load created. The older viewer's three extra
        /// arguments are passed as null.
        /// </summary>
        private void _view_Loaded(object sender, RoutedEventArgs e)
        {
            if (_ver < 2)
            {
                (_view as OldHoopsView).Load(_modelDbPath, null, null, null);
            }
            else if (_ver >= 2)
            {
                (_view as HoopsView).Load(_modelDbPath);
            }
        }
    }
}
