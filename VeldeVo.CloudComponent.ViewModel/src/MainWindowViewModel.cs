/*
 * Holds the signed-in user name and the combined number of uploads and downloads in progress for
 * binding. The combined number is recomputed whenever either global transfer list reports a change
 * in its in-progress count.
 */
using VeldeVo.CloudClient.BLL;
using System.ComponentModel;

namespace VeldeVo.CloudComponent.ViewModel
{
    public class MainWindowViewModel : INotifyPropertyChanged
    {
        private string _userName;
        private int _Transcount;
        public MainWindowViewModel()
        {
            // Both lists feed one handler, which rereads both counts instead of using the event
            // arguments, so either event yields the full total.
            GlobalClientObject.FileOperateTaskMan.UploadFileActivityList.NumTransingPropertyChanged += Transcountchange;
            GlobalClientObject.FileOperateTaskMan.DownloadFileActivityList.NumTransingPropertyChanged += Transcountchange;
        }

        #region UIExposedEvent
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            { this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName)); }
        }
        #endregion

        /// <summary>
        /// 用户名
        /// </summary>
        public string userName
        {
            get { return this._userName; }
            set { this._userName = value; this.OnPropertyChanged("userName"); }
        }

        /// <summary>
        /// 上传和下载个数总和
        /// </summary>
        public int Transcount
        {
            get { return this._Transcount; }
            set { this._Transcount = value; this.OnPropertyChanged("Transcount"); }
        }

        public void Transcountchange(object sender, PropertyChangedEventArgs e)
        {
            int uploadnum = GlobalClientObject.FileOperateTaskMan.UploadFileActivityList.NumTransing;
            int downloadnum = GlobalClientObject.FileOperateTaskMan.DownloadFileActivityList.NumTransing;

            // For example, 2 uploads and 3 downloads in progress give 5. The setter raises
            // PropertyChanged for Transcount every time, even when the sum is unchanged.
            this.Transcount = uploadnum + downloadnum;
        }
    }
}
