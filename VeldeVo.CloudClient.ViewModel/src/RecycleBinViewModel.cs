/*
 * Drives a paged recycle-bin list. Load builds a query from SearchCondition, fetches one page from
 * the RecycleBin web API, replaces Items on the UI thread, and updates the total and page count.
 * Restore and permanent delete send the selected items' IDs to the same endpoint with PUT or
 * DELETE, lower TotalCount by the number sent, and reload. Busy stops a second Load from starting
 * while one is running, and isSearching decides whether SearchValue filters the next load by
 * business name. The Async wrappers run the work on the thread pool, which is why Load changes
 * Items through the Dispatcher.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using VeldeVo.CloudClient.BLL;
using VeldeVo.Log;
using VeldeVo.CloudClient.Model;

using VeldeVo.CloudCommon.Model;
using System.Collections.ObjectModel;
using System.Windows;
using System.Threading.Tasks;
using System.Windows.Input;
using System.Collections;

using VeldeVo.Common;
using VeldeVo.Common.Extension;

namespace VeldeVo.CloudClient.ViewModel
{
    public class RecycleBinViewModel : DependencyObject, IDisposable, INotifyPropertyChanged
    {
        /// <summary>
        /// Created once in the constructor. Load changes it only through the Dispatcher, so the
        /// bound view sees changes on its own thread.
        /// </summary>
        public ObservableCollection<RecycleBin> Items;
        public RecycleBin SearchCondition;

        private int _itemsCount;
        private int _totalCount;

        private readonly DelegateCommand fetchMoreDataCommand;

        public Task LoadAsync() => Task.Run(() => Load());

        private int _curpage;
        private int _pagesize;
        private int _pagecount;
        private bool _busy;

        private int _totalPageNum;

        public RecycleBinViewModel()
        {
            Items = new ObservableCollection<RecycleBin>();
            // Load overwrites CurPage and PageSize here with this object's own values each time,
            // so the 1 and 30 set now are not what gets sent.
            SearchCondition = new RecycleBin()
            {
                CurPage = 1,
                PageSize =30
            };

            // TotalCount starts at 1 so the first Load sees one page and is allowed to run.
            _totalCount = 1;
            _curpage = 1;
            _pagesize = 10;
            _pagecount = 0;
            _busy = false;
            this.isSearching = false;
            // Loads the current page only when CurPage is above 1; on page 1 the command does
            // nothing.
            fetchMoreDataCommand = new DelegateCommand(() =>
            {
                if (CurPage == 1)
                {

                }
                else
                {
                    LoadAsync();
                }
            }, null);
        }

        public void Load()
        {
            // Clamping to 1 keeps the page count at least 1, for example after deletes drive
            // TotalCount to 0.
            if (TotalCount < 1) TotalCount = 1;
            // Ceiling division: with TotalCount 31 and PageSize 10, (31 + 9) / 10 = 4 pages.
            int totalpagenum = (TotalCount + PageSize - 1) / PageSize;
            // Steps back one page when the current page no longer exists. With 21 items, 10 per
            // page and CurPage 4, there are 3 pages, so CurPage becomes 3.
            if (CurPage == totalpagenum + 1) CurPage--;
            SearchCondition.CurPage = CurPage;
            SearchCondition.PageSize = PageSize;

            // Outside a search, the business-name filter is cleared so a plain reload lists
            // everything.
            if (!this.isSearching)
            {
                SearchCondition.BusinessName = null;
            }
            // A page beyond the last, or a call while Busy, skips the request entirely.
            if (Items != null && CurPage <= totalpagenum && !Busy)
            {
                try
                {
                    Busy = true;
                    // SearchCondition is serialized into the query string of a GET request.
                    var resultData = WebApiAgencyBase.GetRemoteSource<mResult<RecycleBin>, object>
                        (string.Format("RecycleBin?{0}", VeldeVo.Common.Extension.Serizlize.SerToUrlParam(SearchCondition)), System.Net.Http.HttpMethod.Get, null);
                    // Returning here leaves Items unchanged. The finally block still clears Busy,
                    // but isSearching is not reset.
                    if (!resultData.Success) return;

                    var items = resultData.Items?.ToList();
                    // Clear runs synchronously on the UI thread before the adds are queued, so old
                    // rows are gone before new ones appear.
                    this.Dispatcher.Invoke(new Action(() => Items.Clear()));

                    // Each item gets its icon and is added by a queued dispatcher operation, so
                    // items may still be arriving after Load returns.
                    items?.ForEach(x => this.Dispatcher.InvokeAsync(new Action(() =>
                    {
                        x.Icon = FileViewHelper.GetImageFileName(x.BusinessName, x.NodeType);
                        Items.Add(x);
                    })));
                    TotalCount = resultData.TotalCount;
                    totalPageNum = (TotalCount + PageSize - 1) / PageSize;
                    Busy = false;
                }
                catch (Exception exc)
                {
                    // On an error, the exception is logged and the return skips the isSearching
                    // reset below.
                    VeldeVo.Log.PmLog.Instance.Error(this.GetType(), exc);
                    return;
                }
                finally
                {
                    Busy = false;
                }
                // Reached only after a successful fetch. Once the flag is false, later SearchValue
                // changes no longer start a search until it is set again.
                this.isSearching = false;
            }
        }

        public Task MI_RestoreCurrentItemAsync(IList selectedItems) => Task.Run(()=> MI_RestoreCurrentItem(selectedItems));

        public void MI_RestoreCurrentItem(IList selectedItems)
        {
            try
            {
                //修复还原的时候不更新显示点击删除按钮时响应的列表，需要手动进行刷新。
                List<RecycleBin> listSelectedItems = selectedItems.OfType<RecycleBin>().ToList();
                // The IDs go in the PUT body. OfType drops any selected entries that are not
                // RecycleBin.
                Guid?[] ids = listSelectedItems.Select(x => x.ID).ToArray();

                var result = WebApiAgencyBase.GetRemoteSource<mResult<RecycleBin>, Guid?[]>
                    ("RecycleBin", System.Net.Http.HttpMethod.Put, ids);
                // The count is lowered by the number of items sent, before the result is checked.
                TotalCount -= listSelectedItems.Count;
                if (!result.Success)
                {
                    return;
                }
                // The reload is started without awaiting it, so this method returns while the list
                // is still refreshing.
                LoadAsync();
            }
            catch (Exception exc)
            {
                VeldeVo.Log.PmLog.Instance.Error(this.GetType(), exc);
            }
        }

        public Task MI_DeleteCurrentItemAsync(IList selectedItems) => Task.Run(() => MI_DeleteCurrentItem(selectedItems));

        public void MI_DeleteCurrentItem(IList selectedItems)
        {
            try
            {
                List<RecycleBin> listSelectedItems = selectedItems.OfType<RecycleBin>().ToList();
                // Builds a query such as ids=a&ids=b, one pair per selected item, joined with & by
                // the ToString extension.
                string param = listSelectedItems.Select(x => string.Format("ids={0}", x.ID)).ToArray().ToString("&", true);

                var result = WebApiAgencyBase.GetRemoteSource<mResult<RecycleBin>, object>(string.Format("RecycleBin?{0}", param), System.Net.Http.HttpMethod.Delete);
                TotalCount -= listSelectedItems.Count;
                if (!result.Success)
                {
                    return;
                }
                LoadAsync();
            }
            catch (Exception exc)
            {
                VeldeVo.Log.PmLog.Instance.Error(this.GetType(), exc);
            }
        }




        public event PropertyChangedEventHandler PropertyChanged;

        public int ItemsCount
        {
            get
            {
                return _itemsCount;
            }
            set
            {
                _itemsCount = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("ItemsCount"));
            }
        }
        public int TotalCount
        {
            get
            {
                return _totalCount;
            }
            set
            {
                _totalCount = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("TotalCount"));
            }
        }

        public ICommand FetchMoreDataCommand
        {
            get
            {
                return fetchMoreDataCommand;
            }
        }

        public int CurPage
        {
            get
            {
                return _curpage;
            }
            set
            {
                _curpage = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("CurPage"));
            }
        }
        public int PageSize
        {
            get
            {
                return _pagesize;
            }
            set
            {
                _pagesize = value;
            }
        }

        public int PageCount
        {
            get
            {
                return _pagecount;
            }
            set
            {
                _pagecount = value;
            }
        }

        public bool Busy
        {
            get
            {
                return _busy;
            }
            set
            {
                _busy = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Busy"));
            }
        }

        /// <summary>
        /// Lower-case name, raised under that same spelling, so bindings must match it exactly.
        /// </summary>
        public int totalPageNum
        {
            get
            {
                return _totalPageNum;
            }
            set
            {
                _totalPageNum = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("totalPageNum"));
            }
        }


        /// <summary>
        /// A public field, not a property, so setting it raises no notification. It must be true
        /// before SearchValue is set for that value to start a search.
        /// </summary>
        public bool isSearching = false;
        private string _SearchValue;
        public string SearchValue
        {
            get
            {
                return _SearchValue;
            }
            set
            {
                _SearchValue = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("SearchValue"));
                // While searching, a new value restarts at page 1 with the value as the
                // business-name filter, and reloads in the background.
                if (this.isSearching == true)
                {
                    CurPage = 1;
                    SearchCondition.BusinessName = this.SearchValue;
                    LoadAsync();
                }
            }
        }

        /// <summary>
        /// Empties Items; no other resources are released here.
        /// </summary>
        public void Dispose()
        {
            Items.Clear();
        }
    }
}
