/*
 * Backs a batch print dialog: it holds the rows being shown (ProjectPrintModel) and a cached full
 * set that searches filter from, and pushes checkbox and copy-count choices onto those rows. Each
 * Choose* setter marks rows of one ProjectPrintType as selected, skipping rows already printed
 * unless ChooseIsPrinted is on, while each Txt* setter writes a count into MainCell, OrignCell or
 * ExplainCell. Text and date searches rebuild the shown list from the cache, and a sync command
 * copies a row's three counts down to its descendants through ParentId and NodeId. Print settings
 * start from defaults overridden by the first stored print option and can be edited in a settings
 * window. The dialog's outcome is exposed as a nullable bool.
 */
using DeepCopier;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using VeldeVo.ZL.Cell.WinCell.Base;
using VeldeVo.ZL.Core;
using VeldeVo.ZL.Entity.Entities.System;
using VeldeVo.ZL.Entity.Enum;
using VeldeVo.ZL.Entity.Models;
using VeldeVo.ZL.Library.WinSystem;
using VeldeVo.ZL.GARTEREL.Bussiness;
using VeldeVo.ZL.GARTEREL.Views;
using VeldeVo.ZL.Service;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.Entity;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Input;
using System.Xml.Serialization;

namespace VeldeVo.ZL.GARTEREL.ViewModels
{
    public class BatchPrintViewModel : ViewModelBase
    {
        /// <summary>
        /// Null until one of the two dialog commands runs, then true or false; Set raises
        /// PropertyChanged only when the value actually changes.
        /// </summary>
        private bool? _dialogResult;
        public bool? DialogResultValue
        {
            get => this._dialogResult;
            set => Set(ref this._dialogResult, value, nameof(this.DialogResultValue));
        }


        /// <summary>
        /// Built in the constructor; they set DialogResultValue to true and to false respectively.
        /// </summary>
        public ICommand DialogResultTrueCommand { get; set; }
        public ICommand DialogResultFalseCommand { get; set; }

