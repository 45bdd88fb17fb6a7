/*
 * Lets the user change which report each mapped template uses, then writes those choices back.
 * LoadDataAndReturnCount opens each template from projectOperation once. It builds one
 * PackReportModel row per template and collects every template's reports into AllReportList.
 * Selecting a row filters the report list to that row's template through FilterCriteria and
 * preselects the row's current report. Picking a report copies its id and name into the row and
 * flags it IsChanged. After confirmation, the OK command reopens the template of each flagged row,
 * writes the new report mapping and records the switch; it closes the dialog through
 * DialogResultValue only when every row succeeds.
 */
using DevExpress.Xpf.Grid;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.CommandWpf;
using VeldeVo.ZL.Bussiness;
using VeldeVo.ZL.Bussiness.CloudTemplate;
using VeldeVo.ZL.Core.Log;
using VeldeVo.ZL.Entity.Enum;
using VeldeVo.ZL.Entity.Models;
using VeldeVo.ZL.Entity.Models.UserConfig;
using VeldeVo.ZL.GARTEREL.Bussiness;
using VeldeVo.ZL.GARTEREL.Controls.CommonControls.DXSplashScreen;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using DevExpress.Xpf.CodeView;
using DevExpress.Data.Filtering;

namespace VeldeVo.ZL.GARTEREL.ViewModels
{
    public class ReportSwitchViewModel : ViewModelBase
    {
        /// <summary>
        /// 模版列表
        /// </summary>
        private List<PackFileModel> _templates;

        /// <summary>
        /// 项目操作类
        /// </summary>
        private readonly TemplateOperation _templateOperation;

        /// <summary>
        /// 是否点击确定按钮
        /// </summary>
        private bool? _dialogResult;

        /// <summary>
        /// 模版和报表组合数据集合
        /// </summary>
        private ObservableCollection<PackReportModel> _packReportListGrid;

        /// <summary>
        /// 选中的报表
        /// </summary>
        private PackReportModel _selectedPackReport;

        /// <summary>
        /// 过滤条件
        /// </summary>
        /// <remarks>
        /// 场景：只显示选中模版的报表
        /// </remarks>
        private CriteriaOperator _filterCriteria;

        /// <summary>
        /// 报表列表选中的报表
        /// </summary>
        private ReportModel _selectedReport;

        /// <summary>
        /// 所有报表列表
        /// </summary>
        private List<ReportModel> _allReportList;

        /// <summary>
        /// 确定按钮命令
        /// </summary>
        private ICommand _btnOkCommand;

        /// <summary>
        /// 取消按钮命令
        /// </summary>
        private ICommand _btnCancelCommand;

        /// <summary>
        /// 选择报表 以筛选模版中的报表列表
        /// </summary>
        private ICommand _selectedItemChanged;

        /// <summary>
        /// 选择报表 触发的命令
        /// </summary>
        private ICommand _selectedGroupChangedCommand;

        /// <summary>
        /// 项目服务
        /// </summary>
        private ProjectOperation projectOperation
        {
            get
            {
                // The getter reads ProjectService.Instance on every access, so it uses whatever
                // project operation the service holds when LoadDataAndReturnCount runs.
                return ProjectService.Instance.ProjectOpetation;
            }
        }

        /// <summary>
        /// 对话框的结果
        /// </summary>
        /// <remarks>
        /// 用于直接关闭窗口
        /// </remarks>
        public bool? DialogResultValue
        {
            get => _dialogResult;
            // MvvmLight's Set raises PropertyChanged only when the value actually changes, so
            // assigning the same result twice notifies the view once.
            set => Set(ref _dialogResult, value);
        }

        /// <summary>
        /// 所有报表列表
        /// </summary>
        /// <remarks>
        /// 用途：用于点击报表时，保存选中的报表GUID
        /// </remarks>
        public List<ReportModel> AllReportList
        {
            get => _allReportList;
            // This setter sends no change notification; LoadDataAndReturnCount replaces the list
            // before it refills it, and the grid never binds to this list directly.
            set => _allReportList = value;
        }

        /// <summary>
        /// 报表列表
        /// </summary>
        public ObservableCollection<PackReportModel> PackReportListGrid
        {
            get => _packReportListGrid;
            set => Set(ref _packReportListGrid, value);
        }

        /// <summary>
        /// 选中的报表切换数据
        /// </summary>
        public PackReportModel SelectedPackReport
        {
            get => _selectedPackReport;
            set => Set(ref _selectedPackReport, value);
        }

        /// <summary>
        /// 过滤条件
        /// </summary>
        /// <remarks>
        /// 场景：只显示选中模版的报表
        /// </remarks>
        public CriteriaOperator FilterCriteria
        {
            get => _filterCriteria;
            set => Set(ref _filterCriteria, value);
        }

        /// <summary>
        /// 报表列表
        /// </summary>
        public ReportModel SelectedReport
        {
            get => _selectedReport;
            set => Set(ref _selectedReport, value);
        }

