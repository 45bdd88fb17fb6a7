/*
 * Loads the server's project list page by page into ItemSource, and separately fills companys with
 * the visible companies. CurPage drives paging. At 1 the collection is recreated, and each
 * successful page appends its items, updates TotalCount and moves CurPage forward.
 * FetchMoreDataCommand does nothing while CurPage is 1, so the first page must come from a direct
 * call to LoadRemoteSourceAsync. Busy stops overlapping page loads. After a page arrives, the
 * first listed project becomes the session's current project if none is set, and loadedEvent
 * fires.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using VeldeVo.CloudClient.Model;
using VeldeVo.CloudClient.Model.ModelCCBIM;
using Newtonsoft.Json;
using VeldeVo.CloudClient.BLL;
using VeldeVo.Log;
using VeldeVo.CloudCommon.Model;
using System.Linq;

namespace VeldeVo.CloudClient.ViewModel
{
    public class ManagementProjectViewModel : DependencyObject, INotifyPropertyChanged
    {
        /// <summary>
        /// getCompanyInfo clears and refills this same instance instead of replacing it, so
        /// bindings to it keep working.
        /// </summary>
        public ObservableCollection<Company_CCBIM> companys { get; set; } = new ObservableCollection<Company_CCBIM>();

        private int _curpage = 1;
        private int _pagesize = 9;
        private int _pagecount = 0;
        private int _totalcount = 0;

        public int CurPage
        {
            get { return _curpage; }
            set
            {
                _curpage = value;
            }
        }

        public int PageSize
        {
            get { return _pagesize; }
            set { _pagesize = value; }
        }

        public int PageCount
        {
            get { return _pagecount; }
            set { _pagecount = value; }
        }

        public int TotalCount
        {
            get { return _totalcount; }
            set { _totalcount = value; OnPropertyChanged("TotalCount"); }
        }

        public int? _projecttype = null;
        public int? ProjectType
        {
            get { return this._projecttype; }
            set { this._projecttype = value; }
        }

        public int? _coid = null;
        public int? CoID
        {
            get { return this._coid; }
            set { this._coid = value; }
        }
        public string SearchName { get; set; }
        
        private string _selProName = "全部项目";
        public string SelProName
        {
            get { return this._selProName; }
            set { this._selProName = value; this.OnPropertyChanged("SelProName"); }
        }

        public int? DeadLineStatus { get; set; }
        #region 依赖属性 数据绑定
        /// <summary>
        /// 排序字段
        /// </summary>
        public string SortProperty
        {
            get { return (string)GetValue(SortPropertyProperty); }
            set { SetValue(SortPropertyProperty, value); }
        }
        public static readonly DependencyProperty SortPropertyProperty =
            DependencyProperty.Register("SortProperty", 
                typeof(string), 
                typeof(ManagementProjectViewModel),
                new PropertyMetadata("UpdateEndDate"));

        /// <summary>
        /// 数据源
        /// </summary>
		public ObservableCollection<ManagementProjectInfoViewModel> ItemSource
        {
            get { return (ObservableCollection<ManagementProjectInfoViewModel>)GetValue(ItemSourceProperty); }
            set { SetValue(ItemSourceProperty, value); }
        }
        /// <summary>
        /// ItemSource has no default value, so LoadRemoteSourceAsync must first run with CurPage at
        /// 1, which creates the collection. Otherwise ItemSource.Count is read on null.
        /// </summary>
        public static readonly DependencyProperty ItemSourceProperty =
            DependencyProperty.Register("ItemSource",
                typeof(ObservableCollection<ManagementProjectInfoViewModel>), 
                typeof(ManagementProjectViewModel));
        #endregion
        public ManagementProjectViewModel()
        {
             fetchMoreDataCommand = new DelegateCommand(() =>
                             {
                                 // The command only fetches later pages. Page 1 is expected to
                                 // have been loaded by a direct call.
                                 if (CurPage == 1)
                                     return;
                                 this.LoadRemoteSourceAsync();
                             }, null);
        }


        public async void LoadRemoteSourceAsync()
        {
            // A new collection is assigned rather than the old one cleared, so the bound view gets
            // a fresh list.
            if (CurPage == 1)
            {
                ItemSource = new ObservableCollection<ManagementProjectInfoViewModel>();
            }
            // This is ceiling division: TotalCount 20 with PageSize 9 gives (20 + 8) / 9 = 3
            // pages. TotalCount 0 gives 0 pages, so loading then goes ahead only while ItemSource
            // is empty.
            var totalPageNum = (TotalCount + PageSize - 1) / PageSize;
            // After page 3 of 3 loads, CurPage becomes 4, and later calls do nothing until CurPage
            // is reset to 1.
            if (ItemSource.Count == 0 || CurPage <= totalPageNum)
            {
                // A call made while a request is outstanding returns at once, so repeated fetch
                // commands do not load the same page twice.
                if (Busy) return;
                try
                { 
                    ProjectQuery pQuery = new ProjectQuery();
                    pQuery.pageSize = PageSize;
                    pQuery.currentPage = CurPage;
                    pQuery.coId = this.CoID;
                    pQuery.projectType = this.ProjectType;
                    pQuery.deadLineStatus = this.DeadLineStatus;
                    pQuery.searchName = this.SearchName;
                    Busy = true;
                    // The server call runs on a thread pool thread. The rest of the method resumes
                    // on the calling context, which matters because ItemSource is a dependency
                    // property bound to the thread that created this object.
                    var serverResult = await System.Threading.Tasks.Task.Run(() => ProjectBll.Instance.ProjectList_WEB(pQuery));
                    if (serverResult != null && serverResult.Success == true)
                    {
                        if (serverResult.Items != null)
                        {
                            // The server items are converted to ManagementProjectInfoViewModel by
                            // a JSON round trip, which matches properties by name.
                            var jsonData = JsonConvert.SerializeObject(serverResult.Items);
                            var proList = JsonConvert.DeserializeObject<List<ManagementProjectInfoViewModel>>(jsonData);
                            foreach (var item in proList)
                            {
                                ItemSource.Add(item);
                            }                           
                            TotalCount = serverResult.TotalCount;
                            Busy = false;
                            // CurPage moves forward only on a successful response with non-null
                            // Items. On failure it stays where it is, so the next call asks for
                            // the same page again.
                            CurPage = CurPage + 1;
                            if (ItemSource!=null && ItemSource.Count != 0)
                            {
                                //设置当前选中项目
                                if(GlobalClientObject.Session.CurrentLoginUser.UserCurProject == null)
                                {
                                    mClientProjectExt defaultPro = new mClientProjectExt() {
                                        ProjectID = new Guid(ItemSource.FirstOrDefault().pjId),
                                        ProjectName = ItemSource.FirstOrDefault().pjName,
                                        CoID = ItemSource.FirstOrDefault().coId,
                                        UsedSpaceSize = ItemSource.FirstOrDefault().usedSpace,
                                        MaxSpaceSize = ItemSource.FirstOrDefault().allSpace,
                                        deadLineStr = ItemSource.FirstOrDefault().deadLineStr,
                                        deadLineStatus =ItemSource.FirstOrDefault().deadLineStatus,
                                        deadLine = ItemSource.FirstOrDefault().deadLine,
                                    };
                                    GlobalClientObject.Session.CurrentLoginUser.UserCurProject = defaultPro;
                                }
                            }
                            // This is raised after every page whose Items is non-null, whether or
                            // not the page held any projects.
                            this.loadedEvent?.Invoke();
                        }
                        else
                        {
                            Busy = false;
                        }
                    }
                    else
                    {
                        Busy = false;
                    }
                }
                catch (Exception ex)
                {
                    Busy = false;
                    // Only the exception message is logged, under the ProjectBll type.
                    PmLog.Instance.Error(typeof(ProjectBll), ex.Message);
                }
            }
        }

        public delegate void NoProHandler();
        /// <summary>
        /// 加载没有项目事件
        /// </summary>
        public event NoProHandler loadedEvent;

        private readonly DelegateCommand fetchMoreDataCommand;
        public ICommand FetchMoreDataCommand { get { return fetchMoreDataCommand; } }

        
        private bool _busy = false;
        public bool Busy
        {
            get { return _busy; }
            set { _busy = value; OnPropertyChanged("Busy"); }
        }

        private bool _busyCom = false;
        /// <summary>
        /// The _busyCom flag skips calls made while a request is in progress. The finally block
        /// resets it on every exit, including the early return.
        /// </summary>
        public async void getCompanyInfo()
        {
            if (_busyCom) return;
            try
            {
                _busyCom = true;
                var result = await System.Threading.Tasks.Task.Run(() => UserInfoBLL.Instance.visibleCompanyList_CCBIM());
                // On a failed result the previous company list is left as it was.
                if (result.Success == false) return;
                this.companys.Clear();
                if (result.Items != null)
                {
                    foreach (var com in result.Items)
                    {
                        this.companys.Add(com);
                    }
                }
            }
            catch (Exception ex)
            {
                PmLog.Instance.Error(this.GetType(), ex);
            }
            finally
            {
                _busyCom = false;
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName) {
            if (this.PropertyChanged != null) {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
