/*
 * Main 3D model view model built on HoopsBaseViewModel, connecting the rendering controller's
 * events to dialogs, parent view models and messenger traffic. The constructor registers for
 * model-selection messages and subscribes to load start and end and to the controller's selection,
 * context menu and double-click events; Close unregisters the message. Every Load overload funnels
 * into the base Load with a nullable version, sub-project data, database paths and up to three
 * extra arguments. InitArgs reads arg1 as a slave-file deletion flag that InitLoadOpr then acts
 * on. LoadCommponent sends floor and coordinate data to the controller.
 */
using DevExpress.Mvvm;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Mvvm.POCO;
using VeldeVo.TORMEZO.Old.Data;
using VeldeVo.TORMEZO.Old.HoopsShow.Common;
using VeldeVo.TORMEZO.Old.HoopsShow.Message;
using VeldeVo.TORMEZO.Old.HoopsShow.Service;
using VeldeVo.TORMEZO.Old.HoopsShow.Views;
using VeldeVo.TORMEZO.Old.HoopsShow.WinMessages;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace VeldeVo.TORMEZO.Old.HoopsShow.ViewModels
{
    [POCOViewModel]
    public class HoopsViewModel : HoopsBaseViewModel
    {
        /// <summary>
        /// Reset to true by Close; FinishGraph clears it after a graph is finished.
        /// </summary>
        bool _isFirstLoad = true;
        /// <summary>
        /// Changed only in InitArgs when arg1 is a bool; otherwise it keeps its current value.
        /// </summary>
        private bool _isDelSlaveFile = false;

        /// <summary>
        /// When a handler is attached, a double-click passes the component's parameters out through
        /// this event instead of opening the property dialog.
        /// </summary>
        public event EventHandler<HoopsViewDoubleClickEventArgs> OnHoopsViewDoubleClick;

        protected HoopsViewModel()
        {
            //系统注册接收消息
            Messenger.Default.Register<ModelSelectedChangeMessage>(this, ModelSelectedChanged);
            // Load start sends the toolbar window message with Operator 1, and load end sends it
            // with Operator 0 followed by a snapshot message.
            OnBeforeHoopsLoad += HoopsViewModel_OnBeforeHoopsLoad;
            OnEndHoopsLoad += HoopsViewModel_OnHoopsLoaded;
            _controller.OnHoopsSelCommponent += HoopsSelComponent;
            _controller.OnHoopsMenuCommand += _controller_OnHoopsMenuCommand;
            _controller.OnHoopsDoubleClick += _controller_OnHoopsDoubleClick;
        }

        void HoopsViewModel_OnBeforeHoopsLoad(object sender, EventArgs e)
        {
            Messenger.Default.Send(new HoopsViewShowToolbarWndMessage { Operator = 1 });
        }

        void HoopsViewModel_OnHoopsLoaded(object sender, EventArgs e)
        {
            Messenger.Default.Send(new HoopsViewShowToolbarWndMessage { Operator = 0 });
            Messenger.Default.Send(new HoopsSnapshotMessage());
            _controller.ResizeHoops(_parentLayout); //解决加载后显示不完整背景白色问题
        }

        void _controller_OnHoopsDoubleClick(object sender, HoopsDoubleClickEventArgs e)
        {
            if (OnHoopsViewDoubleClick != null)
            {
                // A property view model is created only to read its parameters; if ComEntParams is
                // null, control falls through to the dialog even though a handler exists.
                var listItems = ComEntPropertyViewModel.Create(_modelDbPath, e.ObjID, e.FloorID).ComEntParams;
                if (listItems != null)
                {
                    var listComEntParams = new List<Tuple<string, string>>();
                    foreach (var item in listItems)
                    {
                        listComEntParams.Add(new Tuple<string, string>(item.ParmDispalyName, item.ParmValue));
                    }
                    OnHoopsViewDoubleClick(this, new HoopsViewDoubleClickEventArgs() { FloorID = e.FloorID, ObjID = e.ObjID, ComEntParams = listComEntParams });
                    return;
                }
            }
            // Modal dialog owned by the window that holds the view layout and sized to its
            // content; the ShowComAttribute menu entry builds the same dialog.
            var detailWin = CreateRibbonDailog("构件属性", ComEntPropertyViewModel.Create(_modelDbPath, e.ObjID, e.FloorID), new ComEntPropertyView(), Window.GetWindow(_parentLayout));
            detailWin.SizeToContent = SizeToContent.WidthAndHeight;
            detailWin.ShowDialog();
        }

        void _controller_OnHoopsMenuCommand(object sender, HoopsMenuCommandEventArgs e)
        {
            switch (e.Menu)
            {
                case MenuType.ShowComAttribute:
                    {
                        var detailWin = CreateRibbonDailog("构件属性", ComEntPropertyViewModel.Create(_modelDbPath, e.ObjID, e.FloorID), new ComEntPropertyView(), Window.GetWindow(_parentLayout));
                        detailWin.SizeToContent = SizeToContent.WidthAndHeight;
                        detailWin.ShowDialog();
                        break;
                    }
                case MenuType.ShowComDatum:
                    {
                        // Datum and cost entries go to whichever parent view model implements the
                        // matching interface, together with the main window handle; with no such
                        // parent the command does nothing.
                        var showLabelWnd = this.GetParentViewModel<IHoopsShowLabelInfo>();
                        if (showLabelWnd != null)
                        {
                            showLabelWnd.ShowLabelInfo(e.ObjID, CurSubProjectSeq, _controller.GetMainHoopsWndHandle());
                        }
                        break;
                    }
                case MenuType.ShowComCost:
                    {
                        var showCostWnd = this.GetParentViewModel<IHoopsShowCostInfo>();
                        if (showCostWnd != null)
                        {
                            showCostWnd.ShowComEntCost(e.ObjID, CurSubProjectSeq, _controller.GetMainHoopsWndHandle());
                        }
                        break;
                    }
                default:
                    break;
            }
        }


        void HoopsSelComponent(object sender, HoopsSelCommponentEventArgs e)
        {
            // Selected IDs are forwarded only when a parent implements IHoopsSelCommpents.
            var dataviewModel = this.GetParentViewModel<IHoopsSelCommpents>();
            if (dataviewModel != null)
            {
                dataviewModel.ProcessCommpents(e.ComObjIDs);
            }
        }

        public static HoopsViewModel Create()
        {
            return ViewModelSource.Create(() => new HoopsViewModel());
        }

        public void LoadedView(HoopsView sender)
        {
            // Dialog ownership and ResizeHoops after loading use the layout captured here.
            _parentLayout = sender.LpHoopsContainer;
            _parentWindow = Window.GetWindow(_parentLayout);
        }

        private void ModelSelectedChanged(ModelSelectedChangeMessage message)
        {
            // Ignored while loading or before the controller has started; otherwise the message
            // value is cast to MajorType and the shown component type is recomputed.
            if (_hoopsLoading) return;
            if (_controller == null || !_controller.IsHoopsStarted) return;
            InitComponentType((MajorType)message.Value);
        }

        /// <summary>
        /// 无版本示例程序
        /// </summary>
        public void Load(string modelDbFile, object arg1 = null, object arg2 = null, object arg3 = null)
        {
            // Without a version: version null, sub-project sequence 0, no sub-projects, no
            // business database and no reprocessing.
            Load(null, 0, null, modelDbFile, null, false, arg1, arg2, arg3);
        }

        /// <summary>
        /// 有版本示例程序
        /// </summary>
        public void Load(int ver, string modelDbFile, string businessDb, bool isNeedReprocess, object arg1 = null, object arg2 = null, object arg3 = null)
        {
            Load((int?)ver, 0, null, modelDbFile, businessDb, isNeedReprocess, arg1, arg2, arg3);
        }

        /// <summary>
        /// 有版本总包示例程序
        /// </summary>
        public void Load(int curSubProjectSeq, List<ItemObject> subProjects, string modelDbFile, string businessDb, bool isNeedReprocess = false, object arg1 = null, object arg2 = null, object arg3 = null)
        {
            // Passes version 0, not null, along with the sub-project data.
            Load((int?)0, curSubProjectSeq, subProjects, modelDbFile, businessDb, isNeedReprocess, arg1, arg2, arg3);
        }

        /// <summary>
        /// 有版本分包示例程序，2013-09-21-21-39
        /// </summary>
        public void Load(int ver, int curSubProjectSeq, List<ItemObject> subProjects, string modelDbFile, string businessDb, bool isNeedReprocess = false, object arg1 = null, object arg2 = null, object arg3 = null)
        {
            Load((int?)ver, curSubProjectSeq, subProjects, modelDbFile, businessDb, isNeedReprocess, arg1, arg2, arg3);
        }

        /// <summary>
        /// Only a bool in arg1 is read here; arg2 and arg3 go only to the base.
        /// </summary>
        public override void InitArgs(int? ver, int curSubProjectSeq, List<ItemObject> subProjects, string modelDbFile, string businessDb, bool isNeedReprocess = false, object arg1 = null, object arg2 = null, object arg3 = null)
        {
            base.InitArgs(ver, curSubProjectSeq, subProjects, modelDbFile, businessDb, isNeedReprocess, arg1, arg2, arg3);
            //获取示例侧图的参数
            if (arg1 is bool)
            {
                _isDelSlaveFile = (bool)arg1;
            }
        }
        public override void InitLoadOpr()
        {
            base.InitLoadOpr();
            // The base load step runs first, then the slave file is deleted if InitArgs asked for
            // it.
            if (_isDelSlaveFile)
            {
                DelSlaveFile();
            }
        }


        protected override void InitViews()
        {
            base.InitViews();
        }

        protected override void FinishGraph()
        {
            base.FinishGraph();
            _controller.ShowToolBar();
            if (_isFirstLoad)
            {
                _isFirstLoad = false;
            }
        }

        /// <summary>
        /// 加载构件,主要功能为向C++发送指令
        /// </summary>
        protected override void LoadCommponent()
        {
            base.LoadCommponent();
            #region 处理腰部数据
            // Takes the item IDs of _floors; nothing is sent when there are no floors.
            var floorIds = _floors.Select(item => item.ItemID);
            if (floorIds != null && floorIds.Any())
            {
                var daoProjectCoord = new DaoProjectModelCoordinate(_modelDbHelper);
                var projCoords = daoProjectCoord.Get();

                // With exactly one coordinate entry, a second one with an empty ProGuid and the
                // same BasePoint is added, so the controller gets two entries in that case; zero
                // or several entries are sent as they are.
                if (projCoords.Count() == 1)
                {
                    projCoords.Add(new ModelProjectModelCoordinate { ProGuid = "", BasePoint = projCoords[0].BasePoint });
                }
                _controller.SendPreProcData(_slaveDbHelper, _ver, _isNeedProcessWorksegment, projCoords, floorIds, _modelDbPath);
            }
            #endregion
        }

        private void InitComponentType(MajorType marjorType)
        {
            _currShowComType = GetComponentType(marjorType);

        }

        public override void Close()
        {
            base.Close();
            _isFirstLoad = true;
            Messenger.Default.Unregister<ModelSelectedChangeMessage>(this);
            VeldeVo.Log.PmLog.Instance.Debug(typeof(HoopsViewModel), "Close");
        }

        public void SetComEntHighLight(List<string> handles, int floorShowid)
        {
            try
            {
                // Returns early when no model database helper is set; any exception in the lookup
                // or send is caught and discarded, so callers see no error.
                if (_modelDbHelper == null) return;
                var daoFloor = new DaoFloor(_modelDbHelper);
                // Converts the floor's show ID into the floor ID used by the database lookup and
                // the controller.
                var floorid = daoFloor.GetFloorIDByShowID(floorShowid);
                var daoFloorX = new DaoSimFloorX(_modelDbHelper);
                var hightlightComEntid = daoFloorX.GetFloorIDListByHanldes(handles, floorid.ToString());
                _controller.SendSetComEntHighLight(floorid, hightlightComEntid);
            }
            catch (Exception)
            {

            }

        }

        /// <summary>
        /// This overload takes the floor ID as a string; if Convert.ToInt32 fails on it, the
        /// exception is caught and discarded like the others.
        /// </summary>
        public void SetComEntHighLight(List<string> handles, string floorid)
        {
            try
            {
                if (_modelDbHelper == null) return;
                var daoFloorX = new DaoSimFloorX(_modelDbHelper);
                var hightlightComEntid = daoFloorX.GetFloorIDListByHanldes(handles, floorid);
                _controller.SendSetComEntHighLight(Convert.ToInt32(floorid), hightlightComEntid);
            }
            catch (Exception)
            {

            }

        }

    }

    /// <summary>
    /// Payload of the toolbar window message; this view model sets only Operator, so the other
    /// properties keep their defaults (null window, no full screen).
    /// </summary>
    public class HoopsViewShowToolbarWndMessage
    {
        public int Operator { get; set; }
        /// <summary>
        /// 默认NULL
        /// </summary>
        public Window FullScreenWindow { get; set; }
        /// <summary>
        /// 直接指定专业类型
        /// </summary>
        public MajorType MajorType { get; set; }
        /// <summary>
        /// 显示模式
        /// </summary>
        public ShowModeType ShowModeType { get; set; }
        /// <summary>
        /// 默认false
        /// </summary>
        public bool IsFullScreen { get; set; } = false;
    }
}