        public BatchPrintViewModel()
        {
            InitbackImg();
            this._doBtnSearchText = new RelayCommand(DoSearchText);
            this._doBtnSearchTime = new RelayCommand(DoSearchTime);
            DialogResultTrueCommand = new RelayCommand(DialogResultTrueClick);
            DialogResultFalseCommand = new RelayCommand(DialogResultFalseClick);
            DoSetPrint = new RelayCommand(SetPrint);


            // Uses the WPF RelayCommand<T>, so the command parameter must be the ProjectPrintModel
            // row whose counts are pushed to its descendants.
            _syncChildNodePrintCountCommand = new GalaSoft.MvvmLight.CommandWpf.RelayCommand<ProjectPrintModel>(SyncChildNodeCount);

            // Loads the printer settings once at construction; later changes go through SetPrint.
            SetDefaultPrint();
        }
        private void DialogResultFalseClick()
        {
            DialogResultValue = false;
        }
        private void DialogResultTrueClick()
        {
            DialogResultValue = true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitbackImg()
        {
            // Copies the watermark options into an observable list and preselects the first;
            // GetSelectList must yield at least one entry, since items[0] throws on an empty list.
            var items = new ObservableCollection<PrintBackgroundImgModel>();
            foreach (var item in PrintBackgroundImgModel.GetSelectList())
            {
                items.Add(item);
            }
            SelectBackImgItems = items;
            SelectBackImg = items[0];
        }

        private ObservableCollection<ProjectPrintModel> _printDataListCollection;
        public ObservableCollection<ProjectPrintModel> PrintDataListCollection
        {
            get => this._printDataListCollection;
            set
            {
                this._printDataListCollection = value;
                RaisePropertyChanged(nameof(PrintDataListCollection));
            }
        }

        /// <summary>
        /// 缓存数据集合，用于搜索
        /// </summary>
        private ObservableCollection<ProjectPrintModel> _printCatchDataListCollection;
        /// <summary>
        /// Both searches enumerate this set, so it must be assigned before any search runs; its
        /// setter raises no change notification.
        /// </summary>
        public ObservableCollection<ProjectPrintModel> PrintCatchDataListCollection
        {
            get => this._printCatchDataListCollection;
            set
            {
                this._printCatchDataListCollection = value;
            }
        }


        /// <summary>
        /// 选择水印       
        /// </summary>
        private PrintBackgroundImgModel _selectBackImg;
        public PrintBackgroundImgModel SelectBackImg
        {
            get => this._selectBackImg;
            set
            {
                Set(ref this._selectBackImg, value, nameof(this.SelectBackImg));
                RaisePropertyChanged(nameof(SelectBackImg));
            }
        }

        /// <summary>
        /// 列表显示
        /// </summary>
        private ObservableCollection<PrintBackgroundImgModel> _selectBackImgItems;
        public ObservableCollection<PrintBackgroundImgModel> SelectBackImgItems
        {
            get => this._selectBackImgItems;
            set
            {
                Set(ref this._selectBackImgItems, value, nameof(this.SelectBackImgItems));
                RaisePropertyChanged(nameof(SelectBackImgItems));
            }
        }

        /// <summary>
        /// Step order decides the result: ChooseYSJL = true first reapplies the old _txtYSJL, then
        /// TxtYSJL = 1 writes 1 into every row's OrignCell; TxtTBSM = 0 leaves ExplainCell 0 on all
        /// rows, and BaoGao, BaoSongBiao and SampleRecord rows end with MainCell 1. ChooseJianYan,
        /// ChooseBSB and ChooseYBJL are not set, so no row's Selected changes here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void InitDefaultValue()
        {
            ChooseYSJL = true;
            ChooseTBSM = true;
            TxtTBSM = 0;
            TxtBSB = 1;
            TxtJianYan = 1;
            TxtYBJL = 1;
            TxtYSJL = 1;
        }

        /// <summary>
        /// 显示监测报告份数
        /// </summary>
        private int _txtJianYan;
        /// <summary>
        /// Writes the count into MainCell of every BaoGao row, printed or not, unlike
        /// ChooseJianYan, which honours ChooseIsPrinted.
        /// </summary>
        public int TxtJianYan
        {
            get => this._txtJianYan;
            set
            {
                this._txtJianYan = value;
                this.DoChangeJianYanTxt();
                RaisePropertyChanged(nameof(TxtJianYan));
            }
        }

        private bool _chooseJianYan;
        public bool ChooseJianYan
        {
            get => this._chooseJianYan;
            set
            {
                this._chooseJianYan = value;
                this.DoChangeJianYan();
                RaisePropertyChanged(nameof(ChooseJianYan));
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void DoChangeJianYan()
        {
            if(_chooseIsPrinted)
            {
                // With ChooseIsPrinted on, every BaoGao row follows the checkbox; with it off,
                // rows whose IsPrinted is true keep their current Selected value. ToList
                // materialises the filter so List.ForEach can be used.
                _printDataListCollection.Where(m => m.TypeId == (int)ProjectPrintType.BaoGao).ToList().ForEach(m=> m.Selected = _chooseJianYan);
            }
            else
                _printDataListCollection.Where(m => m.TypeId == (int)ProjectPrintType.BaoGao && !m.IsPrinted).ToList().ForEach(m => m.Selected = _chooseJianYan);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void DoChangeJianYanTxt()
        {
            _printDataListCollection.Where(m => m.TypeId == (int)ProjectPrintType.BaoGao).ToList().ForEach(m => m.MainCell = _txtJianYan);
        }


        /// <summary>
        /// 选择原始记录
        /// </summary>
        private bool _chooseYSJL;
        /// <summary>
        /// Unlike the other Choose* setters, this one changes no row's Selected: it reapplies the
        /// current TxtYSJL count to all rows and refreshes UnChooseYSJL.
        /// </summary>
        public bool ChooseYSJL
        {
            get => this._chooseYSJL;
            set
            {
                this._chooseYSJL = value;
                DoChangeYSJL();
                UnChooseYSJL = !_chooseYSJL;
                RaisePropertyChanged(nameof(ChooseYSJL));
            }
        }

        /// <summary>
        /// 选择原始记录
        /// </summary>
        public bool UnChooseYSJL
        {
            // Always the inverse of ChooseYSJL; the setter ignores the assigned value and only
            // raises PropertyChanged, which is how ChooseYSJL refreshes it.
            get => !this._chooseYSJL;
            set
            {
                RaisePropertyChanged(nameof(UnChooseYSJL));
            }
        }

        /// <summary>
        /// 显示原始记录份数
        /// </summary>
        private int _txtYSJL;
        /// <summary>
        /// Applies to every displayed row regardless of TypeId or printed state.
        /// </summary>
        public int TxtYSJL
        {
            get => this._txtYSJL;
            set
            {
                this._txtYSJL = value;
                this.DoChangeYSJL();
                RaisePropertyChanged(nameof(TxtYSJL));
            }
        }

        /// <summary>
        /// 改变原始记录份数
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void DoChangeYSJL()
        {
            foreach (var m in _printDataListCollection)
            {
                // Example: with TxtYSJL at 2, each displayed row gets OrignCell 2; rows that sit
                // only in the cache and are not shown are left as they were.
                m.OrignCell = _txtYSJL;
            }
        }


        /// <summary>
        /// 选择特别声明
        /// </summary>
        private bool _chooseTBSM;
        /// <summary>
        /// Like ChooseYSJL, this changes no row's Selected; it reapplies TxtTBSM to all rows and
        /// refreshes UnChooseTBSM.
        /// </summary>
        public bool ChooseTBSM
        {
            get => this._chooseTBSM;
            set
            {
                this._chooseTBSM = value;
                DoChangeTBSM();
                UnChooseTBSM = !_chooseTBSM;
                RaisePropertyChanged(nameof(ChooseTBSM));
            }
        }

        /// <summary>
        /// 是否选择特别声明
        /// </summary>
        public bool UnChooseTBSM
        {
            // Always the inverse of ChooseTBSM; assigning only raises PropertyChanged.
            get => !this._chooseTBSM;
            set
            {
                RaisePropertyChanged(nameof(UnChooseTBSM));
            }
        }

        /// <summary>
        /// 显示特别声明份数
        /// </summary>
        private int _txtTBSM;
        public int TxtTBSM
        {
            get => this._txtTBSM;
            set
            {
                this._txtTBSM = value;
                DoChangeTBSM();
                RaisePropertyChanged(nameof(TxtTBSM));
            }
        }

        /// <summary>
        /// 改变特别声明份数
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void DoChangeTBSM()
        {
            foreach (var m in _printDataListCollection)
            {
                // ExplainCell is written on all displayed rows, whatever their type or printed
                // state.
                m.ExplainCell = _txtTBSM;
            }
        }



        /// <summary>
        /// 选择报送表
        /// </summary>
        private bool _chooseBSB;
        /// <summary>
        /// Selects or clears BaoSongBiao rows, following the same printed-row rule as
        /// ChooseJianYan.
        /// </summary>
        public bool ChooseBSB
        {
            get => this._chooseBSB;
            set
            {
                this._chooseBSB = value;
                DoChangeBSB();
                RaisePropertyChanged(nameof(ChooseBSB));
            }
        }

        private int _txtBSB;
        /// <summary>
        /// Writes the count into MainCell of every BaoSongBiao row, including printed ones.
        /// </summary>
        public int TxtBSB
        {
            get => this._txtBSB;
            set
            {
                this._txtBSB = value;
                this.DoChangeBSBTxt();
                RaisePropertyChanged(nameof(TxtBSB));
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void DoChangeBSB()
        {
            if(_chooseIsPrinted)
            {
                // All BaoSongBiao rows follow the checkbox when ChooseIsPrinted is on; otherwise
                // printed ones keep their Selected value.
                _printDataListCollection.Where(m => m.TypeId == (int)ProjectPrintType.BaoSongBiao).ToList().ForEach(m => m.Selected = _chooseBSB);
            }
            else
            _printDataListCollection.Where(m => m.TypeId == (int)ProjectPrintType.BaoSongBiao && !m.IsPrinted).ToList().ForEach(m => m.Selected = _chooseBSB);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void DoChangeBSBTxt()
        {
            _printDataListCollection.Where(m => m.TypeId == (int)ProjectPrintType.BaoSongBiao).ToList().ForEach(m => m.MainCell = _txtBSB);
        }



        /// <summary>
        /// 样品记录
        /// </summary>
        private bool _chooseYBJL;
        /// <summary>
        /// Selects or clears SampleRecord rows under the same printed-row rule.
        /// </summary>
        public bool ChooseYBJL
        {
            get => this._chooseYBJL;
            set
            {
                this._chooseYBJL = value;
                DoChangeYBJL();
                RaisePropertyChanged(nameof(ChooseYBJL));
            }
        }

        private int _txtYBJL;
        /// <summary>
        /// Writes the count into MainCell of every SampleRecord row, including printed ones.
        /// </summary>
        public int TxtYBJL
        {
            get => this._txtYBJL;
            set
            {
                this._txtYBJL = value;
                this.DoChangeYBJLTxt();
                RaisePropertyChanged(nameof(TxtYBJL));
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void DoChangeYBJL()
        {
            if(_chooseIsPrinted)
            {
                // All SampleRecord rows follow the checkbox when ChooseIsPrinted is on; otherwise
                // printed ones are skipped.
                _printDataListCollection.Where(m => m.TypeId == (int)ProjectPrintType.SampleRecord).ToList().ForEach(m => m.Selected = _chooseYBJL);
            }
            else
            _printDataListCollection.Where(m => m.TypeId == (int)ProjectPrintType.SampleRecord && !m.IsPrinted).ToList().ForEach(m => m.Selected = _chooseYBJL);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void DoChangeYBJLTxt()
        {
            _printDataListCollection.Where(m => m.TypeId == (int)ProjectPrintType.SampleRecord).ToList().ForEach(m => m.MainCell = _txtYBJL);
        }

        /// <summary>
        /// 是否选择打印项目
        /// </summary>
        private bool _chooseIsPrinted;
        /// <summary>
        /// Besides selecting or clearing printed rows, this flag decides whether later
        /// ChooseJianYan, ChooseBSB and ChooseYBJL toggles reach printed rows.
        /// </summary>
        public bool ChooseIsPrinted
        {
            get => this._chooseIsPrinted;
            set
            {
                this._chooseIsPrinted = value;
                DoChooseIsPrinted();
                RaisePropertyChanged(nameof(ChooseIsPrinted));
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void DoChooseIsPrinted()
        {
            // Example: with one printed BaoGao row and one printed SampleRecord row, turning this
            // on selects both even if ChooseJianYan and ChooseYBJL are off, and turning it off
            // clears both; unprinted rows are not touched here.
            if (_chooseIsPrinted)
            {
                _printDataListCollection.Where(m => m.IsPrinted).ToList().ForEach(m => m.Selected = true);
            }
            else
                _printDataListCollection.Where(m => m.IsPrinted).ToList().ForEach(m => m.Selected = false);
        }

        #region 搜索
        private DateTime? _minTime;
        /// <summary>
        /// Inclusive lower bound for DoSearchTime; only its Date part is compared and it may be
        /// null.
        /// </summary>
        public DateTime? MinTime
        {
            get => this._minTime;
            set
            {
                this._minTime = value;
                RaisePropertyChanged(nameof(MinTime));
            }
        }

        private DateTime? _maxTime;
        /// <summary>
        /// Inclusive upper bound for DoSearchTime; only its Date part is compared and it may be
        /// null.
        /// </summary>
        public DateTime? MaxTime
        {
            get => this._maxTime;
            set
            {
                this._maxTime = value;
                RaisePropertyChanged(nameof(MaxTime));
            }
        }

        private string _searchText;
        /// <summary>
        /// Matched by DoSearchText as a case-sensitive substring of ProjectName.
        /// </summary>
        public string SearchText
        {
            get => this._searchText;
            set
            {
                this._searchText = value;
                RaisePropertyChanged(nameof(SearchText));
            }
        }

        private ICommand _doBtnSearchText;
        /// <summary>
        /// Built in the constructor to run DoSearchText.
        /// </summary>
        public ICommand DoBtnSearchText
        {
            get => this._doBtnSearchText;
            set => this._doBtnSearchText = value;
        }

        private ICommand _doBtnSearchTime;
        /// <summary>
        /// Built in the constructor to run DoSearchTime.
        /// </summary>
        public ICommand DoBtnSearchTime
        {
            get => this._doBtnSearchTime;
            set => this._doBtnSearchTime = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DoSearchText()
        {
            // Null or empty text restores the full cache using the cached instances themselves,
            // not copies, so they keep their ParentId and later edits reach the cache.
            if (string.IsNullOrEmpty(this._searchText))
            {
                var models = PrintCatchDataListCollection.ToList();
                PrintDataListCollection = new ObservableCollection<ProjectPrintModel>();
                foreach (ProjectPrintModel m in models)
                {
                    PrintDataListCollection.Add(m);
                }
            }
            else
            {
                // Every cached row must have a non-null ProjectName, since Contains is called on
                // it.
                var models = PrintCatchDataListCollection.Where(m => m.ProjectName.Contains(this._searchText)).ToList();
                PrintDataListCollection = new ObservableCollection<ProjectPrintModel>();
                foreach (ProjectPrintModel m in models)
                {
                    // Matches are shown as copies whose ParentId is set to the empty Guid string,
                    // so they lose their parent link and count changes land on the copies rather
                    // than the cached rows.
                    var model = ConvertNewEntity(m);
                    model.ParentId = Guid.Empty.ToString();
                    PrintDataListCollection.Add(model);
                }
            }
        }

        /// <summary>
        /// 深度克隆模型
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private ProjectPrintModel ConvertNewEntity(ProjectPrintModel model)
        {
            // Returns the copy that DeepCopier's Copier.Copy makes of the row.
            return Copier.Copy(model);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DoSearchTime()
        {
            // list refers to the cache itself; the Where filters built below are deferred and run
            // only at ToList.
            var list = PrintCatchDataListCollection;
            IEnumerable<ProjectPrintModel> all;

            // 不搜索
            if (!this.MinTime.HasValue && !this.MaxTime.HasValue)
            {
                // With no bounds the cache is shown as is, without copies, just as an empty text
                // search does.
                PrintDataListCollection = new ObservableCollection<ProjectPrintModel>();
                foreach (ProjectPrintModel m in PrintCatchDataListCollection)
                {
                    PrintDataListCollection.Add(m);
                }
                return;
            }

            // 开始 > 结束
            if (this.MinTime.HasValue && this.MaxTime.HasValue && this.MaxTime < this.MinTime)
            {
                // A reversed range shows an error and leaves the displayed list unchanged.
                PmShowBox.ShowConfirmBox(MessageBoxType.Error, "开始日期不能晚于结束日期");
                return;
            }

            all = list;
            if (this.MinTime != null)
            {
                // Date-only comparison, so a row added late on the MaxTime day still passes; a row
                // with null AddTime gives a null comparison, which counts as false, so it is
                // dropped whenever either bound is set.
                all = all.Where(m => m.AddTime?.Date >= this.MinTime?.Date);
            }
            if (this.MaxTime != null)
            {
                all = all.Where(m => m.AddTime?.Date <= this.MaxTime?.Date);
            }

            var models =  all.ToList();
            PrintDataListCollection = new ObservableCollection<ProjectPrintModel>();
            foreach (ProjectPrintModel m in models)
            {
                // As in the text search, matches are copies detached from their parent by the
                // empty-Guid ParentId.
                var model = ConvertNewEntity(m);
                model.ParentId = Guid.Empty.ToString();
                PrintDataListCollection.Add(model);
            }
        }
        #endregion

        #region 子节点同步功能

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SyncChildNodeCount(ProjectPrintModel model)
        {
            // The row's own current counts become the values copied to its descendants.
            DoSyncChildNodeCount(model, model.MainCell, model.ExplainCell, model.OrignCell);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void  DoSyncChildNodeCount(ProjectPrintModel model, int mainCell, int explainCell, int orignalCell)
        {
            // Walks descendants depth first: each row whose ParentId equals the given NodeId takes
            // the three counts and then passes them to its own children. Example: parent A, child
            // B and grandchild C all shown, with A at MainCell 3, leaves B and C both at 3. After
            // a filtered search the copies carry the empty-Guid ParentId, so they no longer match
            // their former parent's NodeId.
            PrintDataListCollection.Where(m => m.ParentId == model.NodeId).ToList()
                .ForEach(x => {
                    x.MainCell = mainCell;
                    x.ExplainCell = explainCell;
                    x.OrignCell = orignalCell;
                    DoSyncChildNodeCount(x, mainCell, explainCell, orignalCell);
                });

        }
        #endregion


        /// <summary>
        /// 打印设置
        /// </summary>
        public ICommand DoSetPrint { get; set; }


        /// <summary>
        /// 打印设置
        /// </summary>
        private PrintSet _printSet;

        /// <summary>
        /// 默认打印设置
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetDefaultPrint()
        {
            // Defaults used when no stored option exists: the system default printer, one copy and
            // IsTD off.
            this._printSet = new PrintSet()
            {
                IsTD = false,
                Printer = Printer.GetDefaultPrinter(),
                PrintCount = 1
            };

            // Takes the first row of the user's PrintOptions set; if one exists it overrides the
            // printer and all layout fields, while PrintCount stays 1.
            var print = SystemDbContextFactory.UserInstance.PrintOptions.FirstOrDefault();
            if (print != null)
            {
                this._printSet.Printer = print.Printer;
                this._printSet.Margin = new PrintMargin()
                {
                    Bottom = print.MarginBottom,
                    Left = print.MarginLeft,
                    Right = print.MarginRight,
                    Top = print.MarginTop
                };
                this._printSet.LeftFooter = print.LeftFooter;
                this._printSet.RightFooter = print.RightFooter;
                this._printSet.MiddleFooter = print.MiddleFooter;
                this._printSet.LeftHeader = print.LeftHeader;
                this._printSet.MiddleHeader = print.MiddleHeader;
                this._printSet.RightHeader = print.RightHeader;
                this._printSet.Font = new PrintHeaderAndFooterFont()
                {
                    FontName = print.FontName,
                    FontSize = print.FontSize,
                    FontStyle = print.FontStyle
                };
                // The stored integers are cast straight to the enum types.
                this._printSet.PageOrient = (PrintPageOrient)print.PageOrient;
                this._printSet.PrintOrder = (PrintOrder)print.PrintOrder;
                this._printSet.PrintPaper = print.PrintPaper;
                this._printSet.PrintPaperHeight = print.PrintPaperHeight;
                this._printSet.PrintPaperWidth = print.PrintPaperWidth;
                this._printSet.IsTD = print.IsTD;
                this._printSet.PrintEleSign = print.PrintEleSign;
                this._printSet.HeaderAndFooterValid = print.ActivateHeaderAndFooter;
                this._printSet.MarginValid = print.ActivateMargin;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetPrint()
        {
            // Opens the settings window seeded with the current PrintSet; only a true dialog
            // result replaces it, so cancelling keeps the previous settings.
            var view = WindowsLoadManager.CreateWindow<PrintSetView>();
            view.PrintSet = this.mPrintSet;
            if (view.ShowDialog() == true)
            {
                this.mPrintSet = view.PrintSet;
            }
        }

        /// <summary>
        /// Exposes _printSet with change notification; SetPrint reads and writes the settings
        /// through it.
        /// </summary>
        public PrintSet mPrintSet
        {
            get => this._printSet;
            set => Set(ref this._printSet, value, nameof(this.mPrintSet));
        }


        /// <summary>
        /// Assigned in the constructor; running it with a row calls SyncChildNodeCount for that
        /// row.
        /// </summary>
        private ICommand _syncChildNodePrintCountCommand;
        /// <summary>
        /// 同步子节点
        /// </summary>
        public ICommand SyncChildNodePrintCountCommand { get => _syncChildNodePrintCountCommand; set => _syncChildNodePrintCountCommand = value; }
    }
}
