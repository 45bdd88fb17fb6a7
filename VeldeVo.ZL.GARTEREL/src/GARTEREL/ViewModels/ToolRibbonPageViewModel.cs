/*
 * Backs a ribbon tool page whose commands are RelayCommands created once in the constructor, each
 * bound to a private handler. Two handlers only send a message through the default MvvmLight
 * messenger under different tokens, leaving the work to whatever registered for them. The others
 * open modal windows owned by the application's main window through WindowsLoadManager. The cloud
 * handlers run network, login and other-user checks in that order and stop at the first failure.
 * The report switch tool loads its data first and warns instead of opening when there is nothing
 * to convert.
 */
using System.Windows;
using System.Windows.Input;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using VeldeVo.ZL.Bussiness;
using VeldeVo.ZL.Bussiness.Message;
using VeldeVo.ZL.Core;
using VeldeVo.ZL.Entity.Constant;
using VeldeVo.ZL.Entity.Enum;
using VeldeVo.ZL.IModule.SDK.Model;
using VeldeVo.ZL.GARTEREL.Bussiness;
using VeldeVo.ZL.GARTEREL.Views;

namespace VeldeVo.ZL.GARTEREL.ViewModels
{
    /// <summary>
    /// 描述：Ribbon工具页
    /// </summary>
    public class ToolRibbonPageViewModel : PMBaseViewModel
    {
        /// <summary>
        /// 打开架构编辑器命令
        /// </summary>
        private ICommand _programmingCommand;

        /// <summary>
        /// Read-only, unlike the other commands, so only CreateCommands can set its backing field.
        /// </summary>
        public ICommand ProgrammingCommand
        {
            get { return _programmingCommand; }
        }

        /// <summary>
        /// 规划单元格
        /// </summary>
        private ICommand _planCreateCellCommand;

        public ICommand PlanCreateCellCommand
        {
            get { return _planCreateCellCommand; }
            set { _planCreateCellCommand = value; }
        }

        /// <summary>
        /// 打开云端工程
        /// </summary>
        private ICommand _openCloudProjectCommand;

        public ICommand OpenCloudProjectCommand
        {
            get { return _openCloudProjectCommand; }
            set { _openCloudProjectCommand = value; }
        }

        /// <summary>
        /// 打开云端模板
        /// </summary>
        private ICommand _openCloudTemplateCommand;

        public ICommand OpenCloudTemplateCommand
        {
            get { return _openCloudTemplateCommand; }
            set { _openCloudTemplateCommand = value; }
        }


        /// <summary>
        /// 打开測試方塊
        /// </summary>
        private ICommand _openTestBlockCommand;

        public ICommand OpenTestBlockCommand
        {
            get { return _openTestBlockCommand; }
            set { _openTestBlockCommand = value; }
        }

        /// <summary>
        /// 晴雨表
        /// </summary>
        private ICommand barometerCommand;

        public ICommand BarometerCommand
        {
            get { return barometerCommand; }
            set { barometerCommand = value; }
        }

        /// <summary>
        /// 报工换算工具
        /// </summary>
        private ICommand _reportSwitchCommand;

        public ICommand ReportSwitchCommand
        {
            get { return _reportSwitchCommand; }
            set { _reportSwitchCommand = value; }
        }

        /// <summary>
        /// 初始化Command
        /// </summary>
        private void CreateCommands()
        {
            // Assigns the field directly because the property has no setter. The other commands go
            // through public setters, so a caller can still replace them after construction.
            _programmingCommand = new RelayCommand(EditProgramming);
            PlanCreateCellCommand = new RelayCommand(DoPlanCreateCellCommand);
            OpenCloudProjectCommand = new RelayCommand(DoOpenCloudProjectCommand);
            OpenCloudTemplateCommand = new RelayCommand(DoOpenCloudTemplateCommand);
            OpenTestBlockCommand = new RelayCommand(DoOpenTestBlockCommand);
            BarometerCommand = new RelayCommand(DoBarometerCommand);
            ReportSwitchCommand = new RelayCommand(OnReportSwitchCommand);
        }

        /// <summary>
        /// 构造
        /// </summary>
        public ToolRibbonPageViewModel()
        {
            // Until this runs, every command property returns null.
            CreateCommands();
        }

        #region 架构编辑

        /// <summary>
        /// 架构编辑
        /// </summary>
        private void EditProgramming()
        {
            // Only recipients registered with EditArchitetureToken receive this. If none are
            // registered, the command does nothing.
            Messenger.Default.Send(new EditArchitetureMessage(), Constant.MessageTokens.EditArchitetureToken);
        }

        #endregion

        #region 规划单元格

