/*
 * Drives an external HOOPS graphics engine through a HoopsController, using SQLite model data, and
 * handles the load, preprocess and filter steps for it. Load takes a static lock and refuses to
 * run while a load is in progress. It then calls InitArgs to open helpers for the model database,
 * an optional business database and a ".slave" preprocessing file. StartLoad then either starts
 * the engine, whose ready event re-enters StartLoad, or preprocesses the model, or loads the
 * graph. Preprocessing and graph loading run on background tasks, and UI work is sent through the
 * dispatcher. _hoopsLoading and _hoopsStatus are shared by these threads. Filtering and
 * highlighting pack floor, major and work-segment numbers into single integers scaled by
 * FLOORMASK.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Mvvm;
using DevExpress.Mvvm.POCO;
using DevExpress.Xpf.Ribbon;
using DevExpress.Xpf.Ribbon.Customization;
using VeldeVo.TORMEZO.Old.Controls;
using VeldeVo.TORMEZO.Old.Data;
using VeldeVo.TORMEZO.Old.HoopsShow.Common;
using VeldeVo.TORMEZO.Old.HoopsShow.Model;
using VeldeVo.TORMEZO.Old.HoopsShow.Operators;
using VeldeVo.TORMEZO.Old.HoopsShow.Views;
using VeldeVo.TORMEZO.Old.HoopsShow.WinMessages;
using VeldeVo.Log;

namespace VeldeVo.TORMEZO.Old.HoopsShow.ViewModels
{
    /// <summary>
    /// Base view model for the HOOPS view; the constructor is protected, so only derived classes
    /// can create it.
    /// </summary>
    public class HoopsBaseViewModel
    {
        #region 服务
        /// <summary>
        /// Created in the constructor and never replaced, so every event subscription made there
        /// stays attached for the life of the view model.
        /// </summary>
        protected HoopsController _controller;
        protected string _businessDbPath;
        protected object _arg1;
        protected object _arg2;
        protected object _arg3;

        protected ComponentService _componentService;
        /// <summary>
        /// Both screen services and the message box are looked up through DevExpress.Mvvm service
        /// resolution each time the property is read, the first two by key name.
        /// </summary>
        protected ISplashScreenService SplashScreenService { get { return this.GetService<ISplashScreenService>("SplashScreenService"); } }
        protected ISplashScreenService LoadingScreenService { get { return this.GetService<ISplashScreenService>("LoadingView"); } }
        protected virtual IMessageBoxService MessageBoxService { get { return this.GetService<IMessageBoxService>(); } }
        #endregion
        #region 局部变量
        /// <summary>
        /// Host element handed to the controller when the engine is started; StartHoops passes it
        /// as the layout the engine window attaches to.
        /// </summary>
        protected FrameworkElement _parentLayout;
        protected Window _parentWindow;
        protected string _modelDbPath = string.Empty;
        protected DbHelper _modelDbHelper = null;
        protected DbHelper _businessDbHelper = null;
        protected string _slaveDbPath = string.Empty;
        protected DbHelper _slaveDbHelper = null;
        /// <summary>
        /// Re-entry guard for Load: set before any work starts and cleared on every failure path
        /// below and in the LoadGraph continuation, so a path that leaves it true blocks all later
        /// Load calls.
        /// </summary>
        protected bool _hoopsLoading = false;

        /// <summary>
        /// Optional data version passed to preprocessing; ReadAppId sets it to 0 for BIM5D files
        /// when no value was given.
        /// </summary>
        protected int? _ver = null;
        protected string _modelVersion = "";

        /// <summary>
        /// When true, FilterHoopsShow emits both a positive and a negative ID per entry in ShowAll
        /// mode and only the positive one in ShowOnDate mode; when false, it emits only the
        /// positive ID whatever the mode.
        /// </summary>
        protected bool _isNeedProcessShowMode = false;
        /// <summary>
        /// 属性菜单显示 true显示 false隐藏
        /// </summary>
        private bool _isShowPropertyMenu = true;
        /// <summary>
        /// 写实菜单显示 true显示 false隐藏 
        /// </summary>
        private bool _isShowDatumMenu = true;
        /// <summary>
        /// 成本菜单显示 true显示 false隐藏
        /// </summary>
        private bool _isShowCostMenu = true;

        /// <summary>
        /// Copied from Load's isNeedReprocess argument; StartLoad reprocesses even an existing
        /// slave file while this is true.
        /// </summary>
        protected bool _isNeedReProcess = false;
        protected string _ReProcResTempPath = null;
        /// <summary>
        /// Static, so every instance shares it. InitArgs overwrites it from the model database and
        /// pushes it into the controller. IDs are packed as floor * FLOORMASK + major * FLOORMASK /
        /// 100 + segment; with 100000, floor 3, major 2 and segment 7 give 302007. The arithmetic
        /// is plain int.
        /// </summary>
        public static int FLOORMASK = 100000;
        /// <summary>
        /// Switches preprocessing, filtering and highlighting between plain floor IDs and IDs that
        /// also encode major type and work segment.
        /// </summary>
        protected bool _isNeedProcessWorksegment = false;
        protected AppTypeDef _appId = AppTypeDef.BIM5D;
        /// <summary>
        /// Static, so Load calls on all instances are serialized, but only for the synchronous
        /// part; background work outlives the lock.
        /// </summary>
        private static object lockobj = new object();
        //-1:表示Hoops未创建，0:表示Hoops空闲，1：表示hoops正在正在加载，2：表示Hoops加载完成
        protected int _hoopsStatus = (int)LoadState.Close;
        protected bool _isHoopsFirstLoad = true;

        /// <summary>
        /// These three lists are cleared and refilled together by GetMajorType in InitArgs;
        /// GetComponentType reads all three to build the component list for one major.
        /// </summary>
        protected List<ItemObject> _showMajorTypes;
        protected List<ItemObject> _currShowComType;
        protected List<ItemObject> _showComCategory;
        protected List<ItemObject> _showComTypes;
        //分部列表
        protected List<ItemObject> _worksegments = new List<ItemObject>();
        /// <summary>
        /// Subset of Worksegments for the current major, rebuilt by InitLoadOpr and ChangedMarjors.
        /// </summary>
        protected List<ItemObject> _showWorksegments = new List<ItemObject>();
        protected List<ItemObject> _floors;

        /// <summary>
        /// Setting Floors, Worksegments, ShowWorksegments or CurrShowComTypes raises a change
        /// notification; ShowMajorTypes below does not.
        /// </summary>
        public List<ItemObject> Floors
        {
            get { return _floors; }
            set { _floors = value; this.RaisePropertyChanged(x => x.Floors); }
        }
        public List<ItemObject> Worksegments
        {
            get { return _worksegments; }
            set { _worksegments = value; this.RaisePropertyChanged(x => x.Worksegments); }
        }
        public List<ItemObject> ShowWorksegments
        {
            get { return _showWorksegments; }
            set { _showWorksegments = value; this.RaisePropertyChanged(x => x.ShowWorksegments); }
        }
        public List<ItemObject> ShowMajorTypes
        {
            get { return _showMajorTypes; }
            set { _showMajorTypes = value; }
        }
        public List<ItemObject> CurrShowComTypes
        {
            get { return _currShowComType; }
            set { _currShowComType = value; this.RaisePropertyChanged(x => x.CurrShowComTypes); }
        }
        /// <summary>
        /// Set by InitArgs from Load's arguments; null with IsShowProjectList false when no sub
        /// projects were passed.
        /// </summary>
        public List<ItemObject> SubProjects { get; protected set; }
        public ItemObject CurSubProject
        {
            get;
            private set;
        }
        public int CurSubProjectSeq
        {
            get;
            private set;
        }
        public bool IsShowProjectList { get; set; }
        #endregion
        #region 属性和事件
        public event EventHandler<EventArgs> OnBeforeHoopsLoad;
        public event EventHandler<EventArgs> OnEndHoopsLoad;

        public bool ShowFullScreenBtn { get; set; } = true;

        public bool ShowSettingBtn { get; set; } = true;

        public virtual string HoopsInfo { get; set; }
        public string HoopsPos
        {
            get { return _controller.HoopsPos; }
        }
        public HoopsDisplaySettingService DispalySettingService
        {
            get { return _dispalySettingService; }
            set { _dispalySettingService = value; }
        }
        public HoopsController HoopsCtrl
        {
            get { return _controller; }
        }
        /// <summary>
        /// Static and replaced by each ShowSetting call, so it refers to the most recently created
        /// settings dialog.
        /// </summary>
        public static Window _displaySettingWindow;
        /// <summary>
        /// Static and recreated by every constructor, so all instances use the loading window of
        /// the most recently constructed one.
        /// </summary>
        protected static LoadingWndService _loadingWndService;
        private HoopsDisplaySettingService _dispalySettingService;
        /// <summary>
        /// Changed only by assignment from callers; FilterHoopsShow takes its mode as an argument
        /// rather than reading this field.
        /// </summary>
        protected ShowModeType _showMode = ShowModeType.ShowAll;
        public ShowModeType CurShowMode
        {
            get { return _showMode; }
            set { _showMode = value; }
        }
        /// <summary>
        /// Reset to All by InitArgs and then narrowed to the chosen major item; InitLoadOpr and
        /// ChangedMarjors branch on it.
        /// </summary>
        protected MajorType _curMarjor = MajorType.All;
        public MajorType CurMajor
        {
            get { return _curMarjor; }
            set { _curMarjor = value; }
        }
        public ItemObject CurMajorItem { get; set; }
        protected bool isMajorTypeChanged = false;
        #endregion
        #region 构造函数
        /// <summary>
        /// Wires the controller's ready, divide-end and progress events and this class's own
        /// before/after load events, then creates the empty lists. The loading window service is
        /// created last because its comment requires it.
        /// </summary>
        protected HoopsBaseViewModel()
        {
            _controller = new HoopsController();
            _controller.OnHoopsReady += HoopsReady;
            _controller.OnHoopsDivideEnd += HoopsDivideEnd;
            _controller.OnHoopsLoading += _controller_OnHoopsLoading;
            OnBeforeHoopsLoad += HoopsBaseViewModel_OnBeforeHoopsLoad;
            OnEndHoopsLoad += HoopsBaseViewModel_OnEndHoopsLoad;
            this._floors = new List<ItemObject>();
            this._showComCategory = new List<ItemObject>();
            this._showMajorTypes = new List<ItemObject>();
            this._showComTypes = new List<ItemObject>();
            _componentService = new ComponentService();
            //为了统一后边的调用方式，必须把LoadingWndService放在后面初始化
            _loadingWndService = LoadingWndService.Create(this);
        }
        /// <summary>
        /// Raised from LoadGraph just before the background load starts, so the loading window
        /// appears over _parentWindow first.
        /// </summary>
        private void HoopsBaseViewModel_OnBeforeHoopsLoad(object sender, EventArgs e)
        {
            _loadingWndService.Show(_parentWindow, "开始加载");
        }

        /// <summary>
        /// Refreshes every bound property after a load, then hides the loading window.
        /// </summary>
        private void HoopsBaseViewModel_OnEndHoopsLoad(object sender, EventArgs e)
        {
            this.RaisePropertiesChanged();
            _loadingWndService.Hide();
        }

        /// <summary>
        /// Dispatcher.Invoke moves the progress update onto the UI thread and blocks the caller
        /// until it has run.
        /// </summary>
        private void _controller_OnHoopsLoading(object sender, HoopsLoadingProgressEventArgs e)
        {
            Application.Current.Dispatcher.Invoke(() =>
            {
                _loadingWndService.SetProgress(e.CurProgress, e.MaxProgress, e.Text);
            });
        }

        /// <summary>
        /// Continues the pipeline after the controller reports that division has ended. Results are
        /// saved into the slave database on a background task, and then, on the UI thread, the view
        /// either cleans up or loads the graph.
        /// </summary>
        private void HoopsDivideEnd(object sender, EventArgs e)
        {
            if (!_controller.IsHoopsStarted)
            {
                return;
            }
            // Resets the bar to 0 of 100 because SavePreProcResult reports its own progress
            // through the callback below.
            _loadingWndService.SetProgress(0, 100, "保存分析后的数据");
            //此处需要保存预处理结果到临时心新文件中
            Task.Factory.StartNew(() =>
            {
                // Only the model and business helpers are needed here; the slave helper is
                // produced by SavePreProcResult.
                WorkSegmentService workService = new WorkSegmentService(_modelDbHelper,_businessDbHelper);
                // The slave file is created from Config/Template.db in the application folder only
                // when absent; PreProcessData normally has created it already.
                if (!File.Exists(_slaveDbPath))
                {
                    File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Config", "Template.db"), _slaveDbPath);
                }
                // Stores the returned helper so the success branch below can test it and LoadGraph
                // can use it. The callback reports (done, total) through the dispatcher.
                _slaveDbHelper = workService.SavePreProcResult(_slaveDbPath,
                    _modelDbPath, _floors, _isNeedProcessWorksegment, (len, totalLen) =>
                    {
                        Application.Current.Dispatcher.Invoke(() =>
                        {
                            _loadingWndService.SetProgress(len, totalLen, "");
                        });
                    });
                // Runs after the results are saved and uses the same model path.
                workService.ExportTextrueInfo(_modelDbPath);
            }).ContinueWith(task =>
            {
                // ContinueWith does not target the UI thread, so all window and Load work is sent
                // through the dispatcher.
                Application.Current.Dispatcher.Invoke(() =>
                {
                    _loadingWndService.Hide();
                    // On failure the partly written slave file is deleted so that the next
                    // StartLoad preprocesses again instead of loading it.
                    if (task.IsFaulted)
                    {
                        _hoopsLoading = false;
                        if (File.Exists(_slaveDbPath))
                        {
                            File.Delete(_slaveDbPath);
                        }

                        PmLog.Instance.Error(
                            typeof(HoopsBaseViewModel),
                            task.Exception.InnerException);
                    }
                    else
                    {
                        // Load runs only when SavePreProcResult returned a helper; otherwise the
                        // continuation just hides the window.
                        if (_slaveDbHelper != null)
                        {
                            Load();
                        }
                    }
                });
            });
        }
        #endregion
        #region Public方法
        /// <summary>
        /// Forwards the flag unchanged to the controller.
        /// </summary>
        public void SetHoopsEnable(bool isabled)
        {
            _controller.SetHoopsEnable(isabled);
        }
        /// <summary>
        /// 切换子项目
        /// </summary>
        /// <param name="subProject"></param>
        public void ChangeSubProject(ItemObject subProject)
        {
            // Only records the new sub project and broadcasts it with the DevExpress Messenger; it
            // does not reload the model, and CurSubProjectSeq keeps its old value.
            this.CurSubProject = subProject;
            HoopsSubProjectChangedMessage message = new HoopsSubProjectChangedMessage();
            message.CurSubProject = subProject;
            Messenger.Default.Send(message);
        }
        //传递预处理验证的数据
        protected void PreProcessData(int? ver)
        {
            // Clears whatever the engine is showing before preprocessing, then shows the loading
            // window and sends a toolbar message with Operator 1 before any background work
            // starts.
            if (_controller != null)
            {
                _controller.ClearAll();
            }
            _loadingWndService.Show(_parentWindow, "正在进行模型分析");

            Messenger.Default.Send(new HoopsViewShowToolbarWndMessage
            {
                Operator = 1,
            });

            // The steps below run on a background task. UI changes go through Dispatcher.Invoke,
            // and every failure exit resets _hoopsLoading.
            Task.Factory.StartNew(() =>
            {
                try
                {
                    // Stays false unless divide components are actually sent, so an empty floor
                    // list falls through to the failure branch.
                    bool? isSendDivideComponentsOk = false;
                    // A stale slave file is always deleted and replaced by a fresh copy of the
                    // template, so preprocessing always starts from an empty result file.
                    if (File.Exists(_slaveDbPath))
                    {
                        File.Delete(_slaveDbPath);
                    }
                    File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Config", "Template.db"), _slaveDbPath);
                    // Work-segment results are written into the slave file and sent to the engine
                    // before the components are divided.
                    if (_isNeedProcessWorksegment)
                    {
                        Application.Current.Dispatcher.Invoke(() =>
                        {
                            _loadingWndService.SetText("正在处理施工段信息");
                        });

                        // GenEntAndWSegRes uses the current sub project sequence set by InitArgs.
                        WorkSegmentService workService = new WorkSegmentService(_modelDbHelper,_businessDbHelper);
                        workService.GenEntAndWSegRes(CurSubProjectSeq, _modelDbPath, _slaveDbPath);
                        //将施工段数据传递给Hoops
                        this.SendAllWorkSegment();

                        Application.Current.Dispatcher.Invoke(() =>
                        {
                            _loadingWndService.SetText("正在处理模型数据");
                        });
                    }
                    // Uses every floor from GetFloors, not only the checked ones.
                    var floorIds = _floors.Select(item => item.ItemID);

                    if (floorIds != null && floorIds.Any())
                    {
                        // The null-conditional call yields null when there is no controller; the
                        // HasValue check below treats null like false.
                        isSendDivideComponentsOk = _controller?.SendDivideComponents(
                            _isNeedProcessWorksegment,
                            !ver.HasValue ? ver : ver.Value, _appId,
                            floorIds, _slaveDbPath, _modelDbHelper);
                    }
                    if (isSendDivideComponentsOk.HasValue && isSendDivideComponentsOk.Value)
                    {
                        // On success the next stage is the basement info command; the pipeline
                        // later returns through HoopsDivideEnd, subscribed in the constructor.
                        _controller.SendCommandMessage(HoopsCommandType.eCalBasementInfo);
                    }
                    else
                    {
                        // Raising OnEndHoopsLoad here refreshes bound properties and hides the
                        // window again, closing the loading cycle started in StartLoad.
                        Application.Current.Dispatcher.Invoke(() =>
                        {
                            _loadingWndService.Hide();
                            OnEndHoopsLoad?.Invoke(this, EventArgs.Empty);
                        });
                        PmLog.Instance.Error(typeof(HoopsBaseViewModel), "未进行预处理计算");
                        // This branch and the catch below both reset _hoopsLoading, so Load
                        // accepts later calls.
                        _hoopsLoading = false;
                    }
                }
                catch (Exception ex)
                {
                    // Unlike the failure branch above, the catch only hides the window and does
                    // not raise OnEndHoopsLoad; it also removes the partly written slave file.
                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        _loadingWndService.Hide();
                    });
                    if (File.Exists(_slaveDbPath))
                    {
                        File.Delete(_slaveDbPath);
                    }

                    PmLog.Instance.Error(typeof(HoopsBaseViewModel), ex);
                    _hoopsLoading = false;
                }
            });
        }

        /// <summary>
        /// Public entry point for showing a model. Inside the lock it rejects calls while loading,
        /// resets an engine that is already running, initializes state, checks the file version and
        /// hands off to StartLoad.
        /// </summary>
        public void Load(int? ver, int curSubProjectSeq,List<ItemObject> subProjects,string modelDbFile, string businessDb, bool isNeedReprocess = false,
            object arg1 = null, object arg2 = null, object arg3 = null)
        {
            PmLog.Instance.Debug(typeof(HoopsBaseViewModel), "Load--进入加载模型Load");
            // The lock only covers the synchronous part; once StartLoad queues background work,
            // _hoopsLoading is the guard that keeps a second Load out.
            lock (lockobj)
            {
                // A call made while a load is in progress, or while the graph is in the LoadHoops
                // state, is dropped with only a debug log, not queued.
                if (this._hoopsLoading || this._hoopsStatus == (int)LoadState.LoadHoops)
                {
                    PmLog.Instance.Debug(typeof(HoopsBaseViewModel), "Load--hoopsLoading为true，加载退出");
                    return;
                }
                _hoopsLoading = true;
                PmLog.Instance.Debug(typeof(HoopsBaseViewModel), "Load--Load初始化开始");
                // Resetting a running engine and setting _isHoopsFirstLoad makes Load() clear the
                // previous scene before drawing the new one.
                if (_controller.IsHoopsStarted)
                {
                    _controller.ResetHoops();
                    _isHoopsFirstLoad = true;
                }
                try
                {
                    // InitArgs must come before InitLoadOpr and CheckFileVer, because both read
                    // helpers and CurMajor that it sets.
                    InitArgs(ver, curSubProjectSeq, subProjects, modelDbFile, businessDb, isNeedReprocess, arg1, arg2, arg3);
                    InitLoadOpr();

                    // A file whose DefVersion is missing, unreadable or below 1.0 stops here with
                    // a warning box, and the loading flag is released.
                    if (!CheckFileVer())
                    {
                        _hoopsLoading = false;
                        Application.Current.Dispatcher.Invoke(() =>
                        {
                            this.MessageBoxService.ShowMessage("模型文件的版本有误，无法显示图形！", "提示", MessageButton.OK, MessageIcon.Warning);
                        });
                        return;
                    }

                    // Any exception from the steps above, including from StartLoad's synchronous
                    // part, is logged and releases the loading flag.
                    StartLoad(modelDbFile);
                }
                catch (Exception ex)
                {
                    PmLog.Instance.Error(typeof(HoopsBaseViewModel), "Load加载出错：{0}", ex);
                    _hoopsLoading = false;
                }
            }
        }

        /// <summary>
        /// Resets per-model state in dependency order: arguments and sub project first, then the
        /// model helper, floors, app ID, major types, FLOORMASK, components, display settings and
        /// finally the slave and business helpers.
        /// </summary>
        public virtual void InitArgs(int? ver, int curSubProjectSeq, List<ItemObject> subProjects, string modelDbFile, string businessDb, bool isNeedReprocess = false, object arg1 = null, object arg2 = null, object arg3 = null)
        {
            _ver = ver;
            this.CurSubProjectSeq = curSubProjectSeq;
            // When curSubProjectSeq matches no item, CurSubProject is null but the list is still
            // shown.
            if (subProjects != null && subProjects.Count > 0)
            {
                this.CurSubProject = subProjects.FirstOrDefault(item => item.ItemID == curSubProjectSeq);
                this.SubProjects = subProjects;
                this.IsShowProjectList = true;
            }
            else
            {
                this.CurSubProject = null;
                this.SubProjects = null;
                this.IsShowProjectList = false;
            }
            // Every value from the arguments is taken as given; nothing here checks that the paths
            // exist.
            _modelDbPath = modelDbFile;
            _isNeedReProcess = isNeedReprocess;
            _businessDbPath = businessDb;
            // The model helper must exist before GetFloors, ReadAppId, GetMajorType and the
            // FLOORMASK lookup, which all read through it or the model path.
            _modelDbHelper = GetDbHelper(_modelDbPath);
            //预处理结果文件存放在模型文件所在目录
            _slaveDbPath = modelDbFile + ".slave";
            _floors = GetFloors();
            // ReadAppId must run before GetMajorType, which passes _appId to the component
            // service.
            ReadAppId();

            //获取专业类型列表
            _showMajorTypes.Clear();
            _showComCategory.Clear();
            _showComTypes.Clear();
            // The three lists were just cleared, so they hold only the current model's entries
            // after this call.
            GetMajorType(_showMajorTypes, _showComCategory, _showComTypes);
            // Overwrites the static mask for all instances, and the controller is told the same
            // value so that both sides pack IDs alike.
            FLOORMASK = _componentService.GetBasementEntIDScope(_modelDbPath);
            _controller.FloorMask = FLOORMASK;
            //此处专业类型和构件类别如果为空，后边也不会进行处理，不做判断
            CurMajor = MajorType.All;
            if (_showMajorTypes != null && _showMajorTypes.Count() > 0)
            {
                // With exactly one major type that one is chosen; with several, the one whose ID
                // equals MajorType.All is chosen.
                CurMajorItem = _showMajorTypes.Count() == 1 ? _showMajorTypes[0] : _showMajorTypes.FirstOrDefault(item => item.ItemID == (int)CurMajor);
                CurMajor = (MajorType)CurMajorItem.ItemID;
            }
            else
            {
                CurMajorItem = null;
            }
            // Component types are built for whichever major was just chosen, so they match
            // CurMajor.
            _currShowComType = GetComponentType(CurMajor);

            // Display settings are stored next to the model file, in the same folder.
            _dispalySettingService = new HoopsDisplaySettingService(_modelDbHelper, Path.GetDirectoryName(_modelDbPath));
            // Both helpers are cleared first so a previous model's databases are never kept. The
            // slave helper exists only if a slave file is already on disk, and the business helper
            // only for a non-empty path.
            _slaveDbHelper = null;
            _businessDbHelper = null;

            if (File.Exists(_slaveDbPath))
            {
                _slaveDbHelper = GetDbHelper(_slaveDbPath);
            }
            if (!string.IsNullOrEmpty(_businessDbPath))
            {
                _businessDbHelper = GetDbHelper(_businessDbPath);
            }
            _arg1 = arg1;
            _arg2 = arg2;
            _arg3 = arg3;
        }
        /// <summary>
        /// Loads all work segments, then narrows ShowWorksegments by CurMajor: All keeps the same
        /// list object, while Civil and Installation keep segments whose ParentType matches.
        /// </summary>
        public virtual void InitLoadOpr()
        {
            WorkSegmentService workService = new WorkSegmentService(_modelDbHelper,_businessDbHelper);
            this.Worksegments = workService.GetWorkSegments();
            var listWorkTmp = new List<ItemObject>();
            // Any other major matches no case and leaves ShowWorksegments as an empty list.
            switch (CurMajor)
            {
                case MajorType.All:
                    listWorkTmp = this.Worksegments;
                    break;
                case MajorType.Civil:
                    listWorkTmp = Worksegments.Where(item => item.ParentType == (int)MajorType.Civil).ToList() ??
                                  new List<ItemObject>();
                    break;
                case MajorType.Installation:
                    listWorkTmp = Worksegments.Where(item => item.ParentType == (int)MajorType.Installation).ToList() ??
                                  new List<ItemObject>();
                    break;
            }
            this.ShowWorksegments = listWorkTmp;

        }
        /// <summary>
        /// Returns the name of the folder holding the model; "D:\Jobs\Tower\model.db" gives
        /// "Tower".
        /// </summary>
        public string GetProjectName(string modelDbPath)
        {
            // Splits only on backslashes, so the last segment is the folder directly containing
            // the file.
            var paths = Path.GetDirectoryName(modelDbPath).Split(new char[] { '\\' });
            if (paths.Length > 0)
            {
                return paths[paths.Length - 1];
            }
            return Path.GetFileNameWithoutExtension(modelDbPath);
        }

        /// <summary>
        /// Deleting the slave file makes the next StartLoad run preprocessing again.
        /// </summary>
        public void DelSlaveFile()
        {
            if (File.Exists(_slaveDbPath))
            {
                File.Delete(_slaveDbPath);
            }
        }
        #region 启动Hoops,加载构件
        //当hoops处于空闲状态，如果Hoops未启动，启动Hoops；否则加载模型
        public virtual void StartLoad(string modelDbFile)
        {
            // Starting the engine is queued on the dispatcher; when the controller raises its
            // ready event, HoopsReady calls StartLoad again to take the started branch.
            if (!_controller.IsHoopsStarted)
            {
                Application.Current.Dispatcher.BeginInvoke(
                    new Action(StartHoops));
            }
            else
            {
                // An existing slave file is reused unless reprocessing was requested; a missing
                // one always triggers PreProcessData, with a null version.
                if (File.Exists(_slaveDbPath))
                {
                    if (_isNeedReProcess)
                    {
                        PreProcessData(null);
                    }
                    else
                    {
                        Load();
                    }
                }
                else
                {
                    PreProcessData(null);
                }
            }
        }
        public void Load()
        {
            try
            {
                PmLog.Instance.Debug(typeof(HoopsBaseViewModel), "Load--LoadGraph");
                //重新加载hoops  清除掉空间数据
                if (this._isHoopsFirstLoad)
                {
                    // Only a load flagged as first clears the engine's scene before drawing.
                    _controller?.ClearAll();
                }
                // Status is set to Free only for an instant, since LoadGraph immediately moves it
                // to LoadHoops.
                _hoopsStatus = (int)LoadState.Free;
                LoadGraph();
            }
            catch (Exception ex)
            {
                _hoopsLoading = false;

                PmLog.Instance.Error(typeof(HoopsBaseViewModel), "调用Load失败,Exception:{0}", ex);
            }
        }
        /// <summary>
        /// 显示隐藏Hoops
        /// </summary>
        /// <param name="hidden">true,隐藏，false 显示</param>
        public void ShowHoops(bool hidden)
        {
            // Does nothing until the controller reports the engine as started.
            if (_controller != null && _controller.IsHoopsStarted)
            {
                if (hidden)
                {
                    _controller.HideHoopsWindow();
                }
                else
                {
                    _controller.ShowHoopsWindow();
                }
            }
        }
        /// <summary>
        /// Exits the engine and resets status and loading flag before Clear forgets paths and
        /// helpers, so a later Load starts from a closed state.
        /// </summary>
        public virtual void Close()
        {
            _controller?.ExitHoops();
            _hoopsStatus = (int)LoadState.Close;
            _hoopsLoading = false;
            Clear();
        }
        /// <summary>
        /// Resets paths, helpers, version and sub project data; floors, major lists and work
        /// segments are kept until the next InitArgs.
        /// </summary>
        protected void Clear()
        {
            _modelDbPath = string.Empty;
            _modelDbHelper = null;
            _businessDbHelper = null;
            _businessDbPath = string.Empty;
            _slaveDbPath = string.Empty;
            _slaveDbHelper = null;
            _ver = null;
            _modelVersion = "";
            this.SubProjects = null;
            this.IsShowProjectList = false;
            _parentWindow = null;
        }
        /// <summary>
        /// 窗体即将关闭的时候需要处理的逻辑
        /// </summary>
        public virtual void Closing()
        {

        }
        protected virtual void InitViews()
        {
        }

        /// <summary>
        /// Runs in LoadGraph's continuation once components loaded without fault. Axis and work
        /// segments are drawn first, then plane, sky box, update and dynamic texture in that order,
        /// and finally the menu visibility flags.
        /// </summary>
        protected virtual void FinishGraph()
        {
            //显示坐标系
            ShowAxisAndWorksegment();
            // These commands go out after ShowAxisAndWorksegment has finished sending its own.
            _controller.SendCommandMessage(HoopsCommandType.ePlane);
            _controller.SendCommandMessage(HoopsCommandType.eSkyBox);
            _controller.SendCommandMessage(HoopsCommandType.eUpdate);
            _controller.SendCommandMessage(HoopsCommandType.eStartDynamicTexture);
            _controller.SendSelectMessage(_isShowPropertyMenu, _isShowDatumMenu, _isShowCostMenu);
        }

        #endregion
        /// <summary>
        /// Ignored while the status is Close, so resizing before the engine exists does nothing.
        /// </summary>
        public void ResizeHoops(DependencyObject layout)
        {
            if (this._hoopsStatus == (int)LoadState.Close)
            {
                return;
            }
            _controller?.ResizeHoops(layout);
        }
        /// <summary>
        /// Returns false and does nothing while the status is at or below Free's value, which the
        /// field comment lists as not created or idle; otherwise it enters or leaves full screen
        /// and returns true.
        /// </summary>
        public bool ShowFullScreen(bool isFullScreen,Window toolWnd)
        {
            if (_hoopsStatus <= (int)LoadState.Free)
                return false;

            if (isFullScreen)
            {
                Window win = _controller.FullScreenShow(toolWnd);
            }
            else
            {
                _controller.ExitFullScreenShow(toolWnd);
            }
            return true;
        }
        /// <summary>
        /// True when no engine process exists or it has exited.
        /// </summary>
        public bool isHoopsExited()
        {
            return _controller.HoopsProcess == null || _controller.HoopsProcess.HasExited;
        }
        /// <summary>
        /// The layout argument is not consulted; only a live engine process matters.
        /// </summary>
        public bool CanResizeHoops(DependencyObject layout)
        {
            return _controller.HoopsProcess != null && !_controller.HoopsProcess.HasExited;
        }
        public void ExitHoops()
        {
            Close();
        }
        /// <summary>
        /// True only when a controller exists and its engine process is still running.
        /// </summary>
        public bool CanExitHoops()
        {
            return _controller != null && _controller.HoopsProcess != null && !_controller.HoopsProcess.HasExited;
        }
        /// <summary>
        /// 改变显示模式，只用于改变当前模式，不进行显示
        /// </summary>
        /// <param name="curShowMode"></param>
        public void ChangedShowMode(ItemObject curShowMode)
        {
            // Only stores the mode; nothing is redrawn until a later filter call.
            this.CurShowMode = (ShowModeType)curShowMode.ItemID;
        }
        /// <summary>
        /// Translates floor, major, segment and show-mode selections into the packed integer IDs
        /// the engine filters by, then sends the component IDs and the ID list together with their
        /// counts.
        /// </summary>
        public virtual void FilterHoopsShow(MajorType major,
            ShowModeType showMode,
            IEnumerable<int> components, IEnumerable<int> floorIds, IEnumerable<ItemObject> worksegments)
        {
            // Collects IDs without duplicates through InsertFloorid, except in the Other branch
            // without show-mode processing, which adds directly.
            List<int> newFloorIDs = new List<int>();
            switch (major)
            {
                // Major Other ignores work segments and uses bare floor IDs: floor 3 with
                // FLOORMASK 100000 gives 300000, plus -300000 in ShowAll mode when show-mode
                // processing is on.
                case MajorType.Other:
                    {
                        foreach (int floorid in floorIds)
                        {
                            int floorID = floorid * FLOORMASK;
                            // With show-mode processing on, any mode other than ShowAll or
                            // ShowOnDate adds no ID for the floor.
                            if (_isNeedProcessShowMode)
                            {
                                switch (showMode)
                                {
                                    case ShowModeType.ShowAll:
                                        {
                                            InsertFloorid(newFloorIDs, floorID);
                                            InsertFloorid(newFloorIDs, -floorID);
                                        }
                                        break;
                                    case ShowModeType.ShowOnDate:
                                        {
                                            InsertFloorid(newFloorIDs, floorID);
                                        }
                                        break;
                                }
                            }
                            else
                            {
                                newFloorIDs.Add(floorID);
                            }
                        }
                        _controller?.FilterHoops(components.Count(), components,
                            newFloorIDs.Count(), newFloorIDs);
                    }
                    break;
                default:
                    {
                        // With work segments enabled, each floor is combined with each segment
                        // entry, so n floors and m entries give up to n * m IDs, or twice that in
                        // ShowAll mode.
                        if (_isNeedProcessWorksegment)
                        {
                            // Copied into a new list so the pseudo entries added below never reach
                            // the caller's collection.
                            List<ItemObject> list = worksegments.ToList();
                            if (major == MajorType.All)
                            {
                                //第三项增加专业可能为0及3时对应的次项
                                foreach (var item in _showMajorTypes.Where(item => item.ItemID != 0 && item.ItemID != 1 && item.ItemID != 3))
                                {
                                    // For All, an "未分区" entry is added per major type except IDs
                                    // 0, 1 and 3; major ID 9999999 is mapped to parent type 0.
                                    var parentType = item.ItemID == 9999999 ? 0 : item.ItemID;
                                    
                                    list.Add(new ItemObject
                                    {
                                        ItemName = "未分区",
                                        ParentType = parentType
                                    });
                                }
                            }
                            // Segment entries with ItemID 1 or 3 are skipped for every floor.
                            foreach (var floorid in floorIds)
                            {
                                foreach (var w in list.Where(w=>w.ItemID!=1 && w.ItemID !=3))
                                {
                                    int ID = 0;
                                    // An "未分区" entry encodes only floor and major: floor 2, parent
                                    // 3, mask 100000 gives 200000 + 3000 = 203000.
                                    if (w.ItemName == "未分区")
                                    {
                                        ID = floorid * FLOORMASK + w.ParentType * FLOORMASK / 100;
                                    }
                                    else
                                    {
                                        // A named segment is looked up by floor, parent type and
                                        // name; with row ID 15 the example above becomes 203015. A
                                        // segment with no row leaves ID at 0, and 0 is still added
                                        // below.
                                        var basementEntDao = new DaoBasementEntX(_modelDbHelper);
                                        var basementEntItem = basementEntDao.GetBasementEntX(floorid, w.ParentType, w.ItemName);
                                        if (basementEntItem != null)
                                        {
                                            ID = floorid * FLOORMASK + w.ParentType * FLOORMASK / 100 + basementEntItem.ID;

                                        }
                                    }
                                    if (_isNeedProcessShowMode)
                                    {
                                        switch (showMode)
                                        {
                                            case ShowModeType.ShowAll:
                                                {
                                                    InsertFloorid(newFloorIDs, ID);
                                                    InsertFloorid(newFloorIDs, -ID);
                                                }
                                                break;
                                            case ShowModeType.ShowOnDate:
                                                {
                                                    InsertFloorid(newFloorIDs, ID);
                                                }
                                                break;
                                        }
                                    }
                                    else
                                    {
                                        InsertFloorid(newFloorIDs, ID);
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Without work segments the default branch matches the Other branch,
                            // but it uses InsertFloorid in every case so no floor ID repeats.
                            foreach (int floorid in floorIds)
                            {
                                int floorID = floorid * FLOORMASK;
                                if (_isNeedProcessShowMode)
                                {
                                    switch (showMode)
                                    {
                                        case ShowModeType.ShowAll:
                                            {
                                                InsertFloorid(newFloorIDs, floorID);
                                                InsertFloorid(newFloorIDs, -floorID);
                                            }
                                            break;
                                        case ShowModeType.ShowOnDate:
                                            {
                                                InsertFloorid(newFloorIDs, floorID);
                                            }
                                            break;
                                    }
                                }
                                else
                                {
                                    InsertFloorid(newFloorIDs, floorID);
                                }
                            }
                        }
                        // The component list is sent as given, without checking that it matches
                        // the current major.
                        _controller?.FilterHoops(components.Count(), components,
                            newFloorIDs.Count(), newFloorIDs);
                    }
                    break;
            }
        }
        /// <summary>
        /// 将楼层id加入到列表中，不重复添加
        /// </summary>
        /// <param name="newFloorIDs"></param>
        /// <param name="floorid"></param>
        private void InsertFloorid(List<int> newFloorIDs, int floorid)
        {
            // Linear search, so building n IDs costs O(n²) comparisons; this keeps each value once
            // while preserving first-seen order.
            if (!newFloorIDs.Exists(item => item == floorid))
                newFloorIDs.Add(floorid);
        }
        /// <summary>
        /// Called when the controller reports the engine as ready. Marking the status Free and
        /// calling StartLoad with the stored model path continues a load that started before the
        /// engine existed.
        /// </summary>
        protected virtual void HoopsReady(object sender, EventArgs e)
        {
            PmLog.Instance.Debug(typeof(HoopsBaseViewModel), "启动hoops完成！");
            _hoopsStatus = (int)LoadState.Free;
            StartLoad(_modelDbPath);
        }

        /// <summary>
        /// Converts the displayable floor rows into list items. Every floor starts checked, keeps
        /// its row in Tag for later lookups and gets ParentType -1.
        /// </summary>
        protected List<ItemObject> GetFloors()
        {
            var floorDao = new DaoFloor(_modelDbHelper);
            var floors = floorDao.GetShowFloors();
            List<ItemObject> showFloors = new List<ItemObject>();
            foreach (var item in floors)
            {
                ItemObject itemObj = new ItemObject();
                itemObj.ItemID = item.ID;
                itemObj.ItemName = item.LCMC;
                itemObj.Checked = true;
                itemObj.Tag = item;
                itemObj.ParentType = -1;
                showFloors.Add(itemObj);
            }
            return showFloors;
        }
        /// <summary>
        /// Fills the three lists in place for the current app ID and model file; containAll is
        /// passed through to the service.
        /// </summary>
        protected void GetMajorType(List<ItemObject> showMajor, List<ItemObject> showComCategory, List<ItemObject> showComType, bool containAll = true)
        {
            _componentService.GetMajorType(_appId, _modelDbPath, showMajor, showComCategory, showComType, containAll);
        }
        /// <summary>
        /// Builds the component types for one major from the three lists GetMajorType filled, so it
        /// is only meaningful after InitArgs.
        /// </summary>
        public List<ItemObject> GetComponentType(MajorType marjorType)
        {
            return _componentService.GetComponentType(marjorType, _showMajorTypes, _showComCategory, _showComTypes);
        }
        protected void StartHoops()
        {
            PmLog.Instance.Debug(typeof(HoopsBaseViewModel), "启动hoops...");
            _hoopsLoading = true;
            // The base directory is passed with its last character cut off; "C:\App\" becomes
            // "C:\App".
            if (!_controller.ShowHoops(_parentLayout,
                Path.GetDirectoryName(_modelDbPath), AppDomain.CurrentDomain.BaseDirectory.Substring(0, AppDomain.CurrentDomain.BaseDirectory.Length - 1)))
            {
                // A failed start only sets the message text shown in the view.
                HoopsInfo = "图形引擎启动失败，请重新安装！";
            }
        }
        /// <summary>
        /// 获取一个连接本地的数据库对象
        /// </summary>
        /// <param name="modelDbFile"></param>
        /// <returns></returns>
        private DbHelper GetDbHelper(string modelDbFile)
        {
            // Builds a SQLite connection string straight from the path, e.g. "Data
            // source=D:\p\model.db".
            string conStr = "Data source=" + modelDbFile;
            return new DbHelper("System.Data.SQLite", conStr);
        }
        /// <summary>
        /// Marks the graph as loading and raises OnBeforeHoopsLoad on the calling thread. It then
        /// loads components in the background, and the continuation finishes the graph and raises
        /// OnEndHoopsLoad through the dispatcher.
        /// </summary>
        protected void LoadGraph()
        {
            System.Diagnostics.Stopwatch stop = new System.Diagnostics.Stopwatch();
            stop.Start();
            _hoopsStatus = (int)LoadState.LoadHoops;
            PmLog.Instance.Debug(typeof(HoopsBaseViewModel), "加载图形...");
            _hoopsLoading = true;
            // Runs synchronously, so the loading window is shown before the background task
            // starts.
            OnBeforeHoopsLoad?.Invoke(this, EventArgs.Empty);
            Task.Factory.StartNew(() =>
            {
                LoadCommponent();
            }).ContinueWith(task =>
            {
                // Status becomes Successed and the loading flag is released even when the task
                // faulted, so a failed load can be retried.
                _hoopsStatus = (int)LoadState.Successed;
                _hoopsLoading = false;

                try
                {
                    // Rethrowing sends a faulted load to the same log-and-finish path as a failure
                    // inside FinishGraph.
                    if (task.IsFaulted)
                    {
                        throw task.Exception;
                    }

                    FinishGraph();
                }
                catch (Exception e)
                {
                    PmLog.Instance.Error(typeof(HoopsBaseViewModel), e);
                }
                finally
                {
                    // The finally ensures OnEndHoopsLoad always runs, refreshing properties and
                    // hiding the loading window whatever the outcome.
                    Application.Current.Dispatcher.BeginInvoke(
                        new Action(() =>
                        {
                            OnEndHoopsLoad?.Invoke(this, EventArgs.Empty);
                        }));
                }

                stop.Stop();
                PmLog.Instance.Debug(typeof(HoopsBaseViewModel), "加载图形完成！用时：" + stop.Elapsed);
            });
        }
        /// <summary>
        /// Runs on LoadGraph's background task; the base version sends work segments, then scaffold
        /// data, both from the model database.
        /// </summary>
        protected virtual void LoadCommponent()
        {
            SendAllWorkSegment();
            SendScaffoldData();
        }
        #endregion
        #region app_id判断版本信息
        /// <summary>
        /// 读取版本信息
        /// </summary>
        private void ReadAppId()
        {
            // Looks for an integer "AppID" row in the ProjectCode table. Only values 1 to 9 change
            // _appId; otherwise the previous value, BIM5D at first, is kept. Errors are logged and
            // swallowed.
            try
            {
                if (_modelDbHelper.IsExist("ProjectCode"))
                {
                    var dao = new DaoProjectCode(_modelDbHelper);
                    var record = dao.GetByParmName("AppID");
                    if (record != null)
                    {
                        int value = 0;
                        if (int.TryParse(record.ParmValue, out value))
                        {
                            // Values outside 1 to 9 are ignored rather than rejected.
                            if (value >= 1 && value <= 9)
                            {
                                _appId = (AppTypeDef)value;
                                // A BIM5D file loaded without an explicit version gets version 0.
                                if (_appId == AppTypeDef.BIM5D && !_ver.HasValue)
                                {
                                    _ver = 0;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                PmLog.Instance.Error(typeof(HoopsBaseViewModel), "调用ReadAppId失败,Exception:{0}", ex);
            }
        }
        /// <summary>
        /// 检查文件的版本信息是否符合要求，低版本的文件提示不支持
        /// </summary>
        /// <returns></returns>
        private bool CheckFileVer()
        {
            // Defaults to false, so a missing table, row or number rejects the file.
            var isOk = false;
            try
            {
                if (_modelDbHelper.IsExist("ProjectCode"))
                {
                    var dao = new DaoProjectCode(_modelDbHelper);
                    var record = dao.GetByParmName("DefVersion");
                    if (record != null)
                    {
                        double value = 0.0;
                        // The raw text is stored even when it cannot be parsed.
                        _modelVersion = record.ParmValue;
                        // double.TryParse uses the current culture; "2.1" passes where the dot is
                        // the decimal separator, and "0.9" fails the check.
                        if (double.TryParse(record.ParmValue, out value))
                        {
                            isOk = value >= 1.0;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                PmLog.Instance.Error(typeof(HoopsBaseViewModel), "调用CheckFileVer失败,Exception:{0}", ex);
            }
            return isOk;
        }
        #endregion
        /// <summary>
        /// 获取hoops过的状态，-1:表示Hoops未创建，0:表示Hoops空闲，1：表示hoops正在正在加载，2：表示Hoops加载完成
        /// </summary>
        /// <returns></returns>
        public int GetHoopsStatus()
        {
            // Raw LoadState value as an int; the summary above lists its meanings.
            return this._hoopsStatus;
        }
        /// <summary>
        /// 获取hoops是否已经启动
        /// </summary>
        public bool IsHoopsStarted { get { return _controller.IsHoopsStarted; } }
        /// <summary>
        /// 获取Hoops是否被关闭
        /// </summary>
        public bool IsHoopsClosed { get { return _controller.IsHoopsClosed; } }
        #region 属性mode显示控制
        /// <summary>
        /// 属性菜单显示 true显示 false隐藏
        /// </summary>
        public bool IsShowPropertyMenu
        {
            get { return _isShowPropertyMenu; }
            set { _isShowPropertyMenu = value; }
        }
        /// <summary>
        /// 写实菜单显示 true显示 false隐藏 
        /// </summary>
        public bool IsShowDatumMenu
        {
            get { return _isShowDatumMenu; }
            set { _isShowDatumMenu = value; }
        }
        /// <summary>
        /// 成本菜单显示 true显示 false隐藏
        /// </summary>
        public bool IsShowCostMenu
        {
            get { return _isShowCostMenu; }
            set { _isShowCostMenu = value; }
        }
        #endregion
        /// <summary>
        /// Read by PreProcessData, HoopsDivideEnd, FilterHoopsShow and SetComEntHighLight; set it
        /// before Load so all of them agree.
        /// </summary>
        public bool IsNeedProcessWorksegment
        {
            get { return _isNeedProcessWorksegment; }
            set { _isNeedProcessWorksegment = value; }
        }

        /// <summary>
        /// Empty after Close or Clear.
        /// </summary>
        public string GetDbFile()
        {
            return _modelDbPath;
        }
        /// <summary>
        /// 漫游功能
        /// </summary>
        public void Walking()
        {
            // Sends the walk-round command with no argument.
            _controller.SendCommandMessage(HoopsCommandType.eWalkRound);
        }
        /// <summary>
        /// Creates a new modal settings dialog each call, bound to a new settings view model. The
        /// dialog is attached to the controller before ShowDialog blocks until it closes.
        /// </summary>
        public void ShowSetting(Window owner)
        {
            _displaySettingWindow = CreateRibbonDailog("显示设置",
                HoopsDisplaySettingViewModel.Create(this), new HoopsDisplaySetting(), owner);

            _displaySettingWindow.Height = 400;
            _displaySettingWindow.Width = 300;
            _displaySettingWindow.Topmost = true;
            _displaySettingWindow.SizeToContent = SizeToContent.Height;
            // Attached before ShowDialog, because ShowDialog does not return until the window
            // closes.
            _controller.AttachSubWindow(_displaySettingWindow);
            _displaySettingWindow.ShowDialog();
        }
        /// <summary>
        /// 根据构件ID和楼层信息，通知Hoops高亮构件
        /// </summary>
        public virtual void HoopsStaComInfos(ShowModeType curShowMode, MajorType curMarjor,
            IEnumerable<int> components, IEnumerable<int> floorIds, IEnumerable<ItemObject> worksegments, bool isShowLoadWnd = true, Action callbackAction = null)
        {
        }
        /// <summary>
        /// 图形截图
        /// </summary>
        /// <param name="strPicPath"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        public void HoopsSnapshot(string strPicPath, int width, int height)
        {
            // Forwards the path and pixel size unchanged to the controller.
            _controller.HoopsSnapshot(strPicPath, width, height);
        }
        /// <summary>
        /// 根据构件ID和楼层信息，通知Hoops高亮构件
        /// </summary>
        public void SetComEntHighLight(int floorid, List<string> Objs)
        {
            // Builds "id_handle," pairs with a trailing comma. An empty Objs list sends an empty
            // string, unlike the list overload below, which sends " ".
            StringBuilder str = new StringBuilder();
            foreach (string obj in Objs)
            {
                // The service is created and queried once per handle against the slave database.
                if (_isNeedProcessWorksegment)
                {
                    CompentEntService serv = new CompentEntService();
                    Tuple<int, int> t = serv.GetEntMajorAndWorkSeg(floorid, obj, _slaveDbHelper);
                    // With FLOORMASK 100000, floor 4, major 1 and segment 6 give 400000 + 1000 + 6
                    // = 401006, sent as "401006_handle,".
                    int objid = floorid * FLOORMASK + t.Item1 * FLOORMASK / 100 + t.Item2;
                    str.Append(objid + "_" + obj + ",");
                }
                else
                {
                    // Without work segments only the floor is encoded: floor 4 gives
                    // "400000_handle,".
                    str.Append(floorid * FLOORMASK + "_" + obj + ",");
                }
            }
            this._controller.SendSetComEntHighLight(str.ToString());
        }
        /// <summary>
        /// 根据构件ID和楼层信息，通知Hoops高亮构件
        /// </summary>
        public void SetComEntHighLight(List<string> handles)
        {
            // An empty list sends a single space, which SetComEntHighLight(string) also uses for
            // "no highlight".
            if (handles.Count <= 0)
            {
                this._controller.SendSetComEntHighLight(" ");
                return;
            }
            StringBuilder str = new StringBuilder();
            foreach (string item in handles)
            {
                // Null or empty entries are skipped instead of aborting the whole list.
                if (string.IsNullOrEmpty(item))
                {
                    continue;
                }
                CompentEntService serv = new CompentEntService();
                // Each entry must look like "floor_handle". Without an underscore, list[1] throws,
                // and a non-numeric floor part makes Convert.ToInt32 throw; either exception
                // reaches the caller. Text after a second underscore is dropped.
                string[] list = item.Split('_');
                int id = Convert.ToInt32(list[0]);
                Tuple<int, int> t = serv.GetEntMajorAndWorkSeg(id, list[1], _slaveDbHelper);
                // Always encodes major and segment from the slave database, whatever
                // IsNeedProcessWorksegment says.
                int objid = id * FLOORMASK + t.Item1 * FLOORMASK / 100 + t.Item2;
                str.Append(objid + "_" + list[1] + ",");
            }
            // Trailing commas are trimmed before the string is sent.
            this._controller.SendSetComEntHighLight(str.ToString().Trim(','));
        }
        /// <summary>
        /// Null or empty input becomes a single space; anything else is passed through unchanged.
        /// </summary>
        protected void SetComEntHighLight(string handles)
        {
            if (string.IsNullOrEmpty(handles))
            {
                this._controller.SendSetComEntHighLight(" ");
                return;
            }

            _controller.SendSetComEntHighLight(handles);
        }
        /// <summary>
        /// Returns an unshown, fixed-size ribbon window centered on its owner; the content view is
        /// attached only when the window raises Loaded.
        /// </summary>
        public Window CreateRibbonDailog(string Title, object DataContext, UserControl ContentView,
            Window Owner)
        {
            DXRibbonWindow win = new DXRibbonWindow();
            win.DataContext = DataContext;
            win.Owner = Owner;
            win.ShowInTaskbar = false;
            win.ShowIcon = false;
            win.Loaded += delegate(object d, RoutedEventArgs e)
            {
                win.Content = ContentView;
            };
            win.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            win.ResizeMode = ResizeMode.NoResize;
            win.WindowState = WindowState.Normal;
            win.Title = Title;
            return win;
        }

        /// <summary>
        /// 显示轴网和施工段
        /// </summary>
        public void ShowAxisAndWorkSegs(List<ModelFloor> listFloor, bool isCheckAxis, bool isCheckWorksegment)
        {
            // When both flags are false nothing is sent, so the current axis and segment display
            // stays as it is.
            if (isCheckAxis || isCheckWorksegment)
            {
                // An empty floor list hides both the axis and the segments instead of showing
                // them.
                if (listFloor.Count != 0)
                {
                    // Only the bottom floor is drawn; FindBottomFloorId may rewrite ShowID values
                    // of the list passed in.
                    int modelFloorId = FindBottomFloorId(listFloor);
                    List<int> listFloorId = new List<int>() { modelFloorId };

                    if (isCheckAxis)
                    {
                        ShowCustomAxisNetwork(listFloorId);
                    }
                    if (isCheckWorksegment)
                    {
                        ShowCustomWorkSegment(listFloorId);
                    }
                }
                else
                {
                    this.HideAxis();
                    this.HideWorksegment();
                }
            }
        }

        /// <summary>
        /// 专业切换
        /// </summary>
        public void ChangedMarjors(ShowModeType showMode,
            MajorType marjor,
            List<ItemObject> checkedFloors,
            List<ItemObject> checkComponents,
            List<ItemObject> checkedWorksegments)
        {
            // Handles a major switch. A new major resets the segment and floor check states and
            // recomputes component types, ignoring the caller's component and segment selections;
            // the same major uses the caller's lists. Both paths end in FilterHoopsShow.
            List<ItemObject> floors = null;
            List<ItemObject> workList = null;
            List<ItemObject> comList = null;
            this.CurShowMode = showMode;
            // Nothing is reset when the major is unchanged; the lists the caller passed are used
            // as they are.
            if (this.CurMajor != marjor)
            {
                this.CurMajor = marjor;
                // Switching to All rechecks every floor and segment, so the filter then covers all
                // floors.
                if (marjor == MajorType.All)
                {
                    _floors.ForEach(x => x.Checked = true);
                    Worksegments.ForEach(item => item.Checked = true);
                    this.ShowWorksegments = Worksegments;
                    this.Floors = _floors;
                    floors = this.Floors;
                }
                else
                {
                    // For a specific major only that major's segments are shown and all of them
                    // are checked; floors keep the caller's check state.
                    this.ShowWorksegments = Worksegments.Where(item => item.ParentType == (int)this.CurMajor).ToList() ??
                                            new List<ItemObject>();

                    ShowWorksegments.ForEach(item => item.Checked = true);
                    floors = checkedFloors;
                }
                workList = this.ShowWorksegments;
                this.CurrShowComTypes = GetComponentType(marjor);
                comList = this.CurrShowComTypes;
                this.RaisePropertiesChanged();
            }
            else
            {
                workList = checkedWorksegments;
                floors = checkedFloors;
                comList = checkComponents;
            }
            // Only checked floors are sent, but every item of the component list is sent, checked
            // or not.
            var floorIds = floors.Where(floor => floor.Checked).Select(floor => floor.ItemID);
            var comTypeIDs = comList.Select(comtype => comtype.ItemID);
            FilterHoopsShow(marjor, showMode, comTypeIDs, floorIds, workList);
        }

        /// <summary>
        /// 显示自定义要显示的施工段
        /// </summary>
        public void ShowCustomWorkSegment(List<int> listFloorId)
        {
            // Previous segments are hidden first, then the basement-mode command is sent once per
            // floor with the floor ID as text.
            HideWorksegment();

            try
            {
                foreach (int floorId in listFloorId)
                {
                    _controller.SendCommandMessage(HoopsCommandType.eBasementMode, floorId.ToString());
                }
            }
            catch (Exception ex)
            {
                PmLog.Instance.Error(typeof(HoopsController), "调用ShowWorkSegment失败,Exception:{0}", ex);
            }
        }

        /// <summary>
        /// 隐藏施工段
        /// </summary>
        public void HideWorksegment()
        {
            // The same basement-mode command, with the argument "visible" in place of a floor ID.
            _controller.SendCommandMessage(HoopsCommandType.eBasementMode, "visible");
        }

        /// <summary>
        /// 根据工程结构里面的信息，读取到全部的施工段数据，然后发送给Hoops引擎
        /// </summary>
        public void SendAllWorkSegment()
        {
            // Returns silently for models without a BasementEnt_X table and sends only when custom
            // segments exist; exceptions are logged, not thrown.
            try
            {
                if (!_modelDbHelper.IsExist("BasementEnt_X"))
                    return;

                //获取自定义的施工段
                DaoBasementEntX basementEntXDao = new DaoBasementEntX(_modelDbHelper);
                List<ModelBasementEntX> listWorkSegmentCustom = basementEntXDao.GetCustomAllList();
                if (listWorkSegmentCustom != null && listWorkSegmentCustom.Count > 0)
                {
                    _controller.ShowWorkSeg(listWorkSegmentCustom);
                }
            }
            catch (Exception ex)
            {
                PmLog.Instance.Error(typeof(HoopsController), "调用ShowWorkSegment失败,Exception:{0}", ex);
            }
        }

        /// <summary>
        /// 自定义显示轴网
        /// </summary>
        /// <param name="listFloorId">要显示轴网的楼层ID集合</param>
        public void ShowCustomAxisNetwork(List<int> listFloorId)
        {
            // Draws axis grids for the given floors for each coordinate entry; any failure is
            // logged and stops the remaining draws.
            try
            {
                DaoSimFloorDetailBufX axisNetworkDao = new DaoSimFloorDetailBufX(_modelDbHelper);
                DaoFloor daoFloor = new DaoFloor(_modelDbHelper);

                var projectModelCoordinateDao = new DaoProjectModelCoordinate(_modelDbHelper);
                List<ModelProjectModelCoordinate> listProjectModelCoord = projectModelCoordinateDao.Get();

                // With exactly one coordinate, a second entry with an empty ProGuid and the same
                // base point is added, so axis rows stored under an empty ProGuid are drawn too.
                if (listProjectModelCoord.Count == 1)
                {
                    listProjectModelCoord.Add(new ModelProjectModelCoordinate() { ProGuid = "", BasePoint = listProjectModelCoord[0].BasePoint });
                }

                // Clears existing axes once before drawing, so the loops below add to an empty
                // display.
                HideAxis();

                //按照楼层循环套是为了显示轴网时底部标高能设置正确，如果显示的是多栋楼，每次显示都要先清空数据，否则会有显示异常
                foreach (var coordinate in listProjectModelCoord)
                {
                    foreach (int floorId in listFloorId)
                    {
                        // Read once per coordinate and floor pair.
                        List<ModelSimFloorDetailBufX> listAxisNetwork
                            = axisNetworkDao.GetAxisNetwork(floorId, coordinate.ProGuid);

                        var modelFloor = daoFloor.GetById(floorId);

                        if (listAxisNetwork != null && listAxisNetwork.Count > 0)
                        {
                            // The floor's LDMBG value is passed with the grid as its base
                            // elevation, which is why the loop runs per floor.
                            _controller.ShowAxisNetwork(listAxisNetwork, modelFloor.LDMBG);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                PmLog.Instance.Error(typeof(HoopsController), "调用ShowAxisNetwork失败,Exception:{0}", ex);
            }
        }
        /// <summary>
        /// 隐藏坐标系
        /// </summary>
        public void HideAxis()
        {
            // Clears every axis the controller is showing, not only those for certain floors.
            _controller.ClearAxisDisplay();
        }
        /// <summary>
        /// 获取图形显示设置参数
        /// </summary>
        /// <param name="checkAxisFloorId"></param>
        /// <returns></returns>
        public List<int> GetCheckFloorId(ref List<int> checkAxisFloorId)
        {
            // Work-segment floor IDs are returned, and axis floor IDs are appended to the caller's
            // list, which is not cleared first.
            List<int> checkworkFloorId = new List<int>();
            bool axisInherited = false;
            bool worksegInherited = false;
            // The two flags are filled by LoadXml; an empty settings list returns nothing for
            // either kind.
            var list = _dispalySettingService.LoadXml(ref axisInherited, ref worksegInherited);

            if (list.Count != 0)
            {
                // When a kind is inherited, only the first entry's ID is used for it and the
                // per-item check boxes for that kind are ignored.
                if (axisInherited)
                {
                    checkAxisFloorId.Add(list[0].Id);
                }

                if (worksegInherited)
                {
                    checkworkFloorId.Add(list[0].Id);
                }

                // Example: entries A(axis) and B(axis, segment) with only the axis inherited give
                // axis [A] and segments [B].
                foreach (var item in list)
                {
                    if (!axisInherited)
                    {
                        if (item.IsAxisChecked)
                        {
                            checkAxisFloorId.Add(item.Id);
                        }
                    }
                    if (!worksegInherited)
                    {
                        if (item.IsWorksegChecked)
                        {
                            checkworkFloorId.Add(item.Id);
                        }
                    }
                }
            }

            return checkworkFloorId;
        }
        /// <summary>
        /// 显示坐标轴和施工段
        /// </summary>
        private void ShowAxisAndWorksegment()
        {
            // Hides both first, then redraws only what the saved settings select; empty selections
            // leave them hidden.
            HideAxis();
            HideWorksegment();

            List<int> checkAxisFloorId = new List<int>();
            // GetCheckFloorId needs the display settings service, so this only works after
            // InitArgs.
            var workFloorIds = GetCheckFloorId(ref checkAxisFloorId);
            if (workFloorIds.Count > 0)
            {
                ShowCustomWorkSegment(workFloorIds);
            }
            if (checkAxisFloorId.Count > 0)
            {
                ShowCustomAxisNetwork(checkAxisFloorId);
            }
        }
        #region 查找最底部楼层Id
        /// <summary>
        /// 查找最底部楼层Id
        /// </summary>
        /// <param name="list"></param>
        /// <returns></returns>
        public int FindBottomFloorId(List<ModelFloor> list)
        {
            // Returns the ID of the floor with the smallest ShowID, counting -1000 as 0; ties keep
            // the earlier floor. An empty list throws.
            int modelFloorId = list[0].ID;
            int showId = (list[0].ShowID == -1000 ? 0 : list[0].ShowID);

            int count = list.Count;
            for (int i = 1; i < count; i++)
            {
                // Rewrites -1000 to 0 in the caller's objects, except on the first element, whose
                // value is only treated as 0.
                if (list[i].ShowID == -1000)
                {
                    list[i].ShowID = 0;
                }

                // Example: ShowIDs 3, -1000, -2, 1 pick the third floor; -1000 became 0, then -2
                // beat it.
                if (list[i].ShowID < showId)
                {
                    modelFloorId = list[i].ID;
                    showId = list[i].ShowID;
                }
            }

            return modelFloorId;
        }
        #endregion
        #region 施工信息/脚手架数据

        /// <summary>
        /// Sends the slave helper, the coordinates and the model path to the controller for
        /// scaffold preprocessing. It runs from LoadCommponent after the work segments.
        /// </summary>
        public void SendScaffoldData()
        {
            //发送 Hoops 构件算量分析 脚手架工程量算量处理 需要的数据
            var daoProjectModelCoordinate = new DaoProjectModelCoordinate(_modelDbHelper);
            List<ModelProjectModelCoordinate> listProjectModelCoord = daoProjectModelCoordinate.Get();
            // Same single-coordinate padding as ShowCustomAxisNetwork: a second entry with an
            // empty ProGuid and the same base point.
            if (listProjectModelCoord.Count == 1)
            {
                listProjectModelCoord.Add(new ModelProjectModelCoordinate() { ProGuid = "", BasePoint = listProjectModelCoord[0].BasePoint });
            }
            // _slaveDbHelper is whatever InitArgs or HoopsDivideEnd last set, and may be null.
            _controller.SendPreProcDataOfScaffold(_slaveDbHelper, listProjectModelCoord,_modelDbPath);
        }
        #endregion

        /// <summary>
        /// 获取图元的属性信息
        /// </summary>
        /// <param name="objID"></param>
        public List<Tuple<string,string,string>> GetEntObjAttrs(int objID, int floorID)
        {
            // Returns an empty list when the service yields no parameters.
            var attrs = new List<Tuple<string, string, string>>();
            ComponentService servie = new ComponentService();
            // Uses a new ComponentService and reads by model path, object ID and floor ID.
            List<ComEntParam> prms = servie.GetComEntParams(_modelDbPath, objID, floorID);
            if (prms != null)
            {
                // Every parameter becomes (name, value, "基本信息"), so all attributes fall under that
                // one group label.
                prms.ForEach(item => { attrs.Add(new Tuple<string, string, string>(item.ParmName, item.ParmValue, "基本信息")); });
            }
            return attrs;
        }
    }
}
