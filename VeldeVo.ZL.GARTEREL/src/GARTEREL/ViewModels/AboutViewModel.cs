using System;
using System.Threading.Tasks;
using System.IO;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Mvvm.POCO;
using VeldeVo.ZL.Authority;
using VeldeVo.ZL.Core.Observable;
using VeldeVo.ZL.Library.IO;
using VeldeVo.ZL.GARTEREL.Bussiness;
using VeldeVo.ZL.Service;
using VeldeVo.ZL.Service.Configuration;
using System.Threading;

namespace VeldeVo.ZL.GARTEREL.ViewModels
{
    /// <summary>
    /// POCO view model: DevExpress generates a subclass that raises change notifications for the
    /// virtual properties, so instances must come from Create rather than the protected
    /// constructor.
    /// </summary>
    [POCOViewModel]
    public class AboutViewModel : VeldeVo.ZL.Core.Observable.IObserver<LockStateInfo>
    {
        #region Props

        /// <summary>
        /// Gets a semantic name the software.
        /// </summary>
        public virtual string SoftName { get; set; }

        /// <summary>
        /// Gets a name of the version.
        /// </summary>
        public virtual string VerName { get; set; }

        /// <summary>
        /// Gets a copyright of the software.
        /// </summary>
        public virtual string CopyRight { get; set; }

        /// <summary>
        /// Gets a homepage url of the company.
        /// </summary>
        public virtual string HomePage { get; set; }

        /// <summary>
        /// Gets a support url of the company.
        /// </summary>
        public virtual string Support { get; set; }

        /// <summary>
        /// Gets a telephone of the support service.
        /// </summary>
        public virtual string Telephone { get; set; }

        /// <summary>
        /// Gets a warning message of the license key.
        /// </summary>
        public virtual string LicenseWarning { get; set; }

        /// <summary>
        /// Gets the hash code of the lock.
        /// </summary>
        public virtual string SoftLock { get; set; }


        /// <summary>
        /// Gets or sets a background image.
        /// </summary>
        public System.Windows.Media.ImageSource BackImageSource { get; set; }
        #endregion

        #region Ctor


        /// <summary>
        /// Registers itself with the lock monitor so later lock state changes refresh SoftLock; the
        /// background image is optional and skipped when the file is absent.
        /// </summary>
        protected AboutViewModel()
        {
            SoftName = $"{ConfigurationManager.SoftInfomation.SoftName} {ConfigurationManager.SoftInfomation.SoftVersion}";
            VerName = "工程师在线 " + SoftService.GetSoftVersion();
            CopyRight = VeldeVo.ZL.Service.Configuration.ConfigurationManager.SoftInfomation.CopyRights;
            HomePage = VeldeVo.ZL.Service.Configuration.ConfigurationManager.SoftInfomation.HomePage;
            Support = VeldeVo.ZL.Service.Configuration.ConfigurationManager.SoftInfomation.SupportUrl;
            Telephone = "支持热线：" + VeldeVo.ZL.Service.Configuration.ConfigurationManager.SoftInfomation.Telephone;
            LicenseWarning = VeldeVo.ZL.Service.Configuration.ConfigurationManager.SoftInfomation.LicenseWarning;
            SoftLock = GetLockCode();
            var file = FileHelper.GetAppPath() + "\\Resources\\background.jpg";
            if (File.Exists(file))
            {
                BackImageSource = new System.Windows.Media.Imaging.BitmapImage(new Uri(file));
            }
            LockMinotor.Instance.Attach(this);
        }

        /// <summary>
        /// An empty lock name means no lock is inserted; a name whose lock does not exist yields an
        /// empty string.
        /// </summary>
        private string GetLockCode()
        {
            if (string.IsNullOrEmpty(LockManager.Instance.GetLockName()))
            {
                return "未插入软件锁";
            }
            if (!LockManager.Instance.LockExist())
            {
                return "";
            }
            return "已检测到软件锁：" + LockManager.Instance.GetLockName();
        }

        #endregion

        #region Methods

        public static AboutViewModel Create()
        {
            return ViewModelSource.Create(() => new AboutViewModel());
        }
        /// <summary>
        /// 软件锁更新通知（延迟线程服务）
        /// </summary>
        /// <param name="item"></param>
        public void Update(LockStateInfo item)
        {
            // Waits 1.5 seconds off the UI thread before reading the lock again, then writes
            // SoftLock on the dispatcher because it is bound to the view.
            Task.Run(() =>
            {
                Thread.Sleep(1500);
                System.Windows.Application.Current.Dispatcher.Invoke(() =>
                {
                    SoftLock = GetLockCode();
                });
            });
        }
        #endregion
    }
}