        /// <summary>
        /// 确定按钮命令
        /// </summary>
        public ICommand BtnOkCommand
        {
            get => _btnOkCommand;
            set => _btnOkCommand = value;
        }

        /// <summary>
        /// 取消按钮命令
        /// </summary>
        public ICommand BtnCancelCommand
        {
            get => _btnCancelCommand;
            set => _btnCancelCommand = value;
        }

        /// <summary>
        /// 选择报表 以筛选模版中的报表列表
        /// </summary>
        public ICommand SelectedItemChanged
        {
            get => _selectedItemChanged;
            set => _selectedItemChanged = value;
        }

        /// <summary>
        /// 选择报表 触发的命令
        /// </summary>
        public ICommand SelectedGroupChangedCommand
        {
            get => _selectedGroupChangedCommand;
            set => _selectedGroupChangedCommand = value;
        }


        /// <summary>
        /// 构造方法
        /// </summary>
        public ReportSwitchViewModel()
        {
            // _templateOperation must exist before any load. CreateEntityClass leaves empty
            // collections so that bindings and commands see non-null lists before
            // LoadDataAndReturnCount runs.
            _templateOperation = new TemplateOperation();
            CreateEntityClass();
            CreateCommand();
        }

        /// <summary>
        /// 加载数据并返回数量
        /// </summary>
        /// <returns>报表数量</returns>
        public int LoadDataAndReturnCount()
        {
            // Fresh collections on each call mean a reload does not duplicate rows or reports; Set
            // swaps the bound grid collection and notifies the view.
            PackReportListGrid = new ObservableCollection<PackReportModel>();
            AllReportList = new List<ReportModel>();

            //赋值包模版
            _templates = projectOperation.GetMappeTemplates();

            //初始化执行
            var packReportListGrid = GetPackReportModelListAndAllReportList();
            PackReportListGrid.AddRange(packReportListGrid);

            // The result is the number of rows, one for each template whose GetPackReportModel
            // returned non-null. For example, 4 mapped templates with one null model return 3.
            return PackReportListGrid.Count();
        }

        /// <summary>
        /// 实例化实体类
        /// </summary>
        private void CreateEntityClass()
        {
            PackReportListGrid = new ObservableCollection<PackReportModel>();
            AllReportList = new List<ReportModel>();
            _templates = new List<PackFileModel>();
        }

        /// <summary>
        /// 创建命令
        /// </summary>
        private void CreateCommand()
        {
            BtnOkCommand = new RelayCommand(OnOkCommand);
            BtnCancelCommand = new RelayCommand(OnCancelCommand);
            // SelectedItemChanged receives the grid's selection event arguments, and
            // SelectedGroupChangedCommand receives the ReportModel the user picked.
            SelectedItemChanged = new RelayCommand<SelectedItemChangedEventArgs>(OnSelectedItemChanged);
            SelectedGroupChangedCommand = new RelayCommand<ReportModel>(OnSelectedGroupChangedCommand);
        }

        /// <summary>
        /// 点击确定按钮
        /// </summary>
        private void OnOkCommand()
        {
            int count = 0;     //记录修改报表失败的标记

            //No
            if (!PmShowBox.ShowChooseMessageBox("确定修改报表吗？", MessageBoxDefaultButtonType.No))
            {
                return;
            }

            // loopCompleted stays false when an exception leaves the loop. In that case neither
            // the failure message nor DialogResultValue is set, and only the log records the
            // error.
            bool loopCompleted = false;
            // The waiting view is shown before try, so finally closes it whether the loop ends
            // normally or throws.
            WaitingView.Show("...");
            try
            {
                //获取修改过的模版数据

                var packReportList = this.PackReportListGrid.Where(m => m.IsChanged)?.ToList() ?? new List<PackReportModel>();

                //遍历设置模版中的报表GUID并保存
                foreach (var model in packReportList)
                {
                    // Each flagged row is saved on its own; a false result is counted and the loop
                    // carries on with the remaining rows.
                    var result = ChangedPackReport(model);

                    //记录修改失败的模版
                    if (!result)
                    {
                        count += 1;
                        PmLogFactory.Instance.Error("【替换报表出错】" + model.PackName);
                    }
                }
                loopCompleted = true;
            }
            catch (Exception ex)
            {
                
                PmLogFactory.Instance.Error("【报表替换过程异常】" + ex.Message);
            }
            finally
            {
                WaitingView.Close();
            }

            //一个模版替换出错时
            if (loopCompleted)
            {
                // For example, 3 flagged rows with one failing show a failure count of 1, and the
                // dialog stays open with the edits still in the grid.
                if (count > 0)
                {
                    PmShowBox.ShowConfirmBox(MessageBoxType.Error, string.Format("部分报表替换失败,失败数量：{0}", count));
                    return;
                }
                // This is reached only after confirmation, a finished loop and zero failures,
                // which includes the case of no flagged rows at all.
                DialogResultValue = true;
            }
        }

