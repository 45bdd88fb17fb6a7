/*
 * Backs a dialog warning about the software lock: it exposes the lock name read once at
 * construction, warning and purchase-hint text from configuration, and an OK command. Each
 * settable property goes through MvvmLight's Set, which raises PropertyChanged only when the new
 * value differs, so a view bound to DialogResultValue sees the OK click as a change from null to
 * true.
 */
using System.Collections.Generic;
using System.Windows.Input;
using DevExpress.Xpf.Grid;
using GalaSoft.MvvmLight.CommandWpf;
using VeldeVo.ZL.Authority;
using VeldeVo.ZL.Bussiness;
using VeldeVo.ZL.Library.IO;
using VeldeVo.ZL.GARTEREL.Bussiness;
using VeldeVo.ZL.Service.Configuration;
using VeldeVo.ZL.Service;


namespace VeldeVo.ZL.GARTEREL.ViewModels
{
    public class AuthorityWarningViewModel : GalaSoft.MvvmLight.ViewModelBase
    {
        #region 字段

        /// <summary>
        /// 判断按钮
        /// </summary>
        private bool? _dialogResult;

        /// <summary>
        /// 锁代码
        /// </summary>
        private string _lockCode;

        /// <summary>
        /// 是否有软件锁
        /// </summary>
        private bool _hasLock;

        /// <summary>
        /// 模板
        /// </summary>
        private List<string> _templateList;
        #endregion

        #region 属性

        /// <summary>
        /// 判断按钮
        /// </summary>
        public bool? DialogResultValue
        {
            get { return _dialogResult; }
            // Set compares with the stored value first, so assigning true a second time raises no
            // further notification.
            set { Set(() => DialogResultValue, ref _dialogResult, value); }
        }

        /// <summary>
        /// 确定按钮单击事件
        /// </summary>
        public ICommand OkClickCommand { get; private set; }
        
        /// <summary>
        /// 锁代码
        /// </summary>
        public string LockCode
        {
            get { return _lockCode; }
            set { Set(() => LockCode, ref _lockCode, value); }
        }
        /// <summary>
        /// 是否有软件锁
        /// </summary>
        public bool HasLock
        {
            get { return _hasLock; }
            set { Set(() => HasLock, ref _hasLock, value); }
        }

        /// <summary>
        /// 模板
        /// </summary>
        public List<string> TemplateList
        {
            get { return _templateList; }
            set { Set(() => TemplateList, ref _templateList, value); }
        }

        /// <summary>
        /// 未插入软件锁的告知提示
        /// </summary>
        public string NoLockWarning=> VeldeVo.ZL.Service.Configuration.ConfigurationManager.StringResource.WarningNoLock;

        /// <summary>
        /// Read from configuration on every get and never announced through PropertyChanged, so a
        /// bound view shows the text present when it binds.
        /// </summary>
        public string BuyHint => VeldeVo.ZL.Service.Configuration.ConfigurationManager.StringResource.BuyHint;
        #endregion
        #region  构造函数
        public AuthorityWarningViewModel()
        {
            OkClickCommand = new RelayCommand(OkClick);
            // Read only once here, so inserting or removing the lock later does not update
            // LockCode unless it is assigned again.
            LockCode = LockManager.Instance.GetLockName();
        }
        #endregion


        #region 命令方法

        /// <summary>
        /// 确定按钮单击
        /// </summary>
        private void OkClick()
        {
            // The only code here that sets DialogResultValue, moving it from its initial null to
            // true.
            DialogResultValue = true;
        }

        #endregion

    }
}
