/*
 * Backs the 3D model browser view. It builds a two-level show-mode/major tree, reacts to
 * controller events (component selection, double click, context menu, label click) and filters the
 * displayed components by floor and component type. Loading is driven by the base class. Before a
 * load it sends a toolbar message with Operator 1. After a load it resizes the view and reports
 * the mode and fullscreen state. LoadCommponent pushes current-date preprocessing and labels, and
 * FinishGraph applies the first filter. Query results go to parent view models found through
 * GetParentViewModel; database work runs on a background task and UI work is marshalled back
 * through the application dispatcher. LoadedView must run first, because dialogs, resizing and the
 * loading window all use the layout and window it stores.
 */
using DevExpress.Mvvm;
using DevExpress.Mvvm.POCO;
using VeldeVo.TORMEZO.Old.Data;
using VeldeVo.TORMEZO.Old.HoopsShow.Common;
using VeldeVo.TORMEZO.Old.HoopsShow.Views;
using VeldeVo.TORMEZO.Old.HoopsShow.WinMessages;
using VeldeVo.Log;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace VeldeVo.TORMEZO.Old.HoopsShow.ViewModels
{
    /// <summary>
    /// Extends the shared Hoops view model with selection, menu and filter handling; the load
    /// events, the controller and the floor, component-type and work-segment lists it uses come
    /// from the base class.
    /// </summary>
    public class HoopsBrowserViewModel : HoopsBaseViewModel, IHoopsSetComHighLight
    {
        #region  属性区

        /// <summary>
        /// Flat tree of show-mode nodes and their major-type children, rebuilt by InitArgs;
        /// children point to their parent through ParentType.
        /// </summary>
        public List<ItemObject> ShowModeTypes
        {
            get { return _showModeTypes; }
            set { _showModeTypes = value; }
        }

        #endregion

        #region 公共变量区

        /// <summary>
        /// Starts with one entry so that HoopsSelComponent can tell this initial state apart: that
        /// exact one-entry content sends the handler down the statistics branch, not the
        /// parent-selection branch.
        /// </summary>
        protected List<string> _curSelectedComEnts = new List<string> {""};

        private bool isHoopsLoad;
        protected List<ItemObject> _showModeTypes = new List<ItemObject>();

        #endregion

        #region 构造函数区

        /// <summary>
        /// Subscribes to the base load events and to the controller's mouse and menu events; the
        /// handlers stay attached for the object's lifetime, since nothing here detaches them.
        /// </summary>
        public HoopsBrowserViewModel()
        {
            OnBeforeHoopsLoad += HoopsBrowserViewModel_OnBeforeHoopsLoad;
            OnEndHoopsLoad += HoopsBrowserViewModel_OnHoopsLoaded;
            _controller.OnHoopsSelCommponent += HoopsSelComponent;
            _controller.OnHoopsMenuCommand += _controller_OnHoopsMenuCommand;
            _controller.OnHoopsDoubleClick += _controller_OnHoopsDoubleClick;
            _controller.OnHoopsClickLabel += _controller_OnHoopsClickLabel;
            // _isNeedProcessWorksegment is later passed to the controller's preprocessing calls in
            // ShowCurDateComEnts and ShowAllComEnts.
            _isNeedProcessShowMode = true;
            _isNeedProcessWorksegment = true;
        }

        #endregion

        #region 事件监听区

        /// <summary>
        /// Raised before the model starts loading; Operator 1 in the toolbar message tells the
        /// parent window that a load has begun.
        /// </summary>
        private void HoopsBrowserViewModel_OnBeforeHoopsLoad(object sender, EventArgs e)
        {
            //开始加载工作面 通知父窗口显示相关信息
            Messenger.Default.Send(new HoopsViewShowToolbarWndMessage()
            {
                Operator = 1
            });
        }

        /// <summary>
        /// Runs after each load. Operator 0 carries the current major, show mode and fullscreen
        /// window so the parent can sync its toolbar.
        /// </summary>
        private void HoopsBrowserViewModel_OnHoopsLoaded(object sender, EventArgs e)
        {
            if (_isHoopsFirstLoad)
            {
                _isHoopsFirstLoad = false;
            }
            _controller.ShowToolBar();
            // Resizing to _parentLayout is skipped in fullscreen, where the controller's own
            // fullscreen window holds the view.
            if (!_controller.IsFullScreeShow) //是否进入全屏
            {
                _controller.ResizeHoops(_parentLayout);
            }
            Messenger.Default.Send(new HoopsViewShowToolbarWndMessage()
            {
                Operator = 0,
                MajorType = CurMajor,
                ShowModeType = CurShowMode,
                FullScreenWindow = _controller.WinFullScreen,
                IsFullScreen = _controller.IsFullScreeShow
            });
        }

        /// <summary>
        /// Forwards a clicked label's object ID, with the current sub-project and the main Hoops
        /// window handle, to the nearest parent that shows label info; failures are only logged.
        /// </summary>
        private void _controller_OnHoopsClickLabel(object sender, HoopsClickLabelEventArgs e)
        {
            try
            {
                var loadPview = this.GetParentViewModel<IHoopsShowLabelInfo>();
                if (loadPview != null)
                    loadPview.ShowLabelInfo(e.ObjID, CurSubProjectSeq, _controller.GetMainHoopsWndHandle());
            }
            catch (Exception exception)
            {
                PmLog.Instance.Error(typeof(HoopsBrowserView), exception);
            }
        }

        /// <summary>
        /// Opens a modal property dialog for the double-clicked component, keyed by model database
        /// path, object ID and floor ID, owned by the window that holds the layout and sized to its
        /// content.
        /// </summary>
        private void _controller_OnHoopsDoubleClick(object sender, HoopsDoubleClickEventArgs e)
        {
            var win = CreateRibbonDailog("构件属性",
                ComEntPropertyViewModel.Create(_modelDbPath, e.ObjID, e.FloorID),
                new ComEntPropertyView(), Window.GetWindow(_parentLayout));
            win.SizeToContent = SizeToContent.WidthAndHeight;
            win.ShowDialog();
        }

        /// <summary>
        /// Context-menu commands: show the property dialog, or hand the object to a parent that
        /// shows label or cost info. Menu values without a case are ignored.
        /// </summary>
        private void _controller_OnHoopsMenuCommand(object sender, HoopsMenuCommandEventArgs e)
        {
            switch (e.Menu)
            {
                case MenuType.ShowComAttribute:
                    var win = CreateRibbonDailog("构件属性",
                        ComEntPropertyViewModel.Create(_modelDbPath, e.ObjID, e.FloorID),
                        new ComEntPropertyView(), Window.GetWindow(_parentLayout));
                    win.SizeToContent = SizeToContent.WidthAndHeight;
                    win.ShowDialog();
                    break;
                case MenuType.ShowComDatum:
                    var loadPview = this.GetParentViewModel<IHoopsShowLabelInfo>();
                    if (loadPview != null)
                        loadPview.ShowLabelInfo(e.ObjID, CurSubProjectSeq, _controller.GetMainHoopsWndHandle());
                    break;
                case MenuType.ShowComCost:
                    var costWin = this.GetParentViewModel<IHoopsShowCostInfo>();
                    if (costWin != null)
                        costWin.ShowComEntCost(e.ObjID, CurSubProjectSeq, _controller.GetMainHoopsWndHandle());
                    break;
            }
        }

        /// <summary>
        /// Skips repeated notifications. If every current ID is in the new list and the counts
        /// match, nothing changes; for example, current {"a","b"} and new {"b","a"} returns early.
        /// </summary>
        private void HoopsSelComponent(object sender, HoopsSelCommponentEventArgs e)
        {
            if (_curSelectedComEnts.All(e.ComObjIDs.Contains))
            {
                if (_curSelectedComEnts.Count == e.ComObjIDs.Count)
                    return;
            }
            // The stored selection is replaced before any work, so a failure below still leaves
            // the new IDs recorded.
            _curSelectedComEnts.Clear();
            _curSelectedComEnts.AddRange(e.ComObjIDs);
            try
            {
                // Taken only when the selection is exactly the one-entry initial content; it
                // recomputes statistics from the checked component types (child types only,
                // ParentType > 0), checked floors and checked work segments.
                if (_curSelectedComEnts.Count == 1 && new List<string> {""}.All(_curSelectedComEnts.Contains))
                {
                    var components = from item in _currShowComType
                        where item.Checked && item.ParentType > 0
                        select item.ItemID;
                    var floors = from item in _floors
                        where item.Checked
                        select item.ItemID;
                    HoopsStaComInfos(CurShowMode, CurMajor, components, floors,
                        _showWorksegments.Where(item => item.Checked), true);
                }
                else
                {
                    // Any other selection goes to the parent with the checked work segments
                    // grouped by ParentType, as (ParentType, names) tuples. Exceptions in either
                    // branch are swallowed.
                    var par = this.GetParentViewModel<IHoopsSelectComEnts>();
                    if (par != null)
                    {
                        var groupWorksegments = (from item in _worksegments
                            where item.Checked
                            group item by item.ParentType
                            into g
                            select
                                new Tuple<int, List<string>>(g.Key, (from item in g select item.ItemName).ToList())
                            ).ToList();
                        par.ProcessSelectComEnts(e.ComObjIDs, groupWorksegments, CarrierStatus.All);
                    }
                }
            }
            catch (Exception)
            {
            }
        }


        /// <summary>
        /// ViewModelSource.Create builds the DevExpress POCO proxy, so instances should come from
        /// here rather than from new.
        /// </summary>
        public static HoopsBrowserViewModel Create()
        {
            return ViewModelSource.Create(() => new HoopsBrowserViewModel());
        }

        /// <summary>
        /// Must be called when the view loads: it stores the container and owner window used by
        /// dialogs, resizing and the loading window, and starts in current-date mode.
        /// </summary>
        public void LoadedView(HoopsBrowserView sender)
        {
            _parentLayout = sender.LpHoopsContainer;
            _parentWindow = Window.GetWindow(_parentLayout);
            CurShowMode = ShowModeType.ShowOnDate;
        }

        /// <summary>
        /// 按选中的楼层和构件类型过滤显示
        /// </summary>
        public void HoopsComEntShow()
        {
            //反映正在加载模型
            if (_hoopsLoading)
                return;
            // Does nothing while a model is loading or before the controller has started Hoops.
            if (_controller == null || !_controller.IsHoopsStarted)
                return;

            //写死为包括Level
            var floors = new List<int>();
            foreach (var floor in _floors)
            {
                if (floor.Checked)
                {
                    switch (_showMode)
                    {
                        // In ShowAll each checked floor adds its ID and the same ID with bit 24
                        // set; for floor 3 that is 3 and 16777219. ShowOnDate adds only the plain
                        // ID, and other modes add none.
                        case ShowModeType.ShowAll:
                            floors.Add(floor.ItemID);
                            floors.Add(floor.ItemID | 16777216);
                            break;
                        case ShowModeType.ShowOnDate:
                            floors.Add(floor.ItemID);
                            break;
                    }
                }
            }
            // Only checked child component types (ParentType > 0) are sent; parent group nodes are
            // left out.
            var components = new List<int>();
            foreach (var item in _currShowComType)
            {
                if (item.ParentType > 0 && item.Checked)
                    components.Add(item.ItemID);
            }

            // Set replaces the controller's current filter with these lists, counts passed first.
            _controller?.FilterHoops(components.Count, components, floors.Count, floors, FilterTypeOpertaor.Set);
        }

        /// <summary>
        /// After the base setup, rebuilds ShowModeTypes from two fixed modes (IDs 0 and 1) and the
        /// major types.
        /// </summary>
        public override void InitArgs(int? ver, int curSubProjectSeq, List<ItemObject> subProjects, string modelDbFile,
            string businessDb, bool isNeedReprocess = false, object arg1 = null, object arg2 = null, object arg3 = null)
        {
            base.InitArgs(ver, curSubProjectSeq, subProjects, modelDbFile,
            businessDb, isNeedReprocess, arg1, arg2, arg3);
            // The ParentType -1 on these templates is not copied; only their IDs and names are
            // used below.
            var commonShowModeTypes = new List<ItemObject>
            {
                new ItemObject
                {
                    ItemID = 0,
                    ItemName = "当前状态",
                    ParentType = -1
                },
                new ItemObject
                {
                    ItemID = 1,
                    ItemName = "全部模型",
                    ParentType = -1
                }
            };

            // The list is cleared first and stays empty when there are no major types.
            ShowModeTypes.Clear();
            if (ShowMajorTypes != null && ShowMajorTypes.Count > 0)
            {
                // Each mode becomes a root with ID (mode+10)*100 and ParentType 0, so modes 0 and
                // 1 give 1000 and 1100.
                commonShowModeTypes.ForEach(showMode =>
                {
                    ShowModeTypes.Add(new ItemObject
                    {
                        ItemID = (showMode.ItemID + 10)*100,
                        ItemName = showMode.ItemName,
                        ParentType = 0
                    }); 
                    // Each major other than ID 0 becomes a child whose ID adds the major ID to the
                    // root's; major 2 under mode 1 gives 1102, with ParentType 1100.
                    ShowMajorTypes.Where(item => item.ItemID != 0).ToList().ForEach(majorType =>
                    {
                        ShowModeTypes.Add(new ItemObject
                        {
                            ItemID = (showMode.ItemID + 10) * 100+majorType.ItemID,
                            ItemName = majorType.ItemName,
                            ParentType = (showMode.ItemID+10)*100
                        });
                    });
                });
            }
        }

        protected override void InitViews()
        {
            base.InitViews();
        }

        /// <summary>
        /// 彻底加载完成后调用
        /// </summary>
        protected override void FinishGraph()
        {
            base.FinishGraph();
            // The first filter after a full load uses every component type and every floor ID,
            // checked or not, plus the current show work segments.
            FilterHoopsShow(_curMarjor, _showMode, _currShowComType.Select(item => item.ItemID),
                _floors.Select(item => item.ItemID), _showWorksegments);
        }

        public override void Close()
        {
            base.Close();
            PmLog.Instance.Debug(typeof(HoopsViewModel), "Close");
        }

        /// <summary>
        /// After the base load, sends current-date preprocessing to the controller, then pushes
        /// labels on the UI thread: ShowAll clears them with null, ShowOnDate sends those for the
        /// current time.
        /// </summary>
        protected override void LoadCommponent()
        {
            base.LoadCommponent();
            ShowCurDateComEnts();
            System.Windows.Application.Current.Dispatcher.Invoke((Action)(() =>
            {
                switch (CurShowMode)
                {
                    case ShowModeType.ShowAll:
                        SendLabels(null);// 清空
                        break;
                    case ShowModeType.ShowOnDate:
                        SendLabels(DateTime.Now);// 按当前日期的构件信息进行发送
                        break;
                }
            }));
        }

        /// <summary>
        /// Stores the major and show mode, queries the matching component IDs on a background task,
        /// then passes the result to the parent selection handler on the UI thread.
        /// </summary>
        public override void HoopsStaComInfos(ShowModeType curShowMode, MajorType curMajor,
            IEnumerable<int> components, IEnumerable<int> floorIds, IEnumerable<ItemObject> worksegments,
            bool isShowLoadWnd = true, Action callbackAction = null)
        {
            // The loading window is hidden in the continuation whether or not it was shown here.
            if (isShowLoadWnd)
            {
                _loadingWndService.Show(_parentWindow, "正在处理构件信息");
            }
            _curMarjor = curMajor;
            _showMode = curShowMode;
            bool isSelectComEnt = false;
            //开启一个任务,查找符合构件的信息
            Task<List<string>>.Factory.StartNew(() =>
            {
                // When the major is MtAll and the floor, child-type and work-segment counts equal
                // their full list counts, no query runs and isSelectComEnt stays false; only
                // counts are compared, not the IDs.
                if (curMajor == MajorType.MtAll && floorIds.Count() == _floors.Count() &&
                    components.Count() == _currShowComType.Where(com => com.ParentType > 0).Count() &&
                    worksegments.Count() == ShowWorksegments.Count())
                    isSelectComEnt = false;
                else
                    isSelectComEnt = true;
                if (isSelectComEnt)
                {
                    var daoProjCoordinate = new DaoProjectModelCoordinate(_modelDbHelper);
                    var projCoordinatesInfo = daoProjCoordinate.Get();
                    // A single coordinate record gets a second entry that copies its base point
                    // with ProGuid set to an empty string, before being passed to the queries.
                    if (projCoordinatesInfo.Count == 1)
                    {
                        projCoordinatesInfo.Add(new ModelProjectModelCoordinate
                        {
                            ProGuid = "",
                            BasePoint = projCoordinatesInfo[0].BasePoint
                        });
                    }
                    // The connection is disposed when the block ends; the model and slave
                    // databases are attached to it as "model" and "slave" so the DAO can use them
                    // on the same connection.
                    using (var conn = _businessDbHelper.CreateConnection())
                    {
                        if (conn.State != System.Data.ConnectionState.Open)
                            conn.Open();
                        _businessDbHelper.AttachDatabase(conn, _modelDbPath, "model");
                        _businessDbHelper.AttachDatabase(conn, _slaveDbPath, "slave");
                        DaoSimFloorEntSlave dsims = new DaoSimFloorEntSlave(_businessDbHelper);
                        dsims.DbConnection = conn;
                        // ShowOnDate returns the components for the current time; ShowAll returns
                        // all components for the floors and types; any other mode returns an empty
                        // list.
                        switch (CurShowMode)
                        {
                            case ShowModeType.ShowOnDate:
                                return dsims.GetComEntsOnDate(CurSubProjectSeq, 1, DateTime.Now, projCoordinatesInfo, floorIds, components);
                            case ShowModeType.ShowAll:
                                return dsims.GetComAllEnts(projCoordinatesInfo, floorIds, components);
                            default:
                                return new List<string>();
                        }
                    };
                }
                return new List<string>();
            }).ContinueWith(t =>
            {
                // The continuation marshals to the dispatcher for UI work; isSelectComEnt, set
                // inside the task, is read here after the task has finished.
                System.Windows.Application.Current.Dispatcher.Invoke((Action)(() =>
                {
                    _loadingWndService.Hide();
                }));
                // On failure only the inner exception is logged: the parent is not called and
                // callbackAction does not run.
                if (t.IsFaulted)
                {
                    PmLog.Instance.Error(typeof(HoopsBrowserViewModel), t.Exception.InnerException);
                }
                else
                {
                    IHoopsSelectComEnts par = null;
                    try
                    {
                        // A failed lookup is logged and leaves par null, so the calls below are
                        // skipped by the null-conditional.
                        par = this.GetParentViewModel<IHoopsSelectComEnts>();
                    }
                    catch (Exception exception)
                    {
                        par = null;
                        PmLog.Instance.Error(typeof(HoopsBrowserViewModel), "获取接口失败", exception);
                    }

                    System.Windows.Application.Current.Dispatcher.Invoke((Action)(() =>
                    {
                        try
                        {
                            if (isSelectComEnt)
                            {
                                // Work segments whose ParentType is 0 are left out; the rest are
                                // grouped into (ParentType, names) tuples sent with the result
                                // IDs.
                                var groupWorksegments = (from item in worksegments
                                                         where item.ParentType != 0
                                                         group item by item.ParentType into g
                                                         select
                                                             new Tuple<int, List<string>>(g.Key, (from item in g select item.ItemName).ToList())
                                    ).ToList();
                                par?.ProcessSelectComEnts(t.Result, groupWorksegments, CarrierStatus.All);
                            }
                            else
                            {
                                // With no narrowing, no IDs are sent; the mode only picks the
                                // carrier status, DateOnly for ShowOnDate and CarrierOnly for
                                // ShowAll.
                                switch (CurShowMode)
                                {
                                    case ShowModeType.ShowOnDate:
                                        par?.ProcessSelectComEnts(null, null, CarrierStatus.DateOnly);
                                        break;
                                    case ShowModeType.ShowAll:
                                        par?.ProcessSelectComEnts(null, null, CarrierStatus.CarrierOnly);
                                        break;
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            PmLog.Instance.Error(typeof(HoopsBrowserViewModel), "处理构件失败", ex);
                        }
                        // Runs after the parent call even if that call threw, since the exception
                        // is caught above.
                        callbackAction?.Invoke();
                    }));
                }
            });
        }

        public void HoopsStaComInfos(IEnumerable<int> components, IEnumerable<int> floorIds)
        {
        }

        #endregion

        #region 私有方法区

        /// <summary>
        /// 发送标签信息
        /// </summary>
        /// <param name="date"></param>
        private void SendLabels(DateTime? date)
        {
            try
            {
                // Gets label handles from the nearest parent that sets labels, passing the date
                // (null or a date) and FLOORMASK, then sends them to the controller.
                var par = this.GetParentViewModel<IHoopsSetLabels>();
                if (par != null)
                {
                    var labels = par.SetLabels(date, FLOORMASK);
                    var comEntLabels=new List<ComEntLabel>();
                    foreach (var label in labels)
                    {
                        // Each handle becomes a label with the same fixed color string, content
                        // and type.
                        comEntLabels.Add(new ComEntLabel
                        {
                            Color = "255,0,0",
                            Handle = label,
                            Content = "2",
                            Type = 0
                        });
                    }
                    _controller.SendSetLabelsMessage(comEntLabels);
                }
            }
            catch (Exception ex)
            {
                // Any failure, including in the controller send, is logged and not rethrown.
                PmLog.Instance.Error(typeof(HoopsBrowserViewModel), "发送Label消息失败,Exception:{0}", ex);
            }
        }

        /// <summary>
        /// 显示当前日期的施工部署中的工作面和比较基准日期状态的构件(适用与初始状态)
        /// </summary>
        private void ShowCurDateComEnts()
        {
            // Uses every floor ID, checked or not; with no floors nothing is sent.
            var floors = from item in _floors
                select item.ItemID;
            if (floors != null && floors.Any())
            {
                var daoProjCoordinate = new DaoProjectModelCoordinate(_modelDbHelper);
                var projCoordinatesInfo = daoProjCoordinate.Get();
                // Pads a single coordinate record with a copy of its base point, as in
                // HoopsStaComInfos.
                if (projCoordinatesInfo.Count == 1)
                {
                    projCoordinatesInfo.Add(new ModelProjectModelCoordinate
                    {
                        ProGuid = "",
                        BasePoint = projCoordinatesInfo[0].BasePoint
                    });
                }
                // Preprocessing for the current date goes through the business database helper,
                // with the model and slave paths passed along.
                _controller?.SendPreProcDataOnDate(_businessDbHelper, _ver, _isNeedProcessWorksegment,
                    projCoordinatesInfo,
                    floors, DateTime.Now, CurSubProjectSeq, _modelDbPath, _slaveDbPath);
            }
        }

        /// <summary>
        /// 显示所有构件(类型符合设定的，但不保证日期小于当前日期)
        /// </summary>
        private void ShowAllComEnts()
        {
            // Same floor and coordinate preparation as ShowCurDateComEnts, but with no date
            // filter.
            var floors = from item in _floors
                select item.ItemID;
            if (floors != null && floors.Any())
            {
                var daoProjCoordinate = new DaoProjectModelCoordinate(_modelDbHelper);
                var projCoordinatesInfo = daoProjCoordinate.Get();
                if (projCoordinatesInfo.Count == 1)
                {
                    projCoordinatesInfo.Add(new ModelProjectModelCoordinate
                    {
                        ProGuid = "",
                        BasePoint = projCoordinatesInfo[0].BasePoint
                    });
                }
                // Uses the slave database helper and only the model path, unlike the dated
                // variant.
                _controller?.SendPreProcData(_slaveDbHelper,  _ver,
                    _isNeedProcessWorksegment, projCoordinatesInfo, floors, _modelDbPath);
            }
        }

        #endregion
    }
}
