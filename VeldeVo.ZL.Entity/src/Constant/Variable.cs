/*
 * Holds the program's global values: file and folder paths built from the application base
 * directory, lazily loaded WPF icon images, node-type filter arrays, and UI prompt strings. Path
 * members come in two forms. Static fields have their strings built once, when the class is first
 * initialized. Properties rebuild the string on every read. The images and three of the four
 * filter arrays are created on first access and cached in private static fields, so later reads
 * return the same instance. The nested NodeFilter class is private and is reached only through the
 * public filter properties near the end of the class.
 */
using System;
using System.Windows.Media.Imaging;

namespace VeldeVo.ZL.Entity.Constant
{
    /// <summary>
    /// 主程序全局静态变量定义
    /// </summary>
    public static class Variable
    {
        /// <summary>
        /// 数据库加密密码：这里的 SQLite 不加密，见 ZLWork3_PackGlobal
        /// </summary>
        public const string DEFAULT_ENCRYPT_PASSWORD = ZLWork3_PackGlobal.CONST_SQLITE_PASSWORD;

        /// <summary>
        /// 当前应用程序的根目录
        /// </summary>
        public static string CurrentAppPath
        {
            // BaseDirectory ordinarily ends with a directory separator, which is why every path
            // below appends its relative part straight after CurrentAppPath without adding one.
            get { return AppDomain.CurrentDomain.BaseDirectory; }
        }


        /// <summary>
        /// 系统数据库文件
        /// </summary>
        public static string SystemDbFile
        {
            // Rebuilt on every read; for a base of D:\Soft\ this yields
            // D:\Soft\SystemCache\Sys.ccache.
            get { return string.Format(@"{0}SystemCache\Sys.ccache", CurrentAppPath); }
        }

        /// <summary>
        /// 用户配置数据库文件
        /// </summary>
        public static string UserConfigDbFile
        {
            // The same UserConfigFileDESKey value supplies both the folder name under DataCache
            // and the file name inside DataBase. Because this is a property, it reads
            // UserConfigFileDESKey at call time, so a reassignment of that field shows up in the
            // next returned path.
            get { return string.Format(@"{0}DataCache\{1}\DataBase\{2}", CurrentAppPath, UserConfigFileDESKey, UserConfigFileDESKey); }
        }

        #region CCtrl数据操作dll及依赖程序文件

