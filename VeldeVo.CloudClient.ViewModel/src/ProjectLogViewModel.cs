/*
 * Pages a company's project operation log from the server into ItemssSource for a WPF list.
 * Filters come from bindable dependency properties (search text, begin and end dates) plus
 * ProjectId and a log type. Each successful query appends one page and advances CurrentSourcePage.
 * FetchMoreDataCommand asks for the next page with the last-used log type, so SearchRemoteSource
 * must be called once before it does anything. Administrators also get a clear-all action, which
 * wipes the company's log and then reloads the list with the old items removed.
 */
using System.Threading.Tasks;
using System.Windows;
using VeldeVo.CloudClient.BLL;
using VeldeVo.CloudClient.BLL.WebApiAgency;
using VeldeVo.CloudClient.Model;
using System;
using System.Collections.ObjectModel;
using System.Windows.Input;
using VeldeVo.CloudCommon.Model;
using VeldeVo.Log;

namespace VeldeVo.CloudClient.ViewModel
{
    public class ProjectLogViewModel : DependencyObject
    {

        #region 绑定属性
        /// <summary>
        /// 数据来源
        /// </summary>
        public ObservableCollection<ProjectLog> ItemssSource { get; set; } = new ObservableCollection<ProjectLog>();
        /// <summary>
        /// 项目名称
        /// </summary>
        public string ProjectName { get; set; }

        /// <summary>
        /// 当前项目ID
        /// </summary>
        public Guid ProjectId = Guid.Empty;

        /// <summary>
        /// 搜索时下一次查询的页面
        /// </summary>
        public int CurrentSourcePage = 1;

        /// <summary>
        /// Number of log rows requested per page; it is sent as the filter's PageSize on every
        /// query.
        /// </summary>
        public int PageSize = 30;

        /// <summary>
        /// 翻页到最后一页的时候才会更改为与CurrentSourcePage一致 这样FetchMoreData方法才能锁定查询范围
        /// </summary>
        public int TotalPageSize = 0;

        /// <summary>
        /// 当期查询的类型
        /// </summary>
        protected int SelectedProjectOperateLogType = -1;

        public static readonly DependencyProperty SearchValueProperty = DependencyProperty.Register("SearchValue", typeof(string), typeof(ProjectLogViewModel));
        public string SearchValue
        {
            get { return (string)GetValue(SearchValueProperty); }
            set { SetValue(SearchValueProperty, value); }
        }

        /// <summary>
        /// Defaults to Collapsed. The constructor switches it to Visible for admin users, and
        /// ClearProjectLogForSuperAdminAsync checks this value before doing anything.
        /// </summary>
        public static readonly DependencyProperty IsSuperAdminProperty = DependencyProperty.Register("IsSuperAdmin", typeof(Visibility), typeof(ProjectLogViewModel),
            new PropertyMetadata(Visibility.Collapsed));
        /// <summary>
        /// 超级管理员可以清除日志
        /// </summary>
        public Visibility IsSuperAdmin
        {
            get { return (Visibility)GetValue(IsSuperAdminProperty); }
            set { SetValue(IsSuperAdminProperty, value); }
        }

        /// <summary>
        /// Dates are kept as text and parsed with Convert.ToDateTime in SearchRemoteSource, so they
        /// follow the current culture's date format; an empty or whitespace value means no bound.
        /// </summary>
        public static readonly DependencyProperty BeginDateProperty = DependencyProperty.Register("BeginDate", typeof(string), typeof(ProjectLogViewModel));
        public string BeginDate
        {
            get { return (string)GetValue(BeginDateProperty); }
            set { SetValue(BeginDateProperty, value); }
        }

        public static readonly DependencyProperty EndDateProperty = DependencyProperty.Register("EndDate", typeof(string), typeof(ProjectLogViewModel));
        public string EndDate
        {
            get { return (string)GetValue(EndDateProperty); }
            set { SetValue(EndDateProperty, value); }
        }

        private Visibility _showbackbtn = Visibility.Collapsed;

        public Visibility ShowBackBtn
        {
            get { return _showbackbtn; }
            set { _showbackbtn = value; }
        }
        #endregion

