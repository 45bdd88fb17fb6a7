/*
 * Pages through problem reports from ProblemBLL and submits new ones. SeatchModel turns the bound
 * fields and paging state into a request, or returns null to stop. LoadItemsSourceAsync runs that
 * request on a worker thread, appends the page to ItemsSource and advances CurPage.
 * FetchMoreDataCommand triggers a load only while isLoadItemsSource is true. Busy is set while a
 * call runs and makes SeatchModel refuse new requests.
 */
using VeldeVo.CloudClient.BLL;
using VeldeVo.CloudClient.Model;
using VeldeVo.CloudCommon;
using VeldeVo.CloudCommon.Model;
using VeldeVo.Log;
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;

namespace VeldeVo.CloudClient.ViewModel
{
    public class ProblemViewModel : DependencyObject, INotifyPropertyChanged
    {
        #region 请求树界面级联
        public int ProblemID;

        private string _submitName;
        public string submitName
        {
            get { return _submitName; }
            set { _submitName = value; OnPropertyChanged("submitName"); }
        }

        private string _submitContact;
        public string submitContact
        {
            get { return _submitContact; }
            set { _submitContact = value; OnPropertyChanged("submitContact"); }
        }

        private string _Email;
        public string Email
        {
            get { return _Email; }
            set { _Email = value; OnPropertyChanged("Email"); }
        }
        private DateTime _addTime;
        public DateTime addTime
        {
            get { return _addTime; }
            set { _addTime = value; OnPropertyChanged("addTime"); }
        }

        private string _description;
        public string description
        {
            get { return _description; }
            set { _description = value; OnPropertyChanged("description"); }
        }
        private string _searchValue;
        public string searchValue
        {
            get { return _searchValue; }
            set { _searchValue = value; OnPropertyChanged("searchValue"); }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this,
                new PropertyChangedEventArgs(propertyName));
        }

        private bool _Busy = false;
        public bool Busy
        {
            get { return _Busy; }
            set { _Busy = value; OnPropertyChanged("Busy"); }
        }

        private int _curpage = 1;
        /// <summary>
        /// The next page to request. It starts at 1 and advances after each successful load;
        /// neither it, PageSize nor TotalCount raises change notifications.
        /// </summary>
        public int CurPage
        {
            get { return _curpage; }
            set { _curpage = value; }
        }

        private int _pagesize = 10;
        public int PageSize
        {
            get { return _pagesize; }
            set { _pagesize = value; }
        }

        private int _totalcount = 0;
        public int TotalCount
        {
            get { return _totalcount; }
            set { _totalcount = value; }
        }

        /// <summary>
        /// Cleared by SeatchModel whenever a page 1 request is built, and appended to by each
        /// successful load.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<mProblem> ItemsSource;

        readonly DelegateCommand fetchMoreDataCommand;
        public System.Windows.Input.ICommand FetchMoreDataCommand
        {
            get { return fetchMoreDataCommand; }
        }
        public bool isLoadItemsSource { get; set; }

        public ProblemViewModel(bool isLoad)
        {

            ItemsSource = new System.Collections.ObjectModel.ObservableCollection<mProblem>();

            isLoadItemsSource = isLoad;

            // The command does nothing when isLoadItemsSource is false; otherwise it requests the
            // next page.
            fetchMoreDataCommand = new DelegateCommand(() => {
                if (!isLoadItemsSource)
                {
                    return;
                }
                else
                    LoadItemsSourceAsync();
            }, null);
        }

        public mProblem SeatchModel()
        {
            //当前加载为第一页
            if (CurPage == 1)
            {
                // Page 1 means a fresh search, so earlier results are dropped before the request
                // is built.
                ItemsSource.Clear();
            }
            // Ceiling division: TotalCount 25 with PageSize 10 gives 3 pages, so once items are
            // loaded a CurPage of 4 returns null. An empty list is always allowed to load, which
            // covers the first request while TotalCount is still 0.
            int totalpage = (TotalCount + PageSize - 1) / PageSize;
            //不满足加载条件，不加载
            if ((ItemsSource.Count != 0 && CurPage > totalpage) || Busy)
            {
                // Also null while Busy, so a second load cannot start while one is running.
                return null;
            }
            else
            {
                return new mProblem()
                {
                    CurPage = CurPage,
                    PageSize = PageSize,
                    searchValue = searchValue,
                    subName = submitName,
                    Email = Email,
                    description = description,
                    contact= submitContact
                };
            }
        }


        /// <summary>
        /// 异步载入数据
        /// </summary>
        public void LoadItemsSourceAsync()
        {
            LoadItemsSourceAsync(SeatchModel());
        }

        /// <summary>
        /// 异步载入数据
        /// </summary>
        /// <param name="searchModel"></param>
        public async void LoadItemsSourceAsync(mProblem searchModel)
        {
            // A null request means SeatchModel refused to load, and nothing happens.
            if (searchModel == null)
                return;
            Busy = true;
            try
            {
                var Response = new mResult<mProblem>();
                // OrderBy is set to 1 on every load request.
                searchModel.OrderBy = 1;
                await Task.Run(() =>
                {
                    Response = ProblemBLL.Instance.GetProblem(searchModel);
                });

                // A failed or empty response resets TotalCount to 0 and leaves CurPage unchanged,
                // so the same page is requested next time.
                if (Response == null || !Response.Success || Response.Items == null)
                {
                    TotalCount = 0;
                    Busy = false;
                    return;
                }
                // Items are added after the await, back on the context the method was called from.
                // CurPage moves on only once the page is in.
                foreach (var item in Response.Items)
                {
                    ItemsSource.Add(item);
                }
                TotalCount = Response.TotalCount;
                CurPage++;
                Busy = false;
            }
            catch (Exception ex)
            {
                // Exceptions are logged by message only, and Busy is cleared so later loads are
                // not blocked.
                Busy = false;
                PmLog.Instance.Error(typeof(ProblemViewModel), ex.Message);
            }
        }

        /// <summary>
        /// 异步提交问题
        /// </summary>
        public void SubmitProblemAsync()
        {
            // Builds the request through SeatchModel, so the same guards apply: nothing is sent
            // while Busy or once a non-empty list has passed its last page. A page 1 state clears
            // ItemsSource first.
            SubmitProblemAsync(SeatchModel());
        }

        /// <summary>
        /// 异步提交问题
        /// </summary>
        /// <param name="searchModel"></param>
        public async void SubmitProblemAsync(mProblem searchModel)
        {
            if (searchModel == null)
                return;
            Busy = true;
            try
            {
                var Response = new mResult<mProblem>();
                await Task.Run(() =>
                {
                    Response = ProblemBLL.Instance.submitProblem(searchModel);
                });

                // Only Busy is changed by the outcome; the response is not otherwise used.
                if (Response == null || !Response.Success || Response.Items == null)
                {
                    Busy = false;
                    return;
                }              
                Busy = false;
            }
            catch (Exception ex)
            {
                Busy = false;
                PmLog.Instance.Error(typeof(ProblemViewModel), ex.Message);
            }
        }
        #endregion
    }
}