        /// <summary>
        /// Unlike the properties in this region, this and the following static fields are formatted
        /// once during type initialization. They capture CurrentAppPath at that moment and keep
        /// that string until some code reassigns them.
        /// </summary>
        public static string SpecailCharFile = String.Format(@"{0}PMCtrl\SpecialChar.ptx", CurrentAppPath);
        /// <summary>
        /// Ends with a backslash, so callers can append a file name directly; TempFloder and
        /// PTTempFloder follow the same rule, while UserDefaultNodePathFloder does not end with
        /// one.
        /// </summary>
        public static string ArchitectureFloder = String.Format(@"{0}PMCtrl\{1}\", CurrentAppPath, "PRJPA");

        /// <summary>
        /// 临时文件夹
        /// </summary>
        public static string TempFloder = String.Format(@"{0}PMCtrl\{1}", CurrentAppPath, @"Temp\");

        /// <summary>
        /// 临时文件夹
        /// </summary>
        public static string PTTempFloder = String.Format(@"{0}PMCtrl\{1}", CurrentAppPath, @"PTTemp\");

        /// <summary>
        /// Word处理
        /// </summary>
        public static string CellCtrl5U
        {
            // Points at a dependency file inside the PMCtrl folder; like the other properties
            // here, the string is rebuilt from CurrentAppPath on each access.
            get { return string.Format(@"{0}PMCtrl\pmCell.dll", CurrentAppPath); }
        }

        /// <summary>
        /// 银瑞报表处理文件
        /// </summary>
        public static string YRWXls
        {
            get { return string.Format(@"{0}PMCtrl\YRwXls.dll", CurrentAppPath); }
        }
        /// <summary>
        /// 福昕PFD Reader
        /// </summary>
        public static string FoxitReader
        {
            // A full path to an executable in its own subfolder of PMCtrl, not a folder path, so
            // nothing should be appended to it.
            get { return String.Format(@"{0}PMCtrl\FoxitReader\FoxitReader.exe", CurrentAppPath); }
        }

        /// <summary>
        /// 清华山维读文件
        /// </summary>
        public static string CellReadCtrl
        {
            get { return String.Format(@"{0}PMCtrl\pmCellForRead.dll", CurrentAppPath); }
        }

        /// <summary>
        /// 工程文件夹
        /// </summary>
        public static string ProjectFolder
        {
            // Ends with a separator, as do TemplateFolder and ExampleProjectFolder, so child paths
            // are formed by plain concatenation.
            get { return String.Format(@"{0}PMCtrl\Project\", CurrentAppPath); }
        }

        /// <summary>
        /// 模板文件夹（加密*.pmpkg)
        /// </summary>
        public static string TemplateFolder
        {
            get { return String.Format(@"{0}PMCtrl\Template\", CurrentAppPath); }
        }

        /// <summary>
        /// 范例项目文件夹
        /// </summary>
        public static string ExampleProjectFolder
        {
            // A read-only property, so unlike the static path fields it cannot be reassigned; it
            // is recomputed from CurrentAppPath each time.
            get { return String.Format(@"{0}PMCtrl\ExampleProject\", CurrentAppPath); }
        }

        /// <summary>
        /// 加密锁处理文件
        /// </summary>
        public static string PmRockeyLogCtrlDllFile = String.Format(@"{0}PMCtrl\{1}\{2}", CurrentAppPath, "ProjectTabView", "PRKLogCtrl.dll");
        /// <summary>
        /// 加密锁所在库配置文件
        /// </summary>
        public static string JencliIniFile = String.Format(@"{0}PMCtrl\{1}\{2}", CurrentAppPath, "ProjectTabView", "jencli.ini");
        /// <summary>
        /// 用户配置文件指向
        /// </summary>
        public static string UserConfigIniFile = String.Format(@"{0}PMCtrl\{1}\{2}", CurrentAppPath, "ProjectTabView", "UserConfig.config");
        /// <summary>
        /// 用户的节点默认节点归类目录文件
        /// </summary>
        public static string UserDefaultNodePathFloder = String.Format(@"{0}PMCtrl\{1}\{2}", CurrentAppPath, "ProjectTabView", "DefNodePath");
        /// <summary>
        /// 用户自建的节点默认归类文件扩展
        /// </summary>
        public static string UserDefaultNodeFileExtText = ".deff";
        /// <summary>
        /// 用户自建的节点默认归类
        /// </summary>
        public static string UserDefaultNodeFileExtJson = ".defj";

        /// <summary>
        /// 默认的评论功能配置文件
        /// </summary>
        public static string DefaultCommentFilePath = String.Format(@"{0}PMCtrl\{1}\{2}", CurrentAppPath, "ProjectTabView", "CommentCongfig.comn");
        /// <summary>
        /// 保存的评论设置
        /// </summary>
        public static string UserCommentFilePath = String.Format(@"{0}PMCtrl\{1}\{2}", CurrentAppPath, "ProjectTabView", "UserCommentCongfig.comn");
        /// <summary>
        /// 保存查找及定位历史列表文件
        /// </summary>
        public static string UserSearchAndLocationPath = String.Format(@"{0}PMCtrl\{1}\{2}", CurrentAppPath, "ProjectTabView", "SearchAndLocationList");
        /// <summary>
        /// 从缓存获取的常规模板数据
        /// </summary>
        public static string UserCloudTemplateCacheFilePath = String.Format(@"{0}PMCtrl\{1}\{2}", CurrentAppPath, "ProjectTabView", "CloudTemplateCache.ctch");
        /// <summary>
        /// 从缓存获取的地区列表
        /// </summary>
        public static string UserCloudAreaCacheFilePath = String.Format(@"{0}PMCtrl\{1}\{2}", CurrentAppPath, "ProjectTabView", "CloudAreaCache.ctch");
        /// <summary>
        /// 从缓存获取的专业规范列表
        /// </summary>
        public static string UserCloudSpecCacheFilePath = String.Format(@"{0}PMCtrl\{1}\{2}", CurrentAppPath, "ProjectTabView", "CloudSpecCache.ctch");
        /// <summary>
        ///根据资料模板报审表的变换，相应保存的配置文件
        /// </summary>
        public static string UserTempReportSwithFilePath = String.Format(@"{0}PMCtrl\{1}\{2}", CurrentAppPath, "ProjectTabView", "TempReportSwithFile.ctch");
        /// <summary>
        /// 打印纸张的默认设置：按表格自身的纸张打印（自动选纸）
        /// </summary>
        public static string PrintDefaultSetting = "自动选纸";


        /// <summary>
        /// 版本自动升级检测文件
        /// </summary>
        public static string AutoVersionFilePath = String.Format(@"{0}PMCtrl\{1}", CurrentAppPath, "PMAutoUpdate.exe");
        /// <summary>
        /// 保存最近打开工程的缓存数据
        /// </summary>
        public static string OpenProjectHistoryFilePath = String.Format(@"{0}PMCtrl\{1}\{2}", CurrentAppPath, "ProjectTabView", "OpenProjectHistory.json");
        /// <summary>
        /// 保存定时备份工程的缓存数据
        /// </summary>
        public static string ProjectBackupFilePath = String.Format(@"{0}PMCtrl\{1}\{2}", CurrentAppPath, "ProjectTabView", "ProjectBackup.json");
        /// <summary>
        /// 系统运行环境异常备份工程文件夹
        /// </summary>
        public static string SystemBackupFolderPath = String.Format(@"{0}PMCtrl\{1}\{2}", CurrentAppPath, "ProjectTabView", "PMBackup");
        /// <summary>
        /// 编译程序集后的定义值
        /// </summary>
        public static string UserConfigFileDESKey = "4547A96524FE3D8C2B3C4B3ED580466E";

        #endregion

        #region 静态常量

        /// <summary>
        /// A static field rather than a const, so any code can reassign it, and referencing
        /// assemblies read its current value at run time instead of a compiled-in copy.
        /// </summary>
        public static string AllCountryAreaCode = "000000000000";

        /// <summary>
        /// Also a mutable static field rather than a const, so the value is looked up at run time
        /// wherever it is compared.
        /// </summary>
        public static int ErrorCode_IsOtherUserLogin = -19;

        #region 文档帮助手册


        /// <summary>
        /// 帮助文档
        /// </summary>
        public static string HelpFilePath = String.Format(@"{0}HelpManual.exe", CurrentAppPath);
        #endregion

        /// <summary>
        /// 每秒处理的文件数
        /// </summary>
        public static int PerSecondHandlerFileCount = 3;

        /// <summary>
        /// 每张表格的处理时间
        /// </summary>
        public static int PerCellTableHandlerTime = 6;

        #endregion

        #region 静态资源

        /// <summary>
        /// 静态资源
        /// </summary>
        public static class Resources
        {
            #region 图片

            /// <summary>
            /// tick图标
            /// </summary>
            private static object _checkImage;

            /// <summary>
            /// 成功图标
            /// </summary>
            private static object _success16Image;

            /// <summary>
            /// 错误图标
            /// </summary>
            private static object _error16Image;

            /// <summary>
            /// 警告图标
            /// </summary>
            private static object _hint16Image;

            /// <summary>
            /// 已下载
            /// </summary>
            private static object _downloadImage;

            /// <summary>
            /// 未下载
            /// </summary>
            private static object _undownloadImage;

            /// <summary>
            /// 未更新
            /// </summary>
            private static object _unUpdatedImage;

            /// <summary>
            /// 未授权
            /// </summary>
            private static object _unauthorizedImage;

            /// <summary>
            /// 选择
            /// </summary>
            private static object _authorizedImage;

            /// <summary>
            /// info
            /// </summary>
            private static object _infoImage;

            /// <summary>
            /// Tick图片资源路径
            /// </summary>
            public static object CheckImage
            {
                // The BitmapImage is created on the first read and stored in _checkImage, so every
                // later read returns that same object. The declared type is object, so callers
                // that need image members must cast.
                get
                {
                    if (_checkImage == null)
                    {
                        // The pack URI names the CodingNote.Resources assembly and a path inside
                        // it. This Uri overload, without a UriKind, still parses it as absolute,
                        // which matches the explicit UriKind.Absolute used by the next three
                        // getters.
                        _checkImage = new BitmapImage(new Uri("pack://application:,,,/CodingNote.Resources;component/Image/Tick.ico.png"));
                    }
                    return _checkImage;
                }
            }

            /// <summary>
            /// 成功图片资源路径
            /// </summary>
            public static object Success16Image
            {
                // Same pattern as CheckImage, backed by _success16Image: the first read loads the
                // image from the resource assembly and all later reads reuse it.
                get
                {
                    if (_success16Image == null)
                    {
                        _success16Image = new BitmapImage(new Uri(@"pack://application:,,,/CodingNote.Resources;component/Image/Success16.ico.png", UriKind.Absolute));
                    }
                    return _success16Image;
                }
            }

            /// <summary>
            /// 错误图片资源路径
            /// </summary>
            public static object Error16Image
            {
                get
                {
                    if (_error16Image == null)
                    {
                        _error16Image = new BitmapImage(new Uri(@"pack://application:,,,/CodingNote.Resources;component/Image/Error16.ico.png", UriKind.Absolute));
                    }
                    return _error16Image;
                }
            }

            /// <summary>
            /// 警告图片资源
            /// </summary>
            public static object Hint16Image
            {
                get
                {
                    if (_hint16Image == null)
                    {
                        _hint16Image = new BitmapImage(new Uri(@"pack://application:,,,/CodingNote.Resources;component/Image/Hint16.ico.png", UriKind.Absolute));
                    }
                    return _hint16Image;
                }
            }

            /// <summary>
            /// 已下载图片资源
            /// </summary>
            public static object DownloadImage
            {
                get
                {
                    if (_downloadImage == null)
                    {
                        _downloadImage = new BitmapImage(new Uri("pack://application:,,,/CodingNote.Resources;component/Image/Download.png"));
                    }
                    return _downloadImage;
                }
            }

            /// <summary>
            /// 未下载图片资源
            /// </summary>
            public static object UndownloadImage
            {
                get
                {
                    if (_undownloadImage == null)
                    {
                        _undownloadImage = new BitmapImage(new Uri("pack://application:,,,/CodingNote.Resources;component/Image/Undownload.png"));
                    }
                    return _undownloadImage;
                }
            }

            /// <summary>
            /// 未更新图片资源
            /// </summary>
            public static object UnUpdatedImage
            {
                get
                {
                    if (_unUpdatedImage == null)
                    {
                        _unUpdatedImage = new BitmapImage(new Uri("pack://application:,,,/CodingNote.Resources;component/Image/UnUpdated.png"));
                    }
                    return _unUpdatedImage;
                }
            }

            /// <summary>
            /// 未授权图片资源
            /// </summary>
            public static object UnauthorizedImageImage
            {
                get
                {
                    if (_unauthorizedImage == null)
                    {
                        _unauthorizedImage = new BitmapImage(new Uri("pack://application:,,,/CodingNote.Resources;component/Image/Unauthorized.png"));
                    }
                    return _unauthorizedImage;
                }
            }

            /// <summary>
            /// 已授权图片资源
            /// </summary>
            public static object AuthorizedImageImage
            {
                get
                {
                    if (_authorizedImage == null)
                    {
                        _authorizedImage = new BitmapImage(new Uri("pack://application:,,,/CodingNote.Resources;component/Image/Authorized.png"));
                    }
                    return _authorizedImage;
                }
            }

            /// <summary>
            /// 提示图片资源
            /// </summary>
            public static object InfoImage
            {
                // Same first-read caching as the other icons, here backed by _infoImage. If the
                // constructor throws, the assignment never happens and the field stays null, so
                // the next read tries to load again.
                get
                {
                    if (_infoImage == null)
                    {
                        _infoImage = new BitmapImage(new Uri("pack://application:,,,/CodingNote.Resources;component/Image/Info16.ico.png"));
                    }
                    return _infoImage;
                }
            }

            #endregion
        }

        #endregion

        #region 子分项种类过滤

        /// <summary>
        /// 子分项种类过滤
        /// </summary>
        private static class NodeFilter
        {
            /// <summary>
            /// 绑定模板-类型过滤
            /// 文件 51  文件夹 487
            /// </summary>
            private static int[] _bindingNodeFilter;
            /// <summary>
            /// 模板汇总-类型过滤
            /// SheetName 61  Sheet 62  ExampleSheet 63
            /// </summary>
            private static int[] _collectNodeFilter;
            /// <summary>
            /// Cache for GetBackStateNodeFilter, left null until that method is first called.
            /// </summary>
            private static int[] _backStateNodeFilter;

            /// <summary>
            /// 绑定模板-类型过滤
            /// 文件 51  文件夹 487
            /// </summary>
            public static int[] GetBindingNodeFilter()
            {
                // The array is built only once. The same instance is handed to every caller
                // through BindingNodeFilter, so writing to one of its elements changes what every
                // later caller sees.
                if (_bindingNodeFilter == null)
                {
                    _bindingNodeFilter = new int[] { 51, 487 };
                }
                return _bindingNodeFilter;
            }

            /// <summary>
            /// 模板汇总-类型过滤
            /// SheetName 61  Sheet 62  ExampleSheet 63
            /// </summary>
            public static int[] GetCollectNodeFilter()
            {
                if (_collectNodeFilter == null)
                {
                    _collectNodeFilter = new int[] { 61, 62, 63 };
                }
                return _collectNodeFilter;
            }

            /// <summary>
            /// 后台状态过滤-类型过滤
            /// </summary>
            public static int[] GetBackStateNodeFilter()
            {
                // Same cache-on-first-call rule as GetBindingNodeFilter; the array holds one type
                // value, 16.
                if (_backStateNodeFilter == null)
                {
                    _backStateNodeFilter = new int[] { 16 };
                }
                return _backStateNodeFilter;
            }

            /// <summary>
            /// 工程节点-类型过滤
            /// 文件夹 2  标段 1  单位工程 3
            /// </summary>
            public static int[] GetProjectNodeFilter()
            {
                // Unlike the other three getters, this one allocates a new array on every call.
                // Each caller gets its own copy, so changes to it affect no one else. The order 2,
                // 1, 3 is kept as written.
                return new int[] { 2, 1, 3 };
            }
        }

        /// <summary>
        /// 绑定模板-类型过滤
        /// 文件 51  文件夹 487
        /// </summary>
        public static int[] BindingNodeFilter
        {
            // Public entry to the private NodeFilter cache; reading this property several times
            // returns the same array instance.
            get { return NodeFilter.GetBindingNodeFilter(); }
        }

        /// <summary>
        /// 模板汇总-类型过滤
        /// SheetName 61  Sheet 62  ExampleSheet 63
        /// </summary>
        public static int[] CollectNodeFilter
        {
            // Returns the cached three-element array from NodeFilter, so repeated reads share one
            // instance and see any element changes made through it.
            get { return NodeFilter.GetCollectNodeFilter(); }
        }

        /// <summary>
        /// 后台状态过滤-类型过滤
        /// </summary>
        public static int[] BackStateNodeFilter
        {
            // Forwards to the cached one-element array, so it behaves like BindingNodeFilter with
            // respect to sharing.
            get { return NodeFilter.GetBackStateNodeFilter(); }
        }

        /// <summary>
        /// 工程节点-类型过滤
        /// 文件夹 2  标段 1  单位工程 3
        /// </summary>
        public static int[] ProjectNodeFilter
        {
            // Each read returns a fresh array, so comparing two reads by reference gives false
            // even though their contents match.
            get { return NodeFilter.GetProjectNodeFilter(); }
        }

        #endregion

        #region 文档程序提示与取值

        /// <summary>备份工程文件后缀</summary>
        public const string BackupProjectExtension = Constant.Exts.ProjectBackup;
        /// <summary>范例工程数据文件后缀</summary>
        public const string ModelData = Constant.Exts.ProjectDataBase;
        /// <summary>验收部位单行显示的配置值</summary>
        public const string InspectPartRowSignalUserValue = Constant.InspectPartRowType.PorjectPartSignal;
        /// <summary>验收部位多行显示的配置值</summary>
        public const string InspectPartRowMutiUserValue = Constant.InspectPartRowType.PorjectPartMutl;
        /// <summary>评定记录仅显示计数项目的配置值</summary>
        public const string ProjectInspectDisplayOnlyCount = Constant.ProjectInspectDisplayType.OnlyCountProject;
        /// <summary>评定记录显示全部项目的配置值</summary>
        public const string ProjectInspectDisplayAllUserValue = Constant.ProjectInspectDisplayType.AllProject;
        /// <summary>
        /// A plain message constant. Const values are copied into referencing assemblies at compile
        /// time, so changing one of these strings requires those callers to be rebuilt before they
        /// show the new text.
        /// </summary>
        public const string AddPositionSuccess = "添加到构件位置库成功！";
        public const string EditArchitetureTip = "修改构件名称";
        public const string EditCellArchitetureTip = "构件名称";
        public const string NotHasMappeTempBuildCell = "当前模板没有可映射的构件表格！";
        /// <summary>
        /// Two placeholders for string.Format: {0} goes before the contact phrase and {1} after
        /// 联系：. Both arguments must be supplied, or Format throws FormatException.
        /// </summary>
        public const string NotInDevelopment = "该功能暂未开放。{0}如需使用请联系：{1}";
        public const string ProjectHasNotAnyBuilds = "当前工程没有任何构件！";
        public const string TempOperSafescoreOfCells = "正在计算安全评分，请稍候...";
        public const string TreeViewNodeIsNotExists = "所选节点不存在！";
        public const string StrNoOpenProject = "请先打开工程！";
        public const string StrNoOpenTemplate = "请先打开模板！";
        /// <summary>
        /// One placeholder; string.Format(StrNullAlertMessages, iPro["search"]) yields 请输入查找内容！.
        /// </summary>
        public const string StrNullAlertMessages = "请输入{0}！";
        /// <summary>
        /// Formatting with iPro["ProjectRange"] gives 正在工程中查找，请稍候..., and with
        /// iPro["templateRange"] the word 模板 is inserted instead.
        /// </summary>
        public const string StrSearchAlertMessages = "正在{0}中查找，请稍候...";
        /// <summary>查找界面中各输入项与范围的显示名</summary>
        public static readonly System.Collections.Generic.Dictionary<string, string> iPro = new System.Collections.Generic.Dictionary<string, string>
        {
            { "search", "查找内容" },
            { "ProjectRange", "工程" },
            { "templateRange", "模板" }
        };

        #endregion
    }
}