        /// <summary>
        /// 构造 用于绑定命令
        /// </summary>
        public ProjectLogViewModel()
        {
            fetchMoreDataCommand = new DelegateCommand(
                () =>
                {
                    // A page of 1 means no search has succeeded yet, because each success
                    // increments the page. Fetching also stops once CurrentSourcePage equals
                    // TotalPageSize, which is set from the server's TotalCount; with TotalCount 3,
                    // after two successful loads the page counter is 3 and further fetches return
                    // here.
                    if (CurrentSourcePage == 1 || CurrentSourcePage == TotalPageSize)
                    {
                        return;
                    }
                    SearchRemoteSource(SelectedProjectOperateLogType);
                }, null
                );

            // Read once at construction, so a later change of the logged-in user does not update
            // the visibility.
            if (GlobalClientObject.Session.CurrentLoginUser.IsAdmin)
                IsSuperAdmin = Visibility.Visible;
        }

        /// <summary>
        /// 从服务端搜索
        /// </summary>
        /// <param name="selectedProjectOperateLogType"></param>
        public void SearchRemoteSource(int selectedProjectOperateLogType)
        {
            SearchRemoteSource(selectedProjectOperateLogType, false);
        }
        /// <summary>
        /// 从服务端搜索
        /// </summary>
        /// <param name="selectedProjectOperateLogType"></param>
        /// <param name="isClearOldVlues"></param>
        private void SearchRemoteSource(int selectedProjectOperateLogType, bool isClearOldVlues)
        {
            // Only the clear-all path passes true; the public overload appends, so paged results
            // accumulate.
            if (isClearOldVlues)
                ItemssSource.Clear();
            // Remembered so FetchMoreDataCommand and the reload after clearing repeat the same log
            // type.
            SelectedProjectOperateLogType = selectedProjectOperateLogType;
            var filter = new ProjectLogSearchModel();
            filter.PageSize = PageSize;
            filter.CurPage = CurrentSourcePage;
            // Guid.Empty leaves ProjectId unset on the filter, so the query is not limited to one
            // project.
            if (Guid.Empty != ProjectId)
            {
                filter.ProjectId = ProjectId;
            }
            try
            {
                if (!string.IsNullOrWhiteSpace(BeginDate))
                    filter.BeginDate = Convert.ToDateTime(BeginDate);
                if (!string.IsNullOrWhiteSpace(EndDate))
                    filter.EndDate = Convert.ToDateTime(EndDate);
                filter.LogContent = SearchValue;
                // -1 stands for all log types and is sent as a null LogType.
                if (selectedProjectOperateLogType == -1)
                    filter.LogType = null;
                else
                    filter.LogType = selectedProjectOperateLogType;
                filter.CoId = (GlobalClientObject.Session.CurrentLoginUser.CoId);
                var result = ProjectLogApiAgency.GetList(filter);
                // Only a successful result changes paging state: TotalPageSize takes the server's
                // TotalCount and the page counter moves on. A failed or null result therefore
                // leaves the next fetch asking for the same page.
                if (result != null && result.Success)
                {
                    this.TotalPageSize = result.TotalCount;
                    this.CurrentSourcePage++;
                    foreach (var item in result.Items)
                    {
                        ItemssSource.Add(item);
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors such as an unparseable date string are logged and then rethrown to the
                // caller.
                PmLog.Instance.Error(typeof(ProjectLogViewModel), ex);
                throw ex;
            }
        }

        public ICommand FetchMoreDataCommand
        {
            get { return fetchMoreDataCommand; }
        }

        private readonly DelegateCommand fetchMoreDataCommand;

        /// <summary>
        /// 超级管理员清空全部日志
        /// </summary>
        public async Task ClearProjectLogForSuperAdminAsync()
        {
            if (IsSuperAdmin != Visibility.Visible)
                return;
            // The server call runs on a thread-pool task. Its failures, including .Value throwing
            // when CoId is null, are logged and swallowed, and the reload below still runs.
            await Task.Factory.StartNew(() =>
            {
                try
                {
                    var coId = GlobalClientObject.Session.CurrentLoginUser.CoId.Value;
                    ProjectLogApiAgency.ClearLog(coId);
                }
                catch (Exception ex)
                {
                    PmLog.Instance.Error(typeof(ProjectLogViewModel), ex);
                }
            });
            // Back on the awaiting context, the list is emptied and refilled using the last
            // selected log type and the current page counter.
            SearchRemoteSource(SelectedProjectOperateLogType, true);
        }
    }
}
