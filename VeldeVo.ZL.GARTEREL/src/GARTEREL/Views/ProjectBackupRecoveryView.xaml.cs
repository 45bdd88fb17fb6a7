/*
 * Backup-recovery dialog that closes with a false result on cancel and gives its view model the
 * recovery button and the backup tree control.
 */
using VeldeVo.ZL.GARTEREL.Controls;

namespace VeldeVo.ZL.GARTEREL.Views
{
    /// <summary>
    /// ProjectBackupRecoveryView.xaml 的交互逻辑
    /// </summary>
    public partial class ProjectBackupRecoveryView : BaseWindow
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public ProjectBackupRecoveryView()
        {

            InitializeComponent();

            BtnCancel.Click += BtnCancelClick;

            // Done after InitializeComponent, because BtnRecovery and tvBackupList exist only once
            // the XAML has been loaded.
            ViewModel.RecoveryButton = BtnRecovery;
            ViewModel.CurDataControl = tvBackupList;
        }
        /// <summary>
        /// 关闭
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnCancelClick(object sender, System.Windows.RoutedEventArgs e)
        {
            DialogResult = false;
            Close();
        }
    }
}
