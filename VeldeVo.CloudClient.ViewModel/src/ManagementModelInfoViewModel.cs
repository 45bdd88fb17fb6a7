/*
 * Adds UI state for a model entry to a node result: context-menu and edit visibility, a composite
 * Url key, and upload or download progress. File operation callbacks feed it. The progress handler
 * only ever raises CurrentProgress, and the first positive progress collapses the IsShowBIM_bg
 * background. Upload results are split into success, which is raised through ResultHandle, and
 * cancellation, which is raised through OnCancel. Download results go to ResultHandle with no
 * filtering. Of the properties declared here, only IsVirtualNode, CurrentProgress and IsShowBIM_bg
 * raise PropertyChanged.
 */
using VeldeVo.CloudClient.Model;
using VeldeVo.CloudCommon.Model;
using System.ComponentModel;
using System.Windows;

namespace VeldeVo.CloudClient.ViewModel
{
    public class ManagementModelInfoViewModel : MNodeResultExt, INotifyPropertyChanged
    {
        public bool IsDefaultNode { get; set; }
        public bool IsModelNode { get; set; }
        public string OperateId { get; set; }
        public string Title { get; set; }
        private bool _isvirtualnode;
        private string _url;
        public Visibility IsShowModelContextMenu
        {
            get
            {
                // Default nodes never show the model context menu. This value is computed on each
                // read and does not raise a change notification.
                if (IsDefaultNode)
                    return Visibility.Collapsed;
                else
                    return Visibility.Visible;
            }
        }
        public event FileOperateResultHandle OnCancel;
        public event FileOperateResultHandle ResultHandle;

        public string NodeNameStr
        {
            get { return this.NodeName; }
            set { this.NodeName = value; }
        }

        //唯一键
        public string Url
        {
            get
            {
                if (!string.IsNullOrWhiteSpace(this.FilePath))
                {
                    // Joins FilePath, '|' and the node id, so path "a.rvt" and id G give
                    // "a.rvt|G". Reading NodeID.Value throws InvalidOperationException if NodeID
                    // is null while FilePath is set.
                    return this.FilePath + '|' + this.NodeID.Value;
                }
                else
                    return string.Empty;
            }
            set { this._url = value; }
        }


        public bool IsVirtualNode
        {
            get { return _isvirtualnode; }
            set { _isvirtualnode = value; NotifiyPropertyChange("IsVirtualNode"); }
        }
        private int _currentProgress;
        public int CurrentProgress
        {
            get { return _currentProgress; }
            set
            {
                _currentProgress = value;
                // The background is hidden as soon as any progress is reported. The Visible check
                // avoids raising a notification when it is already collapsed.
                if (_currentProgress > 0 && this.IsShowBIM_bg == Visibility.Visible)
                {
                    this.IsShowBIM_bg = Visibility.Collapsed;
                }
                NotifiyPropertyChange("CurrentProgress");
            }
        }
        private Visibility _isshowbimBg = Visibility.Visible;
        public Visibility IsShowBIM_bg
        {
            get { return _isshowbimBg; }
            set { _isshowbimBg = value; NotifiyPropertyChange("IsShowBIM_bg"); }
        }

        #region 文件操作事件
        public void OnFileOperateProgressHandle(object sender, PmFileOperateEventArgs e)
        {
            // The progress value is cast to int and kept only if it is higher than the current
            // one, so reports of 40 and then 35 leave the bar at 40.
            if ((int)e.CurrentProgress > CurrentProgress) CurrentProgress = (int)e.CurrentProgress;
        }

        public void OnFileUploadResultHandle(object sender, PmFileOperateResultArgs e)
        {
            // Both conditions must hold: a success result for any other operation type, such as a
            // download, raises nothing here.
            if (e.OperateResult == (int)FileOperateResult.OperateSuccess && e.OperateType == FileOperateType.Upload)
            {
                if (ResultHandle != null)
                {
                    // This handler passes this view model as the sender, while the download
                    // handler passes on the original sender.
                    ResultHandle(this, e);
                }
            }
            else if (e.OperateResult == (int)FileOperateResult.CancelFile && e.ResultType == ResultType.FileIsBeCanceled)
            {
                if (OnCancel != null)
                {
                    OnCancel(this, e);
                }
            }
        }
        /// <summary>
        /// Forwards every download result, including failures and cancellations, without checking
        /// OperateResult.
        /// </summary>
        public void OnFileDownloadModelResultHandle(object sender, PmFileOperateResultArgs e)
        {
            if (ResultHandle != null)
            {
                ResultHandle(sender, e);
            }
        }
        #endregion
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        public void NotifiyPropertyChange(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        private Visibility _isEdit;

        public Visibility IsEdit
        {
            get
            {
                // IsEdit is recomputed from NodeID on every read, so a value set through the
                // setter is replaced on the next get. It is collapsed when NodeID has a value and
                // visible when NodeID is null.
                if (this.NodeID.HasValue)
                {
                    _isEdit = Visibility.Collapsed;
                }
                else
                {
                    _isEdit = Visibility.Visible;
                }
                return _isEdit;
            }
            set
            {
                _isEdit = value;
            }
        }
        
    }
}
