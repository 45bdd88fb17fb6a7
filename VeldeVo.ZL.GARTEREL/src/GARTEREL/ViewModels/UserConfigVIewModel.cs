/*
 * Backs a settings dialog for five config objects: backup, evaluation summary, function limits,
 * learn data and table display. The constructor creates each object, then fills it from the saved
 * user file if that file exists, or from system defaults otherwise. It then maps config values
 * onto selection lists and paired boolean options. The setters of those options write straight
 * into the live config objects, so the config instances must exist before any of them is assigned.
 * Sure checks the backup settings, saves each object and hands it to its service, then closes the
 * view through DialogResultValue, while Cancel closes without saving.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using VeldeVo.ZL.Entity.Constant;
using VeldeVo.ZL.Entity.Enum;
using VeldeVo.ZL.GARTEREL.Bussiness;
using VeldeVo.ZL.GARTEREL.Pack.ConfigOper;
using System;
using System.IO;
using VeldeVo.ZL.Service.Configuration.ConfigModel;
using VeldeVo.ZL.Service.Configuration.UserConfigService;

namespace VeldeVo.ZL.GARTEREL.ViewModels
{
    public class UserConfigVIewModel : ViewModelBase
    {
        #region Config Fileds
        /// <summary>
        /// Created once in the constructor and only reset in place afterwards; the view binds to
        /// their members, and Sure saves these same instances.
        /// </summary>
        private BackUpZipConfig _backUpConfig;
        private EvaluateSummaryConfig _evaluateSummConfig;
        private FunctionLimitConfig _functionConfig;
        private LearnDataConfig _learnConfig;
        private TableConfig _systemTableConfig;
        #endregion
        /// <summary>
        /// Stays null until Cancel or Sure sets it to false or true.
        /// </summary>
        private bool? _dialogResultValue;
        //-1:初始状态
        private int checkUpItemsShow = -1;
        /// <summary>
        /// Starts at -1 like checkUpItemsShow and takes an InspectPartRowCreation value once
        /// PorjectPartSignal or PorjectPartMutl is set to true.
        /// </summary>
        private int multipleAcceptItem = -1;
        /// <summary>
        /// The four flags form two radio-style pairs: OnlyCountProject/AllProject for
        /// ProjectInspectDisplay and PorjectPartSignal/PorjectPartMutl for InspectPartRow.
        /// </summary>
        private bool _onlyCountProject;
        private bool _allProject;
        private bool _porjectPartSignal;
        private bool _porjectPartMutl;
        public bool OnlyCountProject
        {
            get { return _onlyCountProject; }
            set
            {
                // Only a true value writes the config. Setting the flag to false just stores it,
                // so the config keeps whatever the other option of the pair wrote.
                if (value)
                {
                    SystemTableConfig.ProjectInspectDisplay = Variable.ProjectInspectDisplayOnlyCount;
                    checkUpItemsShow = (int)ProjectInspectResultDisplayMode.ExcludePass;
                }
                Set(ref _onlyCountProject, value);
            }
        }

        public bool AllProject
        {
            get { return _allProject; }
            set
            {
                if (value)
                {
                    SystemTableConfig.ProjectInspectDisplay = Variable.ProjectInspectDisplayAllUserValue;
                    checkUpItemsShow = (int)ProjectInspectResultDisplayMode.IncludePass;
                }
                Set(ref _allProject, value);
            }
        }

        public bool PorjectPartSignal
        {
            get { return _porjectPartSignal; }
            set
            {
                if (value)
                {
                    SystemTableConfig.InspectPartRow = Variable.InspectPartRowSignalUserValue;
                    multipleAcceptItem = (int)InspectPartRowCreation.Signal;
                }
                Set(ref _porjectPartSignal, value);
            }
        }

        public bool PorjectPartMutl
        {
            get { return _porjectPartMutl; }
            set
            {
                if (value)
                {
                    SystemTableConfig.InspectPartRow = Variable.InspectPartRowMutiUserValue;
                    multipleAcceptItem = (int)InspectPartRowCreation.Multi;
                }
                Set(ref _porjectPartMutl, value);
            }
        }

        public BackUpZipConfig BackUpConfig
        {
            get { return _backUpConfig; }
            set
            {
                Set(ref _backUpConfig, value);
            }
        }

        public EvaluateSummaryConfig EvaluateSummConfig
        {
            get { return _evaluateSummConfig; }
            set
            {
                Set(ref _evaluateSummConfig, value);
            }
        }

        public FunctionLimitConfig FunctionConfig
        {
            get { return _functionConfig; }
            set
            {
                Set(ref _functionConfig, value);
            }
        }

        public LearnDataConfig LearnConfig
        {
            get { return _learnConfig; }
            set
            {
                Set(ref _learnConfig, value);
            }
        }
        /// <summary>
        /// Must be assigned before any of the four option flags, because their setters write into
        /// it.
        /// </summary>
        public TableConfig SystemTableConfig
        {
            get { return _systemTableConfig; }
            set
            {
                Set(ref _systemTableConfig, value);
            }
        }
        #region 窗口关闭事件
        /// <summary>
        /// 消息框返回的结果/窗口关闭时，设置DialogResultValue的值，保证View关闭。
        /// View上绑定DialogResult属性。
        /// </summary>
        public bool? DialogResultValue
        {
            get { return _dialogResultValue; }
            set { Set(ref _dialogResultValue, value); }
        }
        #endregion
        #region 窗口命令定义
        ICommand cancelCommand;
        ICommand sureCommand;
        private ICommand restoreDefaultCommand;
        private ICommand choseFloderCommand;

        public ICommand CancelCommand
        {
            get { return cancelCommand; }
        }
        public ICommand SureCommand
        {
            get { return sureCommand; }
        }
        public ICommand RestoreDefaultCommand
        {
            get { return restoreDefaultCommand; }
        }
        public ICommand ChoseFloderCommand
        {
            get { return choseFloderCommand; }
        }

        #endregion
        private ObservableCollection<LearnDataSelect> _learnDataSelect;
        private LearnDataSelect _selectItem;

        private ObservableCollection<EvaluateRangeSelect> _evaluateRangeSelectList;
        private EvaluateRangeSelect _evaluateRangeSelect;
        /// <summary>
        /// 学习数据
        /// </summary>
        public ObservableCollection<LearnDataSelect> LearnDataSelect
        {
            get { return _learnDataSelect; }
            set
            {
                Set(ref _learnDataSelect, value);
            }
        }

        public LearnDataSelect SelectItem
        {
            get { return _selectItem; }
            set
            {
                Set(ref _selectItem, value);
                // The selected entry's Name text becomes the saved DataGenerationRange, so
                // LearnConfig must already exist when this runs.
                LearnConfig.DataGenerationRange = _selectItem.Name;
            }
        }

        /// <summary>
        /// 评定范围
        /// </summary>
        public ObservableCollection<EvaluateRangeSelect> EvaluateRangeSelectList
        {
            get { return _evaluateRangeSelectList; }
            set
            {
                Set(ref _evaluateRangeSelectList, value);
            }
        }

        public EvaluateRangeSelect EvaluateRangeSelect
        {
            get { return _evaluateRangeSelect; }
            set
            {
                Set(ref _evaluateRangeSelect, value);
                // This has the same null rule as SelectItem, so the constructor falls back to the
                // first entry when EvaluateResultRange matches none.
                EvaluateSummConfig.EvaluateResultRange = _evaluateRangeSelect.Name;
            }
        }

        private int _gbPingDing;

        /// <summary>
        /// Both the getter and the setter turn -1 into 0. For example, a bound value of -1 raises
        /// the change with -1, the field then becomes 0, and CountryThanPic receives 0.
        /// </summary>
        public int GbPingDing
        {
            get
            {
                if (_gbPingDing == -1)
                {
                    _gbPingDing = 0;
                }
                return _gbPingDing;
            }
            set
            {
                Set(ref _gbPingDing, value);
                if (_gbPingDing == -1)
                {
                    _gbPingDing = 0;
                }
                EvaluateSummConfig.CountryThanPic = _gbPingDing;
            }
        }

        public UserConfigVIewModel()
        {
            // Checked before the objects are built; it decides whether they load saved values or
            // system defaults.
            bool hasCustom = File.Exists(Variable.UserConfigIniFile);
            //判断用户配置文件是否存在
            BackUpConfig = new BackUpZipConfig();
            EvaluateSummConfig = new EvaluateSummaryConfig();
            FunctionConfig = new FunctionLimitConfig();
            LearnConfig = new LearnDataConfig();
            SystemTableConfig = new TableConfig();
            // SetConfigData loads the user's saved values, and InitSystemConfig in the else branch
            // applies system defaults.
            if (hasCustom)
            {
                BackUpConfig.SetConfigData();
                EvaluateSummConfig.SetConfigData();
                FunctionConfig.SetConfigData();
                LearnConfig.SetConfigData();
                SystemTableConfig.SetConfigData();
            }
            else
            {
                BackUpConfig.InitSystemConfig();
                EvaluateSummConfig.InitSystemConfig();
                FunctionConfig.InitSystemConfig();
                LearnConfig.InitSystemConfig();
                SystemTableConfig.InitSystemConfig();
            }


            // In MvvmLight the second argument is keepTargetAlive; false lets the command hold
            // this view model by weak reference.
            this.cancelCommand = new RelayCommand(Cancel, false);
            this.sureCommand = new RelayCommand(Sure, false);
            choseFloderCommand = new RelayCommand(ChoseFloder, false);
            restoreDefaultCommand = new RelayCommand(RestoreDefault, false);

            #region 生成数据段
            // These names are compared as exact strings with LearnConfig.DataGenerationRange just
            // below, and one of them is written back to it.
            this.LearnDataSelect = new ObservableCollection<LearnDataSelect>()
            {
                new LearnDataSelect(){Name = "大于93%"},
                new LearnDataSelect(){Name = "大于90%"},
                new LearnDataSelect(){Name = "大于87%"},
            };
            // The list entries must exactly match the saved DataGenerationRange text. Otherwise
            // the first entry, the config's default, is taken.
            this.SelectItem = this.LearnDataSelect.FirstOrDefault(item => item.Name == this.LearnConfig.DataGenerationRange) ?? this.LearnDataSelect[0];
            #endregion

            #region 评定段
            this.EvaluateRangeSelectList = new ObservableCollection<EvaluateRangeSelect>()
            {
                new EvaluateRangeSelect(){Name = "不低于上一次"},
                new EvaluateRangeSelect(){Name = "不低于优良"},
                new EvaluateRangeSelect(){Name = "不低于合格"}
            };
            this.EvaluateRangeSelect =
                this.EvaluateRangeSelectList.FirstOrDefault(item => item.Name == this.EvaluateSummConfig.EvaluateResultRange) ?? this.EvaluateRangeSelectList[0];
            #endregion

            // Goes through the setter, so a stored -1 is normalised to 0 and written back into
            // CountryThanPic.
            this.GbPingDing = this.EvaluateSummConfig.CountryThanPic;

            // Each flag is true only when the saved string matches its constant. A true flag
            // rewrites the same value into the config; if neither value matches, both flags of the
            // pair stay false and the config is left as loaded.
            this.OnlyCountProject = this.SystemTableConfig.ProjectInspectDisplay == Variable.ProjectInspectDisplayOnlyCount;

            this.AllProject = this.SystemTableConfig.ProjectInspectDisplay == Variable.ProjectInspectDisplayAllUserValue;

            this.PorjectPartSignal = this.SystemTableConfig.InspectPartRow == Variable.InspectPartRowSignalUserValue;

            this.PorjectPartMutl = this.SystemTableConfig.InspectPartRow == Variable.InspectPartRowMutiUserValue;

        }

        /// <summary>
        /// Closes the view through the DialogResult binding. No SaveConfigData or service call
        /// runs, although the in-memory config objects may already hold edits.
        /// </summary>
        private void Cancel()
        {
            DialogResultValue = false;
        }

        /// <summary>
        /// Resets all five configs to system defaults in memory only; nothing is written to disk or
        /// to the services until Sure runs.
        /// </summary>
        private void RestoreDefault()
        {
            this.BackUpConfig.InitSystemConfig();
            this.EvaluateSummConfig.InitSystemConfig();
            this.FunctionConfig.InitSystemConfig();
            this.LearnConfig.InitSystemConfig();
            this.SystemTableConfig.InitSystemConfig();
            // Setting these flags to true makes OnlyCountProject and PorjectPartMutl write their
            // constants into SystemTableConfig, so those two fields end up with these values
            // whatever InitSystemConfig set.
            this.OnlyCountProject = true;
            this.AllProject = false;
            this.PorjectPartSignal = false;
            this.PorjectPartMutl = true;
            // Picks the first learn-data option by its literal text rather than reading it back
            // from LearnConfig.
            this.SelectItem = this.LearnDataSelect.FirstOrDefault(item => item.Name == "大于93%");
            this.EvaluateRangeSelect =
                this.EvaluateRangeSelectList.FirstOrDefault(item => item.Name == this.EvaluateSummConfig.EvaluateResultRange);
            this.GbPingDing = 0;
            // Stores the date one day before today as yyyy-MM-dd text.
            this.FunctionConfig.LastShowNewsDate = DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd");

        }
        public void Sure()
        {

            // A value of 19 shows the message and returns with nothing saved and the dialog still
            // open; 20 or more passes.
            if (this.BackUpConfig.AutoBackUpTimer < 20)
            {
                PmShowBox.ShowConfirmBox(MessageBoxType.ShowReplay, "备份时间必须大于20分钟");
                return;
            }
            // A custom directory is required only when IsCustomDir is set; an empty path with
            // IsCustomDir false passes.
            if (this.BackUpConfig.IsCustomDir && string.IsNullOrEmpty(this.BackUpConfig.CustomDir))
            {
                PmShowBox.ShowConfirmBox(MessageBoxType.ShowReplay, "请选择备份文件目录！");
                return;
            }

            // Each config is saved and then passed to its running consumer, so new values apply
            // without a restart; backup settings go to the backup timer.
            this.BackUpConfig.SaveConfigData();
            ProjectBackupTimerOper.Current.SetBackupConfig(this.BackUpConfig);
            #region 保存评定默认倾向
            this.EvaluateSummConfig.SaveConfigData();
            EvaluateConfigService.Current.ResetConfig(this.EvaluateSummConfig);
            #endregion
            #region 保存功能限制管理
            this.FunctionConfig.SaveConfigData();
            FunctionLimitConfigService.Current.ResetConfig(this.FunctionConfig);
            #endregion
            #region 学习数据配置管理
            this.LearnConfig.SaveConfigData();
            LearnDataConfigService.Current.ResetConfig(this.LearnConfig);
            #endregion
            #region 子表显示方式配置
            SystemTableConfig.SaveConfigData();
            TableConfigService.Current.ResetConfig(SystemTableConfig);
            SetOriginalOption();
            #endregion
            // Copies two table flags into TableConfigSet statics for code that reads them from
            // there.
            TableConfigSet.AutoFillNumber = this.SystemTableConfig.AutoFillNumber;
            TableConfigSet.AutoImportLearnData = this.SystemTableConfig.AutoImportLearnData;
            // Reached only after every save and reset call above has run, and it closes the view
            // as a confirmed result.
            DialogResultValue = true;
        }

        private void SetOriginalOption()
        {
        }

        /// <summary>
        /// Uses the WinForms folder dialog. Only an OK result replaces CustomDir, and cancelling
        /// leaves the previous path in place.
        /// </summary>
        public void ChoseFloder()
        {
            System.Windows.Forms.FolderBrowserDialog folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            if (folderBrowserDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                this.BackUpConfig.CustomDir = folderBrowserDialog.SelectedPath;
            }

        }
    }

    #region Model

    public class LearnDataSelect : SelectBase
    {

    }

    /// <summary>
    /// Name is both the text shown in the lists and the exact value written into the config fields.
    /// </summary>
    public class SelectBase
    {
        public string Name { get; set; }
    }

    public class EvaluateRangeSelect : SelectBase
    {

    }

    #endregion


}
