/*
 * Loads a Hoops 3D model view and filters what it shows, working through a WPF UserControl that
 * must implement IHoopsContainer, and also IHoopsCache when the cache is used. LoadedView has to
 * run first to attach the view's events. Load then guards against re-entry with _loadStatus, opens
 * the model databases through HoopsModelService and fills the bindable major, component-type,
 * floor, work-segment and date-mode lists. Next it either restores a cached control or starts,
 * restarts or reuses the Hoops control. The view's control-created, started and data-completed
 * events carry the load on to FinishLoadProcess, which marks it Loaded and logs the time taken.
 * Later selection changes rebuild the lists and pass checked component types and encoded floor IDs
 * to the view's FilterHoops.
 */
using DevExpress.Mvvm.POCO;
using VeldeVo.TORMEZO.Data;
using VeldeVo.TORMEZO.HoopsShow.Common;
using VeldeVo.TORMEZO.HoopsShow.Enums;
using VeldeVo.TORMEZO.HoopsShow.HoopsEventArgs;
using VeldeVo.TORMEZO.HoopsShow.Interface;
using VeldeVo.TORMEZO.HoopsShow.Service;
using VeldeVo.TORMEZO.HoopsShow.View;
using VeldeVo.Log;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace VeldeVo.TORMEZO.HoopsShow.ViewModel
{
    public class HoopsBaseViewModel
    {
        /// <summary>
        /// Times one load: it is created and started in Load and stopped in FinishLoadProcess, so
        /// FinishLoadProcess needs a prior Load call.
        /// </summary>
        private Stopwatch stop;

        protected string _modelDbPath;
        protected string _businessDbPath;
        /// <summary>
        /// Derived in InitModelContext by appending ".cache" and ".slave" to the model database
        /// path.
        /// </summary>
        protected string _extendDbPath;
        protected string _slaveDbPath;
        /// <summary>
        /// Floor passed to Load; -1 and -2 mean InitOperContext preselects no floor.
        /// </summary>
        protected int _floorid;
        /// <summary>
        /// Set by LoadedView and used only through casts to IHoopsContainer and IHoopsCache, so the
        /// control must implement those interfaces.
        /// </summary>
        protected UserControl _view;
        /// <summary>
        /// Model version; when Load gets null, InitModelContext fills it with the service's maximum
        /// version.
        /// </summary>
        protected int? _ver;
        protected int _curSubProjectSeq;
        protected MajorType _curMarjor = MajorType.All;
        protected ShowDateModeType _curShowDateType = ShowDateModeType.全部;

        protected HoopsModelService _service;
        private HoopsDisplaySettingService _displayservice;

        /// <summary>
        /// Copied from the loadType argument of Load and passed on to the service's InitDataBase.
        /// </summary>
        protected int _loadMethodType = 1;


        /// <summary>
        /// 将模型实体ID在数据库中变化量转变到本地
        /// </summary>
        protected int _FloorMark = 1000000;

        /// <summary>
        /// Set by the service through ref in InitModelContext; when true, the next cache load first
        /// removes the stored control, and FinishLoadProcess clears the flag.
        /// </summary>
        protected bool _isNeedPreProcess = false;
        /// <summary>
        /// Holds a HoopViewLoadStatus value: Load moves it to Loading, FinishLoadProcess to Loaded,
        /// and a failure back to None; the started and control-created handlers act only while it
        /// is Loading.
        /// </summary>
        protected int _loadStatus = (int)HoopViewLoadStatus.None;
        /// <summary>
        /// Set by the service in InitModelContext; when true, the filter encodes floors per work
        /// segment instead of sending plain floor codes.
        /// </summary>
        protected bool _IsNeedProcessWorkSegment = false;

        /// <summary>
        /// When true, StartLoadProcess takes the cache path instead of starting or reloading the
        /// Hoops control.
        /// </summary>
        public bool IsUseHoopsCtrlCache { get; set; } = false;

        /// <summary>
        /// 显示目前树组件
        /// </summary>
        public bool ShowDateModeTreeComboBox { get; set; } = false;

        public bool ShowProjectsCombobox { get; set; } = false;

        /// <summary>
        /// Pins shown in the view; ShowLabels replaces the list and ChangeModelPinType narrows it.
        /// </summary>
        public List<ModelPinInfo> ShowCloudModelPins { get; set; } = new List<ModelPinInfo>();

        #region 资源锁

        /// <summary>
        /// Guards only the check-and-set of _loadStatus in Load, so two racing calls cannot both
        /// pass the Loading test.
        /// </summary>
        protected object lockobj = new object();

        #endregion 资源锁

        /// <summary>
        /// Builds the service and one date-mode item per ShowDateModeType value, with the enum's
        /// integer as ItemID and its name as ItemName; InitOperContext later selects the item whose
        /// ID is 0.
        /// </summary>
        public HoopsBaseViewModel()
        {
            _service = new HoopsModelService();

            CurShowDateModeTypes = new List<ItemObject>();
            foreach (ShowDateModeType v in Enum.GetValues(typeof(ShowDateModeType)))
            {
                CurShowDateModeTypes.Add(new ItemObject() { ItemID = (int)v, ItemName = Enum.GetName(typeof(ShowDateModeType), v), ParentType = -1 });
            }
        }

        public int CurSubProjectSeq { get { return _curSubProjectSeq; } }

        public string ModelDbPath { get { return _modelDbPath; } }

        #region UI绑定属性

        /// <summary>
        /// The properties are virtual so DevExpress POCO view models can add change notification;
        /// RaisePropertiesChanged then refreshes them together.
        /// </summary>
        public virtual ItemObject CurMajorItem { get; set; }

        /// <summary>
        /// 当前显示构件的类型
        /// </summary>
        public virtual ItemObject CurShowComTypeItem { get; set; }

        /// <summary>
        /// 当前需要显示的楼层
        /// </summary>
        public virtual ItemObject CurShowFloorItem { get; set; }

        /// <summary>
        /// 当前显示的时间类型
        /// </summary>
        public virtual ItemObject CurShowDateModeTypeItem { get; set; }

        public virtual ItemObject CurSubProjectItem { get; set; }

        public virtual ItemObject CurModelPinType { get; set; }

        public virtual List<ItemObject> CurShowWorkSegments { get; set; }

        public virtual List<ItemObject> CurShowComTypes { get; set; }

        /// <summary>
        /// 当前的具体专业
        /// </summary>
        public virtual List<ItemObject> CurShowMajors { get; set; }

        public virtual List<ItemObject> CurShowFloors { get; set; }

        public virtual List<ItemObject> CurShowDateModeTypes { get; set; }

        public virtual List<ItemObject> CurShowSubProjects { get; set; }

        public virtual List<ItemObject> ModelPinTypes { get; set; }
        /// <summary>
        /// When the control is already started, true restarts it instead of reloading data into the
        /// running control.
        /// </summary>
        public bool IsReStartLoad { get; set; }
        public bool ShowPropertyMenu { get; set; }
        public bool ShowDatumMenu { get; set; }
        public bool ShowCostMenu { get; set; }
        public bool ShowQrCodeMenu { get; set; }
        public bool ShowFullScreenBtn { get; set; }
        public bool ShowSettingBtn { get; set; }

        public bool ShowWorkSegmentCombobox { get; set; }

        /// <summary>
        /// The setter writes the field only and does not push the value to the view.
        /// </summary>
        public int LoadStatus { get { return _loadStatus; } set { _loadStatus = value; } }

        /// <summary>
        /// 批注统计
        /// </summary>
        public System.Data.DataTable ModelPinStatisTable { get; set; }

        #endregion UI绑定属性

        #region 内部变化事件

        /// <summary>
        /// 方法不会做为重写对象使用，做为方法运行之前的扩展信息准备工作。
        /// </summary>
        protected virtual void InitExtendArgs(object arg1, object arg2, object arg3)
        {
        }

        /// <summary>
        /// 加载模型数据库连接之后扩展信息加载
        /// </summary>
        protected virtual void InitModelCtxExtend()
        { }

        /// <summary>
        /// Runs at the end of InitOperContext, after the bindable lists are filled.
        /// </summary>
        protected virtual void InitOperCtxExtend()
        { }

        /// <summary>
        /// Called after BeforeLoad, either from StartLoadProcess or from the HoopsStarted handler;
        /// the base does nothing, and a load that is not from cache finishes only when the view
        /// raises HoopsLoadDataCompleted.
        /// </summary>
        protected virtual void LoadComponent()
        { }

        #endregion 内部变化事件

        /// <summary>
        /// Runs just before LoadComponent, and before a load from cache is finished.
        /// </summary>
        protected virtual void BeforeLoad()
        {
            (_view as IHoopsContainer).BeforeLoad();
        }

        #region 加载流程方法

        /// <summary>
        /// 模型加载之后的工作，构件过滤之前， 在模型数据加载后开始，相关方法重写并在最后调用基类方法， 通常用于向hoops视图绘制构件渲染之前进行的操作工作。
        /// </summary>
        protected virtual void AfterLoad()
        {
            (_view as IHoopsContainer).AfterLoad();
        }

        /// <summary>
        /// Cache-path counterpart of AfterLoad; the base notifies the view through the same
        /// AfterLoad call.
        /// </summary>
        protected virtual void AfterCacheLoad()
        {
            (_view as IHoopsContainer).AfterLoad();
        }

        /// <summary>
        /// 试图加载的过程方法， 从这里开始LoadComponent操作并自动接收消息事件完成模型加载的大致步骤， 同时可以重写子类方法，并在最后添加基类方法的调用，用于实现视图渲染的特殊步骤。同时运行方法
        /// </summary>
        /// <returns></returns>
        protected virtual bool PreviewLoading(int? ver, int curSubProjectSeq, int floorid)
        {
            // A false result makes Load reset the status to None and return before any database is
            // opened.
            return (_view as IHoopsContainer).PreviewLoading(ver, curSubProjectSeq, floorid);
        }

        /// <summary>
        /// Resets the status so a new Load is accepted again, then hands the exception to the view.
        /// </summary>
        protected void ProcException(Exception ex)
        {
            _loadStatus = (int)HoopViewLoadStatus.None;
            (_view as IHoopsContainer).ProcLoadException(ex);
        }

        /// <summary>
        /// Off the cache path there are three outcomes: a started control is restarted or reloaded
        /// in place, and an unstarted one is started so the load continues in the HoopsStarted
        /// handler.
        /// </summary>
        protected void StartLoadProcess()
        {
            try
            {
                if (this.IsUseHoopsCtrlCache)
                {
                    LoadHoopCtrlCacheProcess();
                }
                else
                {
                    if ((_view as IHoopsContainer).IsStarted)
                    {
                        if (this.IsReStartLoad)
                        {
                            (_view as IHoopsContainer).ReStartHoops();
                        }
                        else
                        {
                            // Reloading into the running control skips StartHoops, so BeforeLoad
                            // and LoadComponent run here instead of in the HoopsStarted handler.
                            BeforeLoad();
                            //重载数据模式
                            LoadComponent();
                        }
                    }
                    else
                    {
                        (_view as IHoopsContainer).StartHoops();
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are reported to the view and logged, not rethrown.
                ProcException(ex);
                PmLog.Instance.Error(typeof(HoopsBaseViewModel), "Hoops加载出错: " + ex.Message);
            }
        }

        /// <summary>
        /// If a control is stored for the subproject, it is restored and the load finishes at once
        /// as a cache load; otherwise LoadHoopsCtrlCache is still called, but FinishLoadProcess is
        /// not called here.
        /// </summary>
        protected void LoadHoopCtrlCacheProcess()
        {
            // 删除HoopsCtrl缓存
            if (_isNeedPreProcess)
                (this._view as IHoopsCache).RemoveHoopsCtrlCache(this.CurSubProjectSeq);

            if ((_view as IHoopsCache).CheckHoopsCtrl(this.CurSubProjectSeq))
            {
                (_view as IHoopsCache).LoadHoopsCtrlCache(this.CurSubProjectSeq);
                BeforeLoad();
                FinishLoadProcess(true);
            }
            else
            {
                (_view as IHoopsCache).LoadHoopsCtrlCache(this.CurSubProjectSeq);
            }
        }

        /// <summary>
        /// Marks the view Loaded before the after-load hooks run, so an exception in them drops the
        /// status back to None through ProcException.
        /// </summary>
        protected void FinishLoadProcess(bool isLoadCache)
        {
            if (_isNeedPreProcess)
            {
                _isNeedPreProcess = false;
            }
            _loadStatus = (int)HoopViewLoadStatus.Loaded;
            (_view as IHoopsContainer).LoadStatus = _loadStatus;
            try
            {
                if (!isLoadCache)
                {
                    AfterLoad();
                }
                else
                {
                    AfterCacheLoad();
                }
                UpdateView();
                // Relies on the stopwatch that Load created.
                stop.Stop();
                PmLog.Instance.Info(typeof(HoopsBaseViewModel), "Hoops加载用时: " + stop.Elapsed.ToString());
            }
            catch (Exception ex)
            {
                ProcException(ex);
                PmLog.Instance.Error(typeof(HoopsBaseViewModel), "Hoops加载出错: " + ex.Message);
            }
        }

        /// <summary>
        /// Continues a load begun by StartHoops; the IsStarted flag set here lets a later
        /// StartLoadProcess reload into the running control.
        /// </summary>
        private void HoopsBaseViewModel_HoopsStarted(object sender, EventArgs e)
        {
            (_view as IHoopsContainer).IsStarted = true;
            if (_loadStatus == (int)HoopViewLoadStatus.Loading)
            {
                BeforeLoad();
                //重载数据模式
                LoadComponent();
            }
        }

        /// <summary>
        /// A newly created control is started only while a load is pending.
        /// </summary>
        private void HoopsBaseViewModel_HoopsCtrlCtreated(object sender, EventArgs e)
        {
            if (_loadStatus == (int)HoopViewLoadStatus.Loading)
            {
                (_view as IHoopsContainer).StartHoops();
            }
        }

        /// <summary>
        /// Always finishes as a load that is not from cache.
        /// </summary>
        private void HoopsBaseViewModel_HoopsLoadDataCompleted(object sender, EventArgs e)
        {
            FinishLoadProcess(false);
        }

        private void HoopsBaseViewModel_HoopsClosed(object sender, HoopsViewBaseEventArgs e)
        {
            (_view as IHoopsContainer).HoopsClosed -= HoopsBaseViewModel_HoopsClosed;
            if (_loadStatus == (int)HoopViewLoadStatus.Loading)
                (_view as IHoopsContainer).StartHoops();
        }

        /// <summary>
        /// Only resets the status; it does not call the view's ProcLoadException.
        /// </summary>
        private void HoopsBaseViewModel_HoopsException(object sender, HoopsViewBaseEventArgs e)
        {
            _loadStatus = (int)HoopViewLoadStatus.None;
        }

        #endregion 加载流程方法

        #region 可视化筛选显示部分方法

        /// <summary>
        /// 具体专业-》构建类型
        /// </summary>
        public void FilterHoopsEntShow()
        {
            try
            {
                // Only checked entries count; an empty selection passes an empty list on.
                var comtypeitems = (from item in this.CurShowComTypes where item.Checked select item.ItemID).ToList();
                var floorsitems = (from item in this.CurShowFloors where item.Checked select item.ItemID).ToList();

                FilterHoopsEntShow(comtypeitems, floorsitems);
                // Axis and work-segment overlays are redrawn to match the new floor selection.
                ShowAxisAndWorkSegment();
            }
            catch (Exception ex)
            {
                // Errors are logged and swallowed.
                PmLog.Instance.Error(typeof(HoopsBaseViewModel), "Hoops筛选出错: " + ex.Message);
            }
        }

        /// <summary>
        /// 扩充筛选方法， 过滤机制不支持其它构件类型的过滤因此不能选择的条件设置提前到外部操作
        /// </summary>
        /// <param name="comtypes"></param>
        protected virtual void FilterHoopsEntShow(List<int> comtypes, List<int> floors)
        {
            // Each floor ID f becomes f * _FloorMark, plus a segment part when work segments are
            // processed; the view receives these codes, not raw floor IDs.
            var newfloors = new List<int>();

            if (_IsNeedProcessWorkSegment)
            {
                if (CurShowWorkSegments != null && CurShowWorkSegments.Count() > 0)
                {
                    //选择机构之后只处理机构的数据
                    var worksegs = CurShowWorkSegments.Where(item => item.ParentType > 0 && item.Checked).ToList();
                    // Only checked segments with ParentType above 0 are used, and each one is
                    // paired with each selected floor.
                    worksegs.ForEach(item =>
                    {
                        floors.ForEach(f =>
                        {
                            if (item.ItemName == "未分区")
                            {
                                // With a _FloorMark of 1000000, floor 3 and ParentType 2 give 3 *
                                // 1000000 + 2000000 / 10000 = 3000200; integer division drops any
                                // remainder.
                                newfloors.Add(f * _FloorMark + (item.ParentType * _FloorMark) / 10000);
                            }
                            else
                            {
                                // A named segment also adds the ID of the matching basement
                                // entity, so an ID of 5 turns the example above into 3000205; when
                                // the service finds none, that pair is left out.
                                var basement = _service.GetBasementEnt(f, item.ParentType, item.ItemName);
                                if (basement != null)
                                    newfloors.Add(f * _FloorMark + (item.ParentType * _FloorMark) / 10000 + basement.ID);
                            }
                        });
                    });

                    //加入地上的构件
                    if (CurMajorItem?.ItemID == 0)
                    {
                        // For the major with ItemID 0, the plain codes f * _FloorMark are added as
                        // well as the segment codes.
                        floors.ForEach(f =>
                        {
                            newfloors.Add(f * _FloorMark);
                        });
                    }
                }
                else
                {  //处理没有工况数据的情况
                    // Without segment items, only plain codes are sent.
                    floors.ForEach(f =>
                    {
                        newfloors.Add(f * _FloorMark);
                    });
                }
            }
            else
            {
                floors.ForEach(f =>
                {
                    newfloors.Add(f * _FloorMark);
                });
            }

            (_view as IHoopsContainer).FilterHoops(comtypes.Count, comtypes, newfloors.Count, newfloors, 1);
        }

        #endregion 可视化筛选显示部分方法

        #region 界面扩展部分方法

        //可重写的方法
        public virtual void LoadedView(UserControl view)
        {
            // The first three handlers are removed before being added, so repeat calls do not
            // subscribe them twice; this must run before Load, which uses _view.
            if (view != null)
            {
                this._view = view;
                (_view as IHoopsContainer).HoopsStarted -= HoopsBaseViewModel_HoopsStarted;
                (_view as IHoopsContainer).HoopsLoadDataCompleted -= HoopsBaseViewModel_HoopsLoadDataCompleted;
                (_view as IHoopsContainer).HoopsCtrlCtreated -= HoopsBaseViewModel_HoopsCtrlCtreated;
                (_view as IHoopsContainer).HoopsStarted += HoopsBaseViewModel_HoopsStarted;
                (_view as IHoopsContainer).HoopsLoadDataCompleted += HoopsBaseViewModel_HoopsLoadDataCompleted;
                (_view as IHoopsContainer).HoopsCtrlCtreated += HoopsBaseViewModel_HoopsCtrlCtreated;
                (_view as IHoopsContainer).HoopsException += HoopsBaseViewModel_HoopsException;
            }
        }

        /// <summary>
        /// Detaches the started, data-completed and control-created handlers; _view stays set.
        /// </summary>
        public virtual void UnloadView()
        {
            if (this._view != null)
            {
                (_view as IHoopsContainer).HoopsStarted -= HoopsBaseViewModel_HoopsStarted;
                (_view as IHoopsContainer).HoopsLoadDataCompleted -= HoopsBaseViewModel_HoopsLoadDataCompleted;
                (_view as IHoopsContainer).HoopsCtrlCtreated -= HoopsBaseViewModel_HoopsCtrlCtreated;
            }
        }

        /// <summary>
        /// Component types, work segments and floors depend on the major, so all are fetched again
        /// and the filter is rerun; CurMajorItem must be set.
        /// </summary>
        public virtual void ChangedMajor()
        {
            _curMarjor = (MajorType)CurMajorItem.ItemID;
            CurShowComTypes = _service.GetShowComTypesByMajorType(_curMarjor);
            CurShowWorkSegments = _service.GetShowWorkSegmentsByMajorType(_curMarjor);

            // Empties the old list object before the reference is replaced, so any other holder of
            // that list sees it empty.
            CurShowFloors.Clear();
            CurShowFloors = _service.GetShowFloors();

            this.RaisePropertiesChanged();
            FilterHoopsEntShow();
        }

        /// <summary>
        /// Stores the mode from the selected item's ID and reapplies the filter.
        /// </summary>
        public virtual void ChangedShowDateMode()
        {
            _curShowDateType = (ShowDateModeType)CurShowDateModeTypeItem.ItemID;
            FilterHoopsEntShow();
        }

        public virtual void FullScreen(bool isFullScreen)
        {
            if (isFullScreen)
            {
                (_view as IHoopsContainer).GoFullScreen();
            }
            else
            {
                (_view as IHoopsContainer).ExitFullScreen();
            }
        }

        /// <summary>
        /// Opens a modal settings window owned by the Window kept in the Hoops control's Tag;
        /// _displayservice is created in InitOperContext, so this needs a prior Load.
        /// </summary>
        public virtual void ShowDisplaySettingWnd()
        {
            var wnd = new HoopsDisplaySettingWnd(
                this._displayservice,
                this.CurShowFloors,
                this.CurShowWorkSegments,
                (this._view as IHoopsContainer).GetHoopsCtrl());
            wnd.Owner = (this._view as IHoopsContainer).GetHoopsCtrl().Tag as Window;
            wnd.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            wnd.ShowDialog();
        }

        /// <summary>
        /// Reloads the cloud pins and their statistics from the service before the control draws
        /// labels, then refreshes the bindings.
        /// </summary>
        public void ShowLabels()
        {
            ShowCloudModelPins = GetCloudModelPins();

            ModelPinStatisTable = GetModelPinStatis();

            (_view as IHoopsContainer).GetHoopsCtrl().ShowLabels();
            this.RaisePropertiesChanged();
        }

        /// <summary>
        /// Does nothing when there is no service.
        /// </summary>
        public void SaveModelPins(List<ModelPinInfo> ModelPins, int updateMode)
        {
            if (_service != null)
            {
                _service.SaveModelPins(ModelPins, updateMode);
            }
        }

        /// <summary>
        /// Returns an empty list when there is no service.
        /// </summary>
        public List<ModelPinInfo> GetModelPins()
        {
            if (_service != null)
            {
                return _service.GetModelPins();
            }
            return new List<ModelPinInfo>();
        }

        public List<ModelPinInfo> GetCloudModelPins()
        {
            if (_service != null)
            {
                return _service.GetCloudModelPins();
            }
            return new List<ModelPinInfo>();
        }

        /// <summary>
        /// ItemID 0 shows all pins, 1 shows types 1 and 3, and 2 shows types 2 and 4; any other ID
        /// leaves the list unchanged but still raises change notification.
        /// </summary>
        public virtual void ChangeModelPinType()
        {
            switch (CurModelPinType.ItemID)
            {
                case 0:
                    ShowCloudModelPins = _service.CloudModelPins.ToList();
                    break;

                case 1:
                    ShowCloudModelPins = _service.CloudModelPins.Where(item => item.ModelPinType == 1 || item.ModelPinType == 3).ToList();
                    break;

                case 2:
                    ShowCloudModelPins = _service.CloudModelPins.Where(item => item.ModelPinType == 2 || item.ModelPinType == 4).ToList();
                    break;
            }
            this.RaisePropertiesChanged();
        }

        /// <summary>
        /// Passes the handle lookup straight to the service.
        /// </summary>
        public int GetObjIdByHandle(int comID, string handle)
        {
            return _service.GetObjByHandle(comID, handle);
        }

        /// <summary>
        /// Unlike the list getters, this returns null when there is no service.
        /// </summary>
        public System.Data.DataTable GetModelPinStatis()
        {
            if (_service != null)
            {
                return _service.GetModelPinStatis();
            }
            return null;
        }

        /// <summary>
        /// The viewport name goes unchanged to the control.
        /// </summary>
        public virtual void OperViewPort(string viewport)
        {
            (_view as IHoopsContainer).GetHoopsCtrl().ControlViewPort(viewport);
        }

        #endregion 界面扩展部分方法

        #region 模型加载部分方法

        /// <summary>
        /// 模型数据加载部分
        /// </summary>
        protected void InitModelContext(int? ver, int curSubProjectSeq, List<ItemObject> subProjects, string modelDbFile, string businessDb, int floorid, int loadType, object arg1 = null, object arg2 = null, object arg3 = null)
        {
            _ver = ver;
            _curSubProjectSeq = curSubProjectSeq;
            _loadMethodType = loadType;
            CurShowSubProjects = subProjects;
            _floorid = floorid;

            _modelDbPath = modelDbFile;
            _businessDbPath = businessDb;

            // Side databases sit next to the model file: model.db gives model.db.cache and
            // model.db.slave.
            _extendDbPath = modelDbFile + ".cache";
            _slaveDbPath = modelDbFile + ".slave";

            // The service reports by ref whether the cache must be rebuilt and whether work
            // segments need processing.
            _service.InitDataBase(_curSubProjectSeq, loadType, _modelDbPath, _businessDbPath, _extendDbPath, _slaveDbPath, ref _isNeedPreProcess, ref _IsNeedProcessWorkSegment);

            // The floor-code multiplier comes from the data and replaces the 1000000 default
            // before any filtering.
            _FloorMark = _service.GetBasementEntIDScope();

            // With no version given, the highest one in the database is used.
            if (!_ver.HasValue)
            {
                _ver = _service.GetMaxVer();
            }

            // The hooks run last, once the paths, flags and version are known.
            InitExtendArgs(arg1, arg2, arg3);
            InitModelCtxExtend();
        }

        /// <summary>
        /// 模型操作上下文部分
        /// </summary>
        protected void InitOperContext()
        {
            _service.InitOperData(_modelDbPath);

            // The display-settings service works on the model database and its folder.
            _displayservice = new HoopsDisplaySettingService(_modelDbPath, Path.GetDirectoryName(_modelDbPath));

            CurShowMajors = _service.ShowMajors.ToList();

            // Defaults to All; with exactly one major that one is used, otherwise the item whose
            // ID equals All.
            _curMarjor = MajorType.All;
            if (CurShowMajors != null && CurShowMajors.Count() > 0)
            {
                CurMajorItem = CurShowMajors.Count() == 1 ? CurShowMajors[0] : CurShowMajors.FirstOrDefault(item => item.ItemID == (int)_curMarjor);
                _curMarjor = (MajorType)CurMajorItem.ItemID;
            }
            else
            {
                // With no majors, CurMajorItem is cleared and the lists are fetched for All.
                CurMajorItem = null;
            }

            CurShowComTypes = _service.GetShowComTypesByMajorType(_curMarjor);
            CurShowWorkSegments = _service.GetShowWorkSegmentsByMajorType(_curMarjor);
            CurShowFloors = _service.GetShowFloors();

            // The values -1 and -2 leave CurShowFloorItem as it was.
            if (_floorid != -1 && _floorid != -2)
            {
                CurShowFloorItem = CurShowFloors.FirstOrDefault(item => item.ItemID == _floorid);
            }

            if (CurShowSubProjects != null)
            {
                // Selects the subproject item matching the sequence given to Load, or null if none
                // matches.
                CurSubProjectItem = CurShowSubProjects.FirstOrDefault(item => item.ItemID == this.CurSubProjectSeq);
            }

            _curShowDateType = ShowDateModeType.全部;
            // Resets the date mode to 全部 and selects the item with ID 0.
            CurShowDateModeTypeItem = CurShowDateModeTypes.SingleOrDefault(item => item.ItemID == 0);

            InitOperCtxExtend();
        }

        #endregion 模型加载部分方法

        #region 用户交互

        /// <summary>
        /// 加载模型
        /// </summary>
        public void Load(int? ver, int curSubProjectSeq, List<ItemObject> subProjects, string modelDb, string businessDb, int floorid, int loadType, object arg1 = null, object arg2 = null, object arg3 = null)
        {
            // Check and set happen under the lock: a call arriving while a load is running returns
            // at once without effect.
            lock (lockobj)
            {
                if (_loadStatus == (int)HoopViewLoadStatus.Loading)
                {
                    return;
                }
                _loadStatus = (int)HoopViewLoadStatus.Loading;
            }

            (_view as IHoopsContainer).LoadStatus = _loadStatus;

            // Timing starts before PreviewLoading, so it covers the whole load up to
            // FinishLoadProcess.
            stop = new Stopwatch();
            stop.Start();

            if (!PreviewLoading(ver, curSubProjectSeq, floorid))
            {
                _loadStatus = (int)HoopViewLoadStatus.None;
                (_view as IHoopsContainer).LoadStatus = _loadStatus;
                return;
            }

            // A failure while opening data resets the status and returns, so StartLoadProcess runs
            // only with a fully initialised context.
            try
            {
                InitModelContext(ver, curSubProjectSeq, subProjects, modelDb, businessDb, floorid, loadType, arg1, arg2, arg3);
                InitOperContext();
            }
            catch (Exception ex)
            {
                ProcException(ex);
                PmLog.Instance.Error(typeof(HoopsBaseViewModel), "Hoops加载出错: " + ex.Message);
                return;
            }

            // From here the load may finish at once on a cache hit, or later through the view's
            // events.
            StartLoadProcess();
        }

        #endregion 用户交互

        #region 界面辅助方法

        /// <summary>
        /// 更新当前界面
        /// </summary>
        protected void UpdateView()
        {
            // Called with no arguments, RaisePropertiesChanged notifies bindings of all
            // properties.
            this.RaisePropertiesChanged();
        }

        /// <summary>
        /// Runs only when there is a view with a Hoops control and ShowSettingBtn is on.
        /// </summary>
        protected void ShowAxisAndWorkSegment()
        {
            if (_view != null && (_view as IHoopsContainer).GetHoopsCtrl() != null && ShowSettingBtn)
            {
                // Stays -1 when no floor is checked.
                int floorId = -1;
                if (CurShowFloors != null && CurShowFloors.Count() > 0 && CurShowFloors.Where(item => item.Checked).Count() > 0)
                {
                    // Takes the smallest ShowID among checked floors: checked floors with ShowID 4
                    // and 2 give 2, and the first floor with ShowID 2 supplies the ID; each
                    // floor's Tag must be a ModelFloor.
                    var minShowID = CurShowFloors.Where(item => item.Checked).Min(item => (item.Tag as ModelFloor).ShowID);
                    floorId = CurShowFloors.First(item => (item.Tag as ModelFloor).ShowID == minShowID).ItemID;
                }
                // The names of the checked work segments go with the floor to the overlay drawing.
                HoopsDisplaySettingViewModel.ShowWorksegAndAxis(
                                (_view as IHoopsContainer).GetHoopsCtrl(),
                                _displayservice,
                                floorId,
                                CurShowWorkSegments.Where(item => item.Checked).Select(item => item.ItemName).ToList());
            }
        }

        /// <summary>
        /// Returns an empty list when there is no service.
        /// </summary>
        public List<Tuple<string, string, string>> GetEntObjAttrs(int objid)
        {
            if (_service != null)
            {
                return _service.GetEntObjAttrs(objid);
            }
            return new List<Tuple<string, string, string>>();
        }

        #endregion 界面辅助方法
    }
}