        /// <summary>
        /// 点击取消按钮
        /// </summary>
        private void OnCancelCommand()
        {
            // Cancel writes no row edits; it only sets the dialog result to false.
            DialogResultValue = false;
        }

        /// <summary>
        /// 选择报表后筛选出模版
        /// </summary>
        /// <param name="obj"></param>
        private void OnSelectedItemChanged(SelectedItemChangedEventArgs obj)
        {
            // A NewItem of any other type becomes null; the same row's ReportId is then used to
            // pick SelectedReport from AllReportList, so the row's current report appears
            // selected.
            var newItem = obj?.NewItem as PackReportModel;
            // The filter keeps reports whose TemplateId equals the row's PackGuid. With no row
            // selected it filters on an empty string, and the lookup below compares each ReportId
            // with null.
            FilterCriteria = CriteriaOperator.Parse("TemplateId==?", newItem?.PackGuid ?? string.Empty);

            //赋值当前选中的报表模型
            SelectedReport = AllReportList.FirstOrDefault(m => m.ReportId == newItem?.ReportId);
        }

        /// <summary>
        /// 点击报表名称命令触发的方法
        /// </summary>
        /// <param name="obj"></param>
        private void OnSelectedGroupChangedCommand(ReportModel obj)
        {
            // The picked report must come from the same pack as the selected row, so a report from
            // another template is never assigned; otherwise nothing changes.
            if (obj != null && SelectedPackReport != null && obj.PackGuid == SelectedPackReport.PackGuid)
            {
                SelectedPackReport.ReportName = obj.ReportName;
                SelectedPackReport.ReportId = obj.ReportId;
                SelectedPackReport.IsPopupOpen = false;
                // IsChanged is the flag OnOkCommand filters on; only rows marked here are written
                // back.
                SelectedPackReport.IsChanged = true;
            }
        }

        /// <summary>
        /// 报表模型组合成模版报表模型以及获取报表集合
        /// </summary>
        /// <returns></returns>
        private List<PackReportModel> GetPackReportModelListAndAllReportList()
        {
            var list = new List<PackReportModel>();
            if (_templates != null)
            {
                foreach (var template in _templates)
                {
                    //解压模版获取存放模版数据临时文件夹路径
                    var packGuid = _templateOperation.OpenTemplate(template.File);

                    // The value returned by OpenTemplate is the key for both the row and its
                    // report list.
                    var packReportModel = GetPackReportModel(template.Name, packGuid);

                    //获取模版中的报表列表
                    var reportList = GetPackReportList(packGuid);

                    //报表数据
                    AllReportList.AddRange(reportList);
                    // Reports go into AllReportList even when no row is built; a null model skips
                    // only the row.
                    if (packReportModel != null)
                    {
                        list.Add(packReportModel);
                    }
                }
            }
            // A null _templates yields an empty list.
            return list;
        }

        /// <summary>
        /// 获取报表模型
        /// </summary>
        /// <param name="packName"></param>
        /// <param name="packGuid"></param>
        /// <returns></returns>
        private PackReportModel GetPackReportModel(string packName, string packGuid)
        {
            return _templateOperation.GetPackReportModel(packGuid, packName);
        }

        /// <summary>
        /// 获取报表列表
        /// </summary>
        /// <param name="packGuid"></param>
        /// <returns></returns>
        private List<ReportModel> GetPackReportList(string packGuid)
        {
            return _templateOperation.GetPackReportList(packGuid);
        }

        /// <summary>
        /// 替换的预算模版报表
        /// </summary>
        /// <returns>
        /// true:替换成功 false:替换失败;
        /// </returns>
        private bool ChangedPackReport(PackReportModel model)
        {
            var result = false;
            if (model != null)
            {
                // Rows are matched to templates by PackGuid equal to TemplateId. A row whose
                // template is no longer in _templates returns false and saves nothing.
                var templates = _templates.FirstOrDefault(m => m.TemplateId == model.PackGuid);
                // The template file is opened again here, so the mapping is written into the pack
                // returned by this call rather than into the one from loading.
                if (templates != null)
                {
                    //解压的模版文件夹路径
                    var packGuid = _templateOperation.OpenTemplate(templates.File);

                    //设置包中的portParameter.Config的报表GUID
                    result = _templateOperation.SetPackReportMapper(packGuid, model.ReportId);

                    //保存套打的设置到套打的配置文件中
                    TemplateReportSwitchOper.Current.SaveTemplateReportSwitchInfo(new TemplateReportSwitchInfo
                    {
                        PackGuid = model.PackGuid,
                        ReportId = model.ReportId,
                        ReportName = model.ReportName
                    });
                }
            }
            // The result reflects only SetPackReportMapper; the switch info is saved whatever that
            // call returns. A null model also returns false.
            return result;
        }
    }
}