        /// <summary>
        /// 规划单元格
        /// </summary>
        private void DoPlanCreateCellCommand()
        {
            // Uses the same message type as the architecture edit, so recipients tell the two
            // apart only by PlanCreateCellToken.
            Messenger.Default.Send(new EditArchitetureMessage(), Constant.MessageTokens.PlanCreateCellToken);
        }

        #endregion

        #region 打开云端工程

        /// <summary>
        /// 打开云端工程
        /// </summary>
        private void DoOpenCloudProjectCommand()
        {
            // Guards run in order: network, then login, then the other-user check. The first one
            // that fails ends the handler silently here.
            if (!CheckNetWork())
            {
                return;
            }

            if (!CheckLogin())
            {
                return;
            }

            // A true result from IsOtherUserLogined with false aborts the opening.
            if (IsOtherUserLogined(false))
            {
                return;
            }

            // MvvmLight delivers this synchronously, so registered save handlers run before the
            // cloud project window is created.
            Messenger.Default.Send(new SaveCellMessage(), Constant.MessageTokens.SaveDataMessageToken);
            Window view = WindowsLoadManager.CreateWindow<CloudProjectView>(Application.Current.MainWindow);
            // Blocks until the dialog closes.
            view.ShowDialog();
        }

        #endregion

        #region 打开云端模板

        /// <summary>
        /// 打开云端模板
        /// </summary>
        private void DoOpenCloudTemplateCommand()
        {
            if (!CheckNetWork())
            {
                return;
            }

            if (!CheckLogin())
            {
                return;
            }
            if (IsOtherUserLogined(false))
            {
                return;
            }
            // Only ModuleException is handled here; any other exception thrown while creating or
            // showing the list leaves the method.
            try
            {
                Window view = WindowsLoadManager.CreateWindow<TemplateListView>(Application.Current.MainWindow);
                view.Title = "模板列表";
                view.ShowDialog();
            }
            catch (ModuleException ex)
            {
                // The module reports the other-user case as an error code in the message text, so
                // it is matched by comparing strings. On a match the user is warned, and then
                // IsOtherUserLogined is called with true rather than the false used above.
                if (ex.Message == Variable.ErrorCode_IsOtherUserLogin.ToString())
                {
                    PmShowBox.ShowConfirmBox(MessageBoxType.Warning, "您已经登录，不能访问云模板还是否覆盖登录？");
                    IsOtherUserLogined(true);
                }
                else
                {
                    // Any other module error is shown to the user as a warning with its own
                    // message.
                    PmShowBox.ShowConfirmBox(MessageBoxType.Warning, ex.Message);
                }
            }

        }

        #endregion

        #region 测试方块

        /// <summary>
        /// 打开测试方块
        /// </summary>
        private void DoOpenTestBlockCommand()
        {
            // Unlike the cloud tools, this opens with no network or login check.
            Window view = WindowsLoadManager.CreateWindow<TestBlockView>(Application.Current.MainWindow);
            view.ShowDialog();
        }

        #endregion

        #region 晴雨表

        /// <summary>
        /// 打开晴雨表
        /// </summary>
        private void DoBarometerCommand()
        {
            if (!CheckNetWork())
            {
                return;
            }
            BarometerView view = WindowsLoadManager.CreateWindow<BarometerView>(Application.Current.MainWindow);
            // Set before ShowDialog so the window opens at a fixed size.
            view.ResizeMode = ResizeMode.NoResize;
            view.ShowDialog();
        }

        #endregion

        #region 报工换算工具

        /// <summary>
        /// 打开报工换算工具命令
        /// </summary>
        private void OnReportSwitchCommand()
        {
            ReportSwitchView reportSwitchView = WindowsLoadManager.CreateWindow<ReportSwitchView>(Application.Current.MainWindow);
            // The window is created before the count is known, but it is shown only when the count
            // is positive.
            int dataCount = reportSwitchView.ViewModel.LoadDataAndReturnCount();
            if (dataCount > 0)
            {
                bool? result = reportSwitchView.ShowDialog();
                // ShowDialog returns a nullable bool. Success is reported only for true; false or
                // null closes quietly.
                if (result != null && result.Value)
                {
                    PmShowBox.ShowConfirmBox(MessageBoxType.Success, "中提台注册成功！");
                }
            }
            else
            {
                // Reached when the count is zero or negative, so the window is never shown.
                PmShowBox.ShowConfirmBox(MessageBoxType.Warning, "您要进行换算的类型内容中不存在产品或工序或设备，无法进行报工换算，\n建议您完善项目系统后再打开报工换算工具！");
            }
        }

        #endregion
    }
}
