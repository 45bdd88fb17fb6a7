/*
 * Backs a dialog that generates lines of positioning text from axis ranges and counts. Assigning
 * CellPositionInfo splits its common part into start and end values for the transverse and
 * vertical axes. Three mode flags then choose the layout, setting whether the support panel shows
 * and the form height. The PreView command calls DoPreView, which passes either the raw
 * CellPositionInfo with the point, line and area counts, or an axis string rebuilt from the axis
 * properties and Spacer, to Functions.BuildNewComponents, and appends the joined lines to
 * PositionValue. The two dialog commands only set DialogResultValue to true or false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight;
using System.Windows;
using System.Windows.Input;
using GalaSoft.MvvmLight.Command;
using VeldeVo.ZL.Bussiness;
using VeldeVo.ZL.Entity.Models;
using System.Collections.ObjectModel;

namespace VeldeVo.ZL.GARTEREL.ViewModels
{
    public class SetOriginalPositionViewModel : ViewModelBase
    {
        #region 窗口属性
        /// <summary>
        /// Null until one of the dialog commands runs; true or false then reports which command was
        /// used.
        /// </summary>
        private bool? _dialogResult = null;

        public bool? DialogResultValue
        {
            get { return _dialogResult; }
            // MVVM Light's Set assigns and raises PropertyChanged only when the value differs, so
            // a second click of the same command raises nothing.
            set { Set(ref this._dialogResult, value);
            }
        }

        public ICommand DialogResultTrueCommand { get; set; }
        public ICommand DialogResultFalseCommand { get; set; }
        #endregion

        /// <summary>
        /// 构造方法初始化属性值
        /// </summary>
        public SetOriginalPositionViewModel()
        {
            // Runs first so SelectOtherItems and SelectPositionSelect are filled before any
            // binding reads SelectPositionSelectType, whose getter dereferences the selection.
            InitOtherSelect();
            // Fields are assigned directly, so the mode setters' side effects and notifications do
            // not run: the form starts in AI mode at height 350, while setting SetTypeAI to true
            // later gives 300.
            _setTypeAI = true;
            _setTypeSupport = false;
            _setTypeManual = false;
            _showSupportTool = Visibility.Collapsed;
            _commonFormHeight = 350;
            // Default separator placed between an axis start and end value in DoPreView and passed
            // on to BuildNewComponents.
            _spacer = "-";
            PreView = new RelayCommand(DoPreView);
            DialogResultTrueCommand = new RelayCommand(DialogResultTrueClick);
            DialogResultFalseCommand = new RelayCommand(DialogResultFalseClick);
        }

        private void DialogResultFalseClick()
        {
            DialogResultValue = false;
        }

        private void DialogResultTrueClick()
        {
            DialogResultValue = true;
        }

        #region 定位标识符

        private string _cellPositionInfo;
        /// <summary>
        /// 当前 定位标识符
        /// </summary>
        public string CellPositionInfo
        {
            get
            {
                return _cellPositionInfo;
            }
            set
            {
                _cellPositionInfo = value;
                // Parses the new value into the four axis properties at once; this setter raises
                // no PropertyChanged for CellPositionInfo itself.
                InitSupport();
            }

        }
        /// <summary>
        /// 规则生成后 存在支持模块
        /// </summary>
        private void InitSupport()
        {
            string floor = string.Empty;
            string component = string.Empty;
            string common = Functions.GetCommonComponentInfo(_cellPositionInfo,out floor,out component);
            // Only the returned common text is parsed, and without a slash the axis properties
            // keep their previous values. For example "A-C/1-5" splits into "A-C" and "1-5"; only
            // the first two slash parts are read.
            if (common.Contains("/"))
            {
                string[] axis = common.Split('/');
                // A hyphenated part gives its start and end directly: "A-C" sets First to "A" and
                // Second to "C". With more hyphens only the first two pieces are used, and "A-"
                // leaves Second empty.
                if (axis[0].Contains("-"))
                {
                    string[] first = axis[0].Split('-');
                    this.TransverseAxisFirst = first[0];
                    this.TransverseAxisSecond = first[1];
                }
                else if (Functions.IsNumber(axis[0]))
                {
                    // A lone number n is taken as the range 1 to n, so "7" gives First "1" and
                    // Second "7".
                    this.TransverseAxisFirst = "1";
                    this.TransverseAxisSecond = axis[0];
                }
                else
                {
                    // Any other single value becomes the end, and its start comes from
                    // Functions.GetDefaultChar.
                    this.TransverseAxisFirst = Functions.GetDefaultChar(axis[0]);
                    this.TransverseAxisSecond = axis[0];
                }

                // The vertical part goes through the same three cases as the transverse part.
                if (axis[1].Contains("-"))
                {
                    string[] last = axis[1].Split('-');
                    this.VerticalAxisFirst = last[0];
                    this.VerticalAxisSecond = last[1];
                }
                else if (Functions.IsNumber(axis[1]))
                {
                    this.VerticalAxisFirst = "1";
                    this.VerticalAxisSecond = axis[1];
                }
                else
                {
                    this.VerticalAxisFirst = Functions.GetDefaultChar(axis[1]);
                    this.VerticalAxisSecond = axis[1];
                }
            }
        }

        #endregion

        #region 定义阵列
        /// <summary>
        /// Point, line and area counts are passed as they are to BuildNewComponents in AI mode;
        /// these setters raise no PropertyChanged, so changes made from code are not pushed to the
        /// view.
        /// </summary>
        private int _pointCount;
        /// <summary>
        /// 点个数
        /// </summary>
        public int PointCount
        {
            get { return _pointCount; }
            set { _pointCount = value; }
        }
        private int _lineCount;
        /// <summary>
        /// 线个数
        /// </summary>
        public int LineCount
        {
            get { return _lineCount; }
            set { _lineCount = value; }
        }
        private int _areaCount;
        /// <summary>
        /// 面个数
        /// </summary>
        public int AreaCount
        {
            get { return _areaCount; }
            set { _areaCount = value; }
        }
        private List<string> _positionContents;
        /// <summary>
        /// 定位信息
        /// </summary>
        public List<string> PositionContents
        {
            get { return _positionContents; }
            set { Set(ref _positionContents, value); }
        }

        private OthersPositionSelect _selectPositionSelect;
        private ObservableCollection<OthersPositionSelect> _selectOtherItems;

        /// <summary>
        /// Copies OthersPositionSelect.GetSelectList into an observable collection and selects its
        /// first item; the list must not be empty, or others[0] throws.
        /// </summary>
        private void InitOtherSelect()
        {
            ObservableCollection<OthersPositionSelect> others = new ObservableCollection<OthersPositionSelect>();
            foreach (OthersPositionSelect item in OthersPositionSelect.GetSelectList())
            {
                others.Add(item);
            }
            this.SelectOtherItems = others;
            this.SelectPositionSelect = others[0];
        }
        public int SelectPositionSelectType
        {
            // Throws if SelectPositionSelect is null.
            get { return this.SelectPositionSelect.TypeId; }
            set
            {
                // Picks the item whose TypeId matches; when none does, FirstOrDefault yields null
                // and the selection becomes null.
                this.SelectPositionSelect =  this.SelectOtherItems.Where(m => m.TypeId == value).FirstOrDefault();
            }
        }
        public OthersPositionSelect SelectPositionSelect
        {
            get
            {
                return _selectPositionSelect;
            }
            set
            {
                
                Set(ref _selectPositionSelect, value);
                this.RaisePropertyChanged("SelectPositionSelect");
                
            }
        }
        public ObservableCollection<OthersPositionSelect> SelectOtherItems
        {
            get
            {
                return _selectOtherItems;
            }
            set
            {
                Set(ref _selectOtherItems, value);
                this.RaisePropertyChanged("SelectOtherItems");
            }
        }

        # endregion
        #region 定义模式
        private bool _setTypeAI;
        /// <summary>
        /// 点中的是AI
        /// </summary>
        public bool SetTypeAI
        {
            get
            {
                return _setTypeAI;
            }
            set
            {
                _setTypeAI = value;
                // Only a true value changes the layout, so among the three mode flags the last one
                // set to true decides ShowSupportTool and CommonFormHeight; false just stores the
                // flag and notifies.
                if (_setTypeAI)
                {
                    this.ShowSupportTool = Visibility.Collapsed;
                    this.CommonFormHeight = 300;
                }
                this.RaisePropertyChanged("SetTypeAI");
            }
        }
        private bool _setTypeSupport;
        /// <summary>
        /// 点中的是支架
        /// </summary>
        public bool SetTypeSupport
        {
            get
            {
                return _setTypeSupport;
            }
            set
            {
                _setTypeSupport = value;
                if (_setTypeSupport)
                {
                    // Support mode shows the axis panel and shrinks the common form to 190.
                    this.ShowSupportTool = Visibility.Visible;
                    this.CommonFormHeight = 190;
                }
                this.RaisePropertyChanged("SetTypeSupport");
            }
        }
        private bool _setTypeManual;
        /// <summary>
        /// 点中的是自定义
        /// </summary>
        public bool SetTypeManual
        {
            get
            {
                return _setTypeManual;
            }
            set
            {
                _setTypeManual = value;
                if (_setTypeManual)
                {
                    // Manual mode uses the same layout as AI mode, but DoPreView builds nothing
                    // for it.
                    this.ShowSupportTool = Visibility.Collapsed;
                    this.CommonFormHeight = 300;
                }
                this.RaisePropertyChanged("SetTypeManual");
            }
        }
        private int _commonFormHeight;
        public int CommonFormHeight
        {
            get
            { return _commonFormHeight; }
            set
            {
                _commonFormHeight = value;
                this.RaisePropertyChanged("CommonFormHeight");
            }
        }
        private Visibility _showSupportTool;
        public Visibility ShowSupportTool
        {
            get
            { return _showSupportTool; }
            set
            {
                _showSupportTool = value;
                this.RaisePropertyChanged("ShowSupportTool");
            }
        }
        #endregion

        #region 支持界面属性

        /// <summary>
        /// The four axis properties are filled by InitSupport and can be edited afterwards;
        /// DoPreView reads their fields when support mode is on.
        /// </summary>
        private string _transverseAxisFirst;
        /// <summary>
        /// 横轴起始字母
        /// </summary>
        public string TransverseAxisFirst
        {
            get
            {
                return _transverseAxisFirst;
            }
            set
            {
                _transverseAxisFirst = value;
                this.RaisePropertyChanged("TransverseAxisFirst");
            }
        }
        private string _transverseAxisSecond;
        /// <summary>
        /// 横轴结束字母
        /// </summary>
        public string TransverseAxisSecond
        {
            get
            {
                return _transverseAxisSecond;
            }
            set
            {
                _transverseAxisSecond = value;
                this.RaisePropertyChanged("TransverseAxisSecond");
            }
        }
        /// <summary>
        /// Floor and Component reach BuildNewComponents only in support mode; AI mode passes null
        /// for both.
        /// </summary>
        private string _floor;
        /// <summary>
        /// 中层
        /// </summary>
        public string Floor
        {
            get
            {
                return _floor;
            }
            set
            {
                _floor = value;
                this.RaisePropertyChanged("Floor");
            }
        }
        private string _verticalAxisFirst;
        /// <summary>
        /// 纵轴起始字母
        /// </summary>
        public string VerticalAxisFirst
        {
            get
            {
                return _verticalAxisFirst;
            }
            set
            {
                _verticalAxisFirst = value;
                this.RaisePropertyChanged("VerticalAxisFirst");
            }
        }
        private string _verticalAxisSecond;
        /// <summary>
        /// 纵轴结束字母
        /// </summary>
        public string VerticalAxisSecond
        {
            get
            {
                return _verticalAxisSecond;
            }
            set
            {
                _verticalAxisSecond = value;
                this.RaisePropertyChanged("VerticalAxisSecond");
            }
        }
        private string _component;
        /// <summary>
        /// 构件
        /// </summary>
        public string Component
        {
            get
            {
                return _component;
            }
            set
            {
                _component = value;
                this.RaisePropertyChanged("Component");
            }
        }
        /// <summary>
        /// PositionTypePoint and PositionTypeLine choose which count slot PositionNumber fills in
        /// support mode; any other case, including neither being set, falls to the area slot.
        /// </summary>
        private bool _positionTypePoint;
        public bool PositionTypePoint
        {
            get
            {
                return _positionTypePoint;
            }
            set
            {
                _positionTypePoint = value;
                this.RaisePropertyChanged("PositionTypePoint");
            }
        }

        private bool _positionTypeLine;
        public bool PositionTypeLine
        {
            get
            {
                return _positionTypeLine;
            }
            set
            {
                _positionTypeLine = value;
                this.RaisePropertyChanged("PositionTypeLine");
            }
        }
        private bool _positionTypeSpace;
        public bool PositionTypeSpace
        {
            get
            {
                return _positionTypeSpace;
            }
            set
            {
                _positionTypeSpace = value;
                this.RaisePropertyChanged("PositionTypeSpace");
            }
        }
        private int _positionNumber;

        /// <summary>
        /// In support mode this single number takes the place of PointCount, LineCount and
        /// AreaCount, landing in the slot chosen by the position type flags.
        /// </summary>
        public int PositionNumber
        {
            get
            {
                return _positionNumber;
            }
            set
            {
                _positionNumber = value;
                this.RaisePropertyChanged("PositionNumber");
            }
        }

        private string _spacer;
        /// <summary>
        /// 间隔符
        /// </summary>
        public string Spacer
        {
            get {
                return _spacer;
            }
            set { Set(ref _spacer, value); }
        }
        private bool _checkOtherSelect;
        /// <summary>
        /// 还记得上次选择 单选框
        /// </summary>
        public bool CheckOtherSelect
        {
            get { return _checkOtherSelect; }
            set
            {
                Set(ref _checkOtherSelect, value);
            }
        }

        /// <summary>
        /// Passed to BuildNewComponents in both AI and support mode.
        /// </summary>
        private bool _checkSpecialNum;
        /// <summary>
        /// 是否需要有旋转识别号
        /// </summary>
        public bool CheckSpecialNum
        {
            get { return _checkSpecialNum; }
            set
            {
                Set(ref _checkSpecialNum, value);

            }
        }
        /// <summary>
        /// Accumulates preview output: DoPreView appends to it rather than replacing it, and Set
        /// notifies the view after each append.
        /// </summary>
        private string _positionValue;
        /// <summary>
        /// 定位信息
        /// </summary>
        public string PositionValue
        {
            get
            {
                return _positionValue;
            }

            set { Set(ref _positionValue, value); }
        }

        public ICommand PreView { get; set; }

        public void DoPreView()
        {
            // AI mode works from the raw CellPositionInfo and the three counts, then returns so
            // the support branch cannot also run.
            if (this.SetTypeAI)
            {
                string val = Functions.ExpandAndToString(
                    Functions.BuildNewComponents(this.CellPositionInfo, PointCount, LineCount,
                    AreaCount, _spacer, _checkSpecialNum, null, null),
                    Environment.NewLine);
                // A newline separates new output from existing text; for a null or empty value, +=
                // simply yields val because string concatenation treats null as empty.
                if (!string.IsNullOrEmpty(this.PositionValue))
                    this.PositionValue = this.PositionValue + Environment.NewLine + val;
                else
                    this.PositionValue += val;
                return;
            }
            // Neither branch runs in manual mode, so PositionValue is left unchanged.
            if (this.SetTypeSupport)
            {
                //横轴
                string horizontalAxis = string.Format("{0}{1}{2}",this._transverseAxisFirst,this._spacer,this._transverseAxisSecond);
                //纵轴
                string verticalAxis = string.Format("{0}{1}{2}", this._verticalAxisFirst, this._spacer, this._verticalAxisSecond);
                // horizontalAxis and verticalAxis are each start, Spacer, end; with "A", "-", "C"
                // and "1", "-", "5" the string passed below is "A-C/1-5".
                List<string> newStrList = new List<string>();
                if (this._positionTypePoint)
                {
                    newStrList = Functions.BuildNewComponents(string.Format("{0}/{1}", horizontalAxis, verticalAxis), PositionNumber, 0, 0, _spacer, _checkSpecialNum, _floor, Component);
                }
                else if (this._positionTypeLine) {
                    newStrList = Functions.BuildNewComponents(string.Format("{0}/{1}", horizontalAxis, verticalAxis), 0, PositionNumber, 0, _spacer, _checkSpecialNum, _floor, Component);
                }
                else
                {
                    // Reached whenever neither point nor line is set, even if PositionTypeSpace is
                    // false.
                    newStrList = Functions.BuildNewComponents(string.Format("{0}/{1}", horizontalAxis, verticalAxis), 0, 0, PositionNumber, _spacer, _checkSpecialNum, _floor, Component);
                }
                string val = Functions.ExpandAndToString(
                    newStrList,
                    Environment.NewLine);
                // Appended the same way as in the AI branch.
                if (!string.IsNullOrEmpty(this.PositionValue))
                    this.PositionValue = this.PositionValue + Environment.NewLine + val;
                else
                    this.PositionValue += val;
            }
        }

        #endregion
    }
}
