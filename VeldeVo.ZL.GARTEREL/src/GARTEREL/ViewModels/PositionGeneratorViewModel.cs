/*
 * Builds lists of position labels from floor counts, axis ranges, checked component-tree rows,
 * mileage ranges and section ranges, and hands each list to DoSetPositionGeneratorContent
 * subscribers. Each generator assembles a comma-joined preview string through an Add*Pre helper
 * that appends to a buffer field, or reuses preview text already in a bound property, and its
 * handler splits that text into a list for SendContent. DoCreatedLayer concatenates up to three
 * chosen sources into combined labels. Component rows are stored through
 * SystemDbContextFactory.UserInstance and mirrored in the flat AllComponentNodes collection behind
 * TreeListControl. The view assigns TreeListControl, the two TextEdits and ProjectPopupMenu, and
 * AllComponentNodes stays null until LoadComponent runs.
 */
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.CommandWpf;
using VeldeVo.ZL.Bussiness;
using VeldeVo.ZL.Bussiness.TreeListBestFit;
using VeldeVo.ZL.DBSqlite.DbContexts.System;
using VeldeVo.ZL.Entity.Constant;
using VeldeVo.ZL.Entity.Entities.System;
using VeldeVo.ZL.Entity.Enum;
using VeldeVo.ZL.Entity.Models;
using VeldeVo.ZL.Library.IO;
using VeldeVo.ZL.Library.StaticModelFactory;
using VeldeVo.ZL.GARTEREL.Bussiness;
using VeldeVo.ZL.Service;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Controls;

namespace VeldeVo.ZL.GARTEREL.ViewModels
{
    /// <summary>
    /// 定位配置
    /// </summary>
    public class PositionGeneratorViewModel : ViewModelBase
    {
        #region Public - Event

        /// <summary>
        /// 发送指令消息
        /// </summary>
        public event SetPositionGeneratorContent DoSetPositionGeneratorContent;

        #endregion

        #region Public - Property

        /// <summary>
        /// 右键菜单
        /// </summary>
        public PopupMenu ProjectPopupMenu { get; set; }

        /// <summary>
        /// 弹出菜单命令
        /// </summary>
        public System.Windows.Input.ICommand ShowPopMenuCommand { get; set; }


        /// <summary>
        /// GridMenu右菜单打开
        /// </summary>
        public System.Windows.Input.ICommand GridMenuOpeningCommand { get; set; }

        /// <summary>
        /// 楼层前缀文本框
        /// </summary>
        public TextEdit EdtFloorPre { get; set; }
        
        /// <summary>
        /// 轴线前缀文本框
        /// </summary>
        public TextEdit EdtAxisPre { get; set; }

        /// <summary>
        /// 数结构控件
        /// </summary>
        public TreeListControl TreeListControl { get; set; }

        #region 轴层

        /// <summary>
        /// 选择第一轴层类型
        /// </summary>
        public ListBoxModel SelectFirstType
        {
            // DoCreatedLayer reads this selection's Id to pick the first layer's source: Id 1
            // takes floor labels, Id 2 takes axis labels, Id 3 takes the names of checked
            // component nodes; a null selection or any other Id leaves the first layer empty.
            get
            {
                return _selectFirstType;
            }
            set
            {
                Set("SelectFirstType", ref _selectFirstType, value);
            }
        }

        /// <summary>
        /// 选择第二轴层类型
        /// </summary>
        public ListBoxModel SelectTwoType
        {
            // Chooses the second layer's source with the same Id rules as SelectFirstType; in each
            // combined label its text comes after the first layer's text.
            get
            {
                return _selectTwoType;
            }
            set
            {
                Set("SelectTwoType", ref _selectTwoType, value);
            }
        }

        /// <summary>
        /// 选择第三轴层类型
        /// </summary>
        public ListBoxModel SelectThreeType
        {
            // Chooses the third layer's source with the same Id rules; its text is appended last
            // in each combined label.
            get
            {
                return _selectThreeType;
            }
            set
            {
                Set("SelectThreeType", ref _selectThreeType, value);
            }
        }

        /// <summary>
        /// 轴层类型集合
        /// </summary>
        public List<ListBoxModel> AxialLayerList
        {
            // Filled from AxialLayerModelFactory.DefaultList in the constructor and shared by all
            // three layer selectors.
            get
            {
                return _axialLayerList;
            }
            set
            {
                Set("AxialLayerList", ref _axialLayerList, value);
            }
        }

        #endregion

        #region 楼层

        /// <summary>
        /// 选择楼层数字样式
        /// </summary>
        public ListBoxModel SelectFloorNumStyle
        {
            // When this differs (by ==) from FloorNumStyleModelFactory.Default, DoAddFloorPre
            // swaps Arabic digits for the numeral text built by GetCapitalizationPositiveInteger;
            // the default keeps plain digits.
            get
            {
                return _selectFloorNumStyle;
            }
            set
            {
                Set("SelectFloorNumStyle", ref _selectFloorNumStyle, value);
            }
        }

        /// <summary>
        /// 楼层数字样式集合
        /// </summary>
        public List<ListBoxModel> FloorNumStyleList
        {
            get
            {
                return _floorNumStyleList;
            }
            set
            {
                Set("FloorNumStyleList", ref _floorNumStyleList, value);
            }
        }

        /// <summary>
        /// 选择楼层排序
        /// </summary>
        public ListBoxModel SelectFloorSort
        {
            // If this is FloorSortModelFactory.Default (compared with ==), GetTempFloorPreValue
            // lists floors from the deepest basement upward; any other selection lists them from
            // the top floor downward.
            get
            {
                return _selectFloorSort;
            }
            set
            {
                Set("SelectFloorSort", ref _selectFloorSort, value);
            }
        }

        /// <summary>
        /// 楼层排序集合
        /// </summary>
        public List<ListBoxModel> FloorSortList
        {
            get
            {
                return _floorSortList;
            }
            set
            {
                Set("FloorSortList", ref _floorSortList, value);
            }
        }

        #endregion

        #region 轴线

        /// <summary>
        /// 选择轴线形式
        /// </summary>
        public ListBoxModel SelectAxisStyle
        {
            // If this is AxisStyleModelFactory.Default, GetAxisPreItem puts the row range before
            // the column range; otherwise the column range comes first.
            get
            {
                return _selectAxisStyle;
            }
            set
            {
                Set("SelectAxisStyle", ref _selectAxisStyle, value);
            }
        }

        /// <summary>
        /// 轴线形式集合
        /// </summary>
        public List<ListBoxModel> AxisStyleList
        {
            get
            {
                return _axisStyleList;
            }
            set
            {
                Set("AxisStyleList", ref _axisStyleList, value);
            }
        }
        #endregion

        /// <summary>
        /// 轴线工具是否启用
        /// </summary>
        public bool AxisToolIsEnabled
        {
            // Switched on by SetAutomaticAxis and off by SetManualAxis; DoCreatedLayer builds axis
            // text on the fly only when this is true and AxisPreValue is empty.
            get
            {
                return _axisToolIsEnabled;
            }
            set
            {
                Set("AxisToolIsEnabled", ref _axisToolIsEnabled, value);
            }
        }

        /// <summary>
        /// 楼层工具是否启用
        /// </summary>
        public bool FloorToolIsEnabled
        {
            // Switched on by SetAutomaticFloor and off by SetManualFloor; DoCreatedLayer builds
            // floor text on the fly only when this is true and FloorPreValue is empty.
            get
            {
                return _floorToolIsEnabled;
            }
            set
            {
                Set("FloorToolIsEnabled", ref _floorToolIsEnabled, value);
            }
        }

        /// <summary>
        /// 楼层地上绑定值
        /// </summary>
        public string FloorUpCounValue
        {
            // Number of above-ground floors, parsed with int.Parse after trimming; null, empty or
            // blank text counts as 0, and non-numeric text makes int.Parse throw a
            // FormatException.
            get
            {
                return _floorUpCounValue;
            }
            set
            {
                Set("FloorUpCounValue", ref _floorUpCounValue, value);
            }
        }

        /// <summary>
        /// 楼层地下绑定值
        /// </summary>
        public string FloorDownCounValue
        {
            // Number of basement floors, parsed like FloorUpCounValue; a value of 2 yields floors
            // -2 and -1 in GetTempFloorPreValue.
            get
            {
                return _floorDownCounValue;
            }
            set
            {
                Set("FloorDownCounValue", ref _floorDownCounValue, value);
            }
        }

        /// <summary>
        /// 地上样式
        /// </summary>
        public string FloorUpStyleContent
        {
            // Template for above-ground labels: DoAddFloorPre replaces every lowercase "n" with
            // the floor number, so "第n层" with 3 becomes "第3层".
            get
            {
                return _floorUpStyleContent;
            }
            set
            {
                Set("FloorUpStyleContent", ref _floorUpStyleContent, value);
            }
        }

        /// <summary>
        /// 地下样式
        /// </summary>
        public string FloorDownStyleContent
        {
            // Template for basement labels, filled the same way with the absolute floor number, so
            // "地下n层" with -2 becomes "地下2层".
            get
            {
                return _floorDownStyleContent;
            }
            set
            {
                Set("FloorDownStyleContent", ref _floorDownStyleContent, value);
            }
        }

        /// <summary>
        /// 楼层前缀展示值
        /// </summary>
        public string FloorPreValue
        {
            // Preview of all floor labels, replaced as a whole by DoFloorPreCreated; when
            // non-empty, DoCreatedLayer splits this text as it stands, so user edits in the box
            // are honoured.
            get
            {
                return _floorPreValue;
            }
            set
            {
                Set("FloorPreValue", ref _floorPreValue, value);
            }
        }
        

        /// <summary>
        /// 横轴起始位绑定值
        /// </summary>
        public string AxisRowStartValue
        {
            // Used whole as a key in the INI "Circle" section when circled text is on; with that
            // option off it appears as typed, e.g. "A" in "A-Z".
            get
            {
                return _axisRowStartValue;
            }
            set
            {
                Set("AxisRowStartValue", ref _axisRowStartValue, value);
            }
        }

        /// <summary>
        /// 横轴结束位绑定值
        /// </summary>
        public string AxisRowEndValue
        {
            get
            {
                return _axisRowEndValue;
            }
            set
            {
                Set("AxisRowEndValue", ref _axisRowEndValue, value);
            }
        }
        /// <summary>
        /// 竖轴起始位绑定值
        /// </summary>
        public string AxisColStartValue
        {
            // When circled text is on, mapped character by character through GetEnglish rather
            // than looked up whole, unlike the row values.
            get
            {
                return _axisColStartValue;
            }
            set
            {
                Set("AxisColStartValue", ref _axisColStartValue, value);
            }
        }
        /// <summary>
        /// 竖轴结束位绑定值
        /// </summary>
        public string AxisColEndValue
        {
            get
            {
                return _axisColEndValue;
            }
            set
            {
                Set("AxisColEndValue", ref _axisColEndValue, value);
            }
        }

        /// <summary>
        /// 链接符号
        /// </summary>
        public string AxisSymbolValue
        {
            // Joins the start and end of each axis range, so "A", "Z" and "-" give "A-Z".
            get
            {
                return _axisSymbolValue;
            }
            set
            {
                Set("AxisSymbolValue", ref _axisSymbolValue, value);
            }
        }
        /// <summary>
        /// 文字带圈
        /// </summary>
        public bool AddCircleIsCheck
        {
            // Makes GetAxisPreItem swap the range ends for the mapped values found in the
            // special-character INI file, keeping the typed text wherever no mapping exists.
            get
            {
                return _addCircleIsCheck;
            }
            set
            {
                Set("AddCircleIsCheck", ref _addCircleIsCheck, value);
            }
        }

        /// <summary>
        /// 轴线前缀绑定值
        /// </summary>
        public string AxisPreValue
        {
            // Grows by one item each time DoAxisPreCreated runs and is not cleared in this class;
            // DoCreatedLayer prefers it over freshly generated axis text whenever it is non-empty.
            get
            {
                return _axisPreValue;
            }
            set
            {
                Set("AxisPreValue", ref _axisPreValue, value);
            }
        }

        /// <summary>
        /// 构件列表一级集合
        /// </summary>
        public ObservableCollection<string> ComponentTypeList
        {
            // Names of all component types; rebuilt by LoadComponent and extended when
            // DoAddComponent creates a new type.
            get
            {
                return _componentTypeList;
            }
            set
            {
                Set("ComponentTypeList", ref _componentTypeList, value);
            }
        }

        /// <summary>
        /// 构件一级名称
        /// </summary>
        public string ComponentTypeName
        {
            // Matched exactly against the stored type NodeName in DoAddComponent; an unmatched
            // name creates a new type.
            get
            {
                return _componentTypeName;
            }
            set
            {
                Set("ComponentTypeName", ref _componentTypeName, value);
            }
        }

        /// <summary>
        /// 构件二级名称
        /// </summary>
        public string ComponentNodeName
        {
            // Name of the node to add under ComponentTypeName; a node with the same name under the
            // same type is selected instead of added again.
            get
            {
                return _componentNodeName;
            }
            set
            {
                Set("ComponentNodeName", ref _componentNodeName, value);
            }
        }

        /// <summary>
        /// 构件树集合
        /// </summary>
        public ObservableCollection<PositionModelExt> AllComponentNodes
        {
            // Flat list holding both type rows (TypeId 1, ParentId -1) and node rows (TypeId 2),
            // linked through NodeId and ParentId; replaced wholesale by LoadComponent.
            get
            {
                return _allComponentNodes;
            }
            set
            {
                Set("AllComponentNodes", ref _allComponentNodes, value);
            }
        }

        /// <summary>
        /// 选择构件节点
        /// </summary>
        public PositionModelExt SelectComponentNode
        {
            // Drives DoDeleteComponent and DoRenameComponent, which branch on its TypeId to decide
            // which table to touch.
            get
            {
                return _selectComponentNode;
            }
            set
            {
                Set("SelectComponentNode", ref _selectComponentNode, value);
            }
        }

        /// <summary>
        /// 全选
        /// </summary>
        public bool SetAllCheck
        {
            get
            {
                return _setAllCheck;
            }
            // Every assignment pushes the value to the tree, even when unchanged, so
            // TreeListControl must already be set; DoAddComponent also calls the tree helper to
            // check a freshly added node.
            set
            {
                Set("SetAllCheck", ref _setAllCheck, value);

                //内容更改
                DoSetAllCheckTreeList(value);
            }
        }

        #endregion

        #region Private

        /// <summary>
        /// 楼层采取自动录入命令
        /// </summary>
        public System.Windows.Input.ICommand SetAutomaticFloor { get; set; }

        /// <summary>
        /// 楼层手动录入命令
        /// </summary>
        public System.Windows.Input.ICommand SetManualFloor { get; set; }

        /// <summary>
        /// 轴线自动录入命令
        /// </summary>
        public System.Windows.Input.ICommand SetAutomaticAxis { get; set; }

        /// <summary>
        /// 轴线手动录入命令
        /// </summary>
        public System.Windows.Input.ICommand SetManualAxis { get; set; }

        /// <summary>
        /// 生成楼层前缀命令
        /// </summary>
        public System.Windows.Input.ICommand FloorPreCreated { get; set; }

        /// <summary>
        /// 生成轴线前缀命令
        /// </summary>
        public System.Windows.Input.ICommand AxisPreCreated { get; set; }

        /// <summary>
        /// 删除构建命令
        /// </summary>
        public System.Windows.Input.ICommand DeleteComponent { get; set; }

        /// <summary>
        /// 重命名构件树命令
        /// </summary>
        public System.Windows.Input.ICommand RenameComponent { get; set; }

        /// <summary>
        /// 添加构件命令
        /// </summary>
        public System.Windows.Input.ICommand AddComponent { get; set; }

        /// <summary>
        /// 生成分层
        /// </summary>
        public System.Windows.Input.ICommand CreatedLayer { get; set; }

        /// <summary>
        /// TreeList加载命令
        /// </summary>
        public System.Windows.Input.ICommand ContentRenderedCommand { get; set; }

        /// <summary>
        /// TreeList节点展开命令
        /// </summary>
        public System.Windows.Input.ICommand ExpandCommand { get; set; }

        /// <summary>
        /// TreeList节点收起命令
        /// </summary>
        public System.Windows.Input.ICommand CollapsedCommand { get; set; }

        /// <summary>
        /// Result list shared by DoCreatedLayer, DoCreatedMileage and DoCreatedParagraph; each
        /// replaces it with a new list before filling it and passing it to SendContent.
        /// </summary>
        private List<string> _sendContent;

        /// <summary>
        /// 构建类型
        /// </summary>
        private int _componentTypeTypeId = 1;

        /// <summary>
        /// 构建节点类型
        /// </summary>
        private int _componentNodeTypeId = 2;

        /// <summary>
        /// 是否显示右键菜单
        /// </summary>
        private bool _showPopupMenu;

        /// <summary>
        /// 地上默认样式
        /// </summary>
        private string _defFloorUpCountStyle = "第n层";

        /// <summary>
        /// 地下默认样式
        /// </summary>
        private string _defFloorDownCountStyle = "地下n层";

        /// <summary>
        /// 选择第一轴层类型
        /// </summary>
        private ListBoxModel _selectFirstType;
        
        /// <summary>
        /// 选择第二轴层类型
        /// </summary>
        private ListBoxModel _selectTwoType;
        
        /// <summary>
        /// 选择第三轴层类型
        /// </summary>
        private ListBoxModel _selectThreeType;
        
        /// <summary>
        /// 轴层类型集合
        /// </summary>
        private List <ListBoxModel> _axialLayerList;
        
        /// <summary>
        /// 选择楼层数字样式
        /// </summary>
        private ListBoxModel _selectFloorNumStyle;
        
        /// <summary>
        /// 楼层数字样式集合
        /// </summary>
        private List<ListBoxModel> _floorNumStyleList;
        
        /// <summary>
        /// 选择楼层排序
        /// </summary>
        private ListBoxModel _selectFloorSort;
        
        /// <summary>
        /// 楼层排序集合
        /// </summary>
        private List<ListBoxModel> _floorSortList;
        
        /// <summary>
        /// 选择轴线形式
        /// </summary>
        private ListBoxModel _selectAxisStyle;
        
        /// <summary>
        /// 轴线形式集合
        /// </summary>
        private List<ListBoxModel> _axisStyleList;

        /// <summary>
        /// 轴线工具是否启用
        /// </summary>
        private bool _axisToolIsEnabled;

        /// <summary>
        /// 楼层工具是否启用
        /// </summary>
        private bool _floorToolIsEnabled;

        /// <summary>
        /// 楼层地上绑定值
        /// </summary>
        private string _floorUpCounValue;

        /// <summary>
        /// 楼层地下绑定值
        /// </summary>
        private string _floorDownCounValue;

        /// <summary>
        /// 地上样式
        /// </summary>
        private string _floorUpStyleContent;

        /// <summary>
        /// 地下样式
        /// </summary>
        private string _floorDownStyleContent;

        /// <summary>
        /// 楼层前缀展示值
        /// </summary>
        private string _floorPreValue;

        /// <summary>
        /// 楼层前缀展示值
        /// </summary>
        private string tempFloorPreValue;
        

        /// <summary>
        /// 轴线横轴起始位绑定值
        /// </summary>
        private string _axisRowStartValue;

        /// <summary>
        /// 轴线横轴结束位绑定值
        /// </summary>
        private string _axisRowEndValue;

        /// <summary>
        /// 轴线竖轴起始位绑定值
        /// </summary>
        private string _axisColStartValue;

        /// <summary>
        /// 轴线竖轴结束位绑定值
        /// </summary>
        private string _axisColEndValue;

        /// <summary>
        /// 轴线链接符号
        /// </summary>
        private string _axisSymbolValue;

        /// <summary>
        /// 轴线文字带圈
        /// </summary>
        private bool _addCircleIsCheck;

        /// <summary>
        /// 轴线前缀绑定值
        /// </summary>
        private string _axisPreValue;

        /// <summary>
        /// 构建一级名称集合
        /// </summary>
        private ObservableCollection<string> _componentTypeList;

        /// <summary>
        /// 构建一级名称
        /// </summary>
        private string _componentTypeName;

        /// <summary>
        /// 构建二级名称
        /// </summary>
        private string _componentNodeName;

        /// <summary>
        /// 所有的构建节点集合
        /// </summary>
        private ObservableCollection<PositionModelExt> _allComponentNodes;

        /// <summary>
        /// 选择构件节点
        /// </summary>
        private PositionModelExt _selectComponentNode;

        /// <summary>
        /// 是否全选
        /// </summary>
        private bool _setAllCheck;
        #endregion

        #region constructor

        /// <summary>
        /// 构造函数
        /// </summary>
        public PositionGeneratorViewModel()
        {
            //初始化数据源
            AxialLayerList = AxialLayerModelFactory.DefaultList;
            // The default selections are the same objects the factories expose, which matters
            // because later code compares the selections against the factories' Default objects
            // with ==.
            SelectFirstType = AxialLayerModelFactory.DefaultFirst;
            SelectTwoType = AxialLayerModelFactory.DefaultTwo;
            SelectThreeType = AxialLayerModelFactory.DefaultThree;

            FloorNumStyleList = FloorNumStyleModelFactory.DefaultList;
            SelectFloorNumStyle = FloorNumStyleModelFactory.Default;

            FloorSortList = FloorSortModelFactory.DefaultList;
            SelectFloorSort = FloorSortModelFactory.Default;

            AxisStyleList = AxisStyleModelFactory.DefaultList;
            SelectAxisStyle = AxisStyleModelFactory.Default;

            // Each command wraps a private handler below; these handlers run with no parameter and
            // read all input from the bound properties.
            SetAutomaticFloor = new RelayCommand(DoSetAutomaticFloor);
            SetManualFloor = new RelayCommand(DoSetManualFloor);
            SetAutomaticAxis = new RelayCommand(DoSetAutomaticAxis);
            SetManualAxis = new RelayCommand(DoSetManualAxis);
            FloorPreCreated = new RelayCommand(DoFloorPreCreated);
            AxisPreCreated = new RelayCommand(DoAxisPreCreated);
            AddComponent = new RelayCommand(DoAddComponent);
            DeleteComponent = new RelayCommand(DoDeleteComponent);
            RenameComponent = new RelayCommand(DoRenameComponent);
            CreatedLayer = new RelayCommand(DoCreatedLayer);            

            // Render, expand and collapse of the tree all refit its columns through
            // BestFitColumns.
            ContentRenderedCommand = new RelayCommand(OnContentRenderedCommand);
            ExpandCommand = new RelayCommand<TreeListNode>(OnExpand);
            CollapsedCommand = new RelayCommand<TreeListNode>(OnCollapsed);          

            //采取手动样式
            FloorToolIsEnabled = true;

            //采取手动样式
            AxisToolIsEnabled = true;

            //默认值
            FloorUpStyleContent = this._defFloorUpCountStyle;
            // The "n" in these templates is the placeholder that DoAddFloorPre replaces with the
            // floor number.
            FloorDownStyleContent = this._defFloorDownCountStyle;

            //默认值
            this.AxisSymbolValue = "-";
            // With these defaults and the default axis style, GetAxisPreItem produces "A-Z,a-z轴".
            this.AxisRowStartValue = "A";
            this.AxisRowEndValue = "Z";
            this.AxisColStartValue = "a";
            this.AxisColEndValue = "z";

            // Both section letters default to "C", so a range from 0 to 10 reads "C0-C10".
            this.ParagraphStartAdd = this.ParagraphEndAdd = "C";
            this.MileageSymbol = "-";
            MileagePreCreated = new RelayCommand(DoMileagePreCreated);
            CreatedMileage = new RelayCommand(DoCreatedMileage);
            this.ParagraphSymbol = "-";
            ParagraphPreCreated = new RelayCommand(DoParagraphPreCreated);
            CreatedParagraph = new RelayCommand(DoCreatedParagraph);

            // ShowPopMenuCommand and GridMenuOpeningCommand work as a pair through _showPopupMenu:
            // the menu is allowed to open only right after GridMenuOpening has requested it.
            ShowPopMenuCommand = new RelayCommand<System.ComponentModel.CancelEventArgs>(SetHeaderMenu_Opening);

            //DevExpress右键
            GridMenuOpeningCommand = new RelayCommand<ContextMenuEventArgs>(GridMenuOpening);
        }
        #endregion

        #region 楼层操作

        /// <summary>
        /// 楼层产生前缀
        /// </summary>
        private void DoFloorPreCreated()
        {
            // Clearing first means PropertyChanged fires for both assignments, even when the
            // regenerated text equals the current one; unlike the axis preview, the floor preview
            // is replaced, not appended to.
            this.FloorPreValue = null;
            this.FloorPreValue = this.GetTempFloorPreValue();

            //滚动条
            if (this.EdtFloorPre != null)
            {
                ((TextBox)this.EdtFloorPre.EditCore).ScrollToEnd();
            }
        }

        /// <summary>
        /// 获取楼层前缀值
        /// </summary>
        /// <returns></returns>
        private string GetTempFloorPreValue()
        {
            // The buffer must be reset because AddFloorPre appends to it, and this method also
            // runs from DoCreatedLayer once per layer that selects floors.
            this.tempFloorPreValue = null;

            bool isGenerator = false;
            // Generation needs at least one count paired with its non-empty template; otherwise
            // the method returns null and nothing is parsed.
            if ((!string.IsNullOrEmpty(this.FloorUpCounValue) && !string.IsNullOrEmpty(this.FloorUpStyleContent))
                || (!string.IsNullOrEmpty(this.FloorDownCounValue) && !string.IsNullOrEmpty(this.FloorDownStyleContent)))
            {
                isGenerator = true;
            }

            if (isGenerator)
            {
                // Blank counts become "0" before parsing, so only one side needs a value; e.g. up
                // "3" with down empty gives up = 3, down = 0.
                int up = int.Parse(string.IsNullOrEmpty(this.FloorUpCounValue?.Trim()) ? "0" : this.FloorUpCounValue?.Trim());
                int down = int.Parse(string.IsNullOrEmpty(this.FloorDownCounValue?.Trim()) ? "0" : this.FloorDownCounValue?.Trim());

                //逆序
                if (this.SelectFloorSort == FloorSortModelFactory.Default)
                {
                    // Ascending order: down = 2, up = 3 runs i from -2 to 3, giving
                    // "地下2层,地下1层,第1层,第2层,第3层" with the default templates; i = 0 produces nothing.
                    for (int i = 0 - down; i <= up; i++)
                    {
                        this.DoAddFloorPre(i);
                    }
                }
                else
                {
                    // Descending order over the same range: up = 3, down = 2 runs i from 3 down to
                    // -2, giving "第3层,第2层,第1层,地下1层,地下2层".
                    for (int i = up; i >= 0 - down; i--)
                    {
                        this.DoAddFloorPre(i);
                    }
                }
            }

            // Null when no floor label was produced, which DoCreatedLayer treats as an empty
            // layer.
            return this.tempFloorPreValue;
        }

        /// <summary>
        /// 获取首字母大写的字符串
        /// </summary>
        /// <param name="num"></param>
        /// <returns></returns>
        private string GetCapitalizationPositiveInteger(int num)
        {
            // The sign is dropped, so -12 and 12 give the same text; the basement or above-ground
            // wording comes from the template, not from here.
            num = Math.Abs(num);

            string resultStr = string.Empty;

            // One to nine: the single digit's text from Functions.NumberIntToString.
            if (0 < num && num < 10)
            {
                resultStr = VeldeVo.ZL.Bussiness.Functions.NumberIntToString(num % 10);
            }
            else if (10 <= num && num < 100)
            {
                int unittens = num / 10 % 10;
                int unones = num % 10;

                // Ten to nineteen omit a leading "one": 10 gives "十" and 15 gives "十" followed by
                // the text for 5.
                if (unittens == 1)
                {
                    if (unones == 0)
                    {
                        resultStr =  "十";
                    }
                    else
                    {
                        resultStr =  "十" + VeldeVo.ZL.Bussiness.Functions.NumberIntToString(unones);
                    }
                }
                else
                {
                    // Twenty to ninety-nine: 20 gives the text for 2 plus "十"; 23 gives the text
                    // for 2, "十", then the text for 3.
                    if (unones == 0)
                    {
                        resultStr =  VeldeVo.ZL.Bussiness.Functions.NumberIntToString(unittens) + "十";
                    }
                    else
                    {
                        resultStr =  VeldeVo.ZL.Bussiness.Functions.NumberIntToString(unittens) + "十" + VeldeVo.ZL.Bussiness.Functions.NumberIntToString(unones);
                    }
                }
            }
            else if (100 <= num && num < 1000)
            {
                int unit2 = num / 100 % 10;
                int unit1 = num / 10 % 10;
                int unit0 = num % 10;

                // A zero tens digit: 100 gives the text for 1 plus "百"; 105 gives the text for 1,
                // "百", the text for 0, then the text for 5.
                if (unit1 == 0)
                {
                    if (unit0 == 0)
                    {
                        resultStr =  VeldeVo.ZL.Bussiness.Functions.NumberIntToString(unit2) + "百";
                    }
                    else
                    {
                        resultStr =  VeldeVo.ZL.Bussiness.Functions.NumberIntToString(unit2) + "百" + VeldeVo.ZL.Bussiness.Functions.NumberIntToString(unit1) + VeldeVo.ZL.Bussiness.Functions.NumberIntToString(unit0);
                    }
                }
                else
                {
                    // A non-zero tens digit: 120 gives text(1) "百" text(2) "十"; 123 adds text(3)
                    // after "十".
                    if (unit0 == 0)
                    {
                        resultStr =  VeldeVo.ZL.Bussiness.Functions.NumberIntToString(unit2) + "百" + VeldeVo.ZL.Bussiness.Functions.NumberIntToString(unit1) + "十";
                    }
                    else
                    {
                        resultStr =  VeldeVo.ZL.Bussiness.Functions.NumberIntToString(unit2) + "百" + VeldeVo.ZL.Bussiness.Functions.NumberIntToString(unit1) + "十" + VeldeVo.ZL.Bussiness.Functions.NumberIntToString(unit0);
                    }
                }
            }

            // Zero and values of 1000 or more fall through every branch and return the empty
            // string.
            return resultStr;
        }

        /// <summary>
        /// 生成楼层样式值
        /// </summary>
        /// <param name="num"></param>
        private void DoAddFloorPre(int num)
        {
            // Digits of the absolute value are the default text, so -2 becomes "2" before any
            // style conversion.
            string value = Math.Abs(num).ToString();

            //其他
            if (this.SelectFloorNumStyle != FloorNumStyleModelFactory.Default)
            {
                value = this.GetCapitalizationPositiveInteger(num);
            }

            // Negative numbers use the basement template, positive ones the above-ground template,
            // and zero adds nothing, so there is no ground-floor label.
            if (num < 0)
            {
                string addValue = this.FloorDownStyleContent.Replace("n", value);
                this.AddFloorPre(addValue);
            }
            else if (num > 0)
            {
                string addValue = this.FloorUpStyleContent.Replace("n", value);
                this.AddFloorPre(addValue);
            }
        }

        /// <summary>
        /// 添加楼层前缀
        /// </summary>
        /// <param name="addValue"></param>
        private void AddFloorPre(string addValue)
        {
            // Joins labels with commas and skips empty ones, so the first label is stored without
            // a leading comma.
            if (!string.IsNullOrEmpty(addValue))
            {
                if (string.IsNullOrEmpty(this.tempFloorPreValue))
                {
                    this.tempFloorPreValue = addValue;
                }
                else
                {
                    this.tempFloorPreValue += "," + addValue;
                }
            }
        }
        #endregion

        #region 轴线操作

        /// <summary>
        /// 生成轴线前缀
        /// </summary>
        private void DoAxisPreCreated()
        {
            // Unlike the floor preview, each run appends one more axis item to AxisPreValue
            // instead of replacing it, so repeated clicks build a list of ranges.
            string addValue = this.GetAxisPreItem();
            if (!string.IsNullOrEmpty(addValue))
            {
                this.AddAxisPre(addValue);
            }
            //滚动条
            if (this.EdtAxisPre != null)
            {
                ((TextBox)this.EdtAxisPre.EditCore).ScrollToEnd();
            }
        }

        /// <summary>
        /// 获取某轴线配置中的一个值
        /// </summary>
        /// <returns></returns>
        private string GetAxisPreItem()
        {
            string returnValue = null;
            // The special-character INI file is opened for each item and disposed at the end of
            // the using block; all mapping lookups read from it.
            using (IniFile ini = new IniFile(Variable.SpecailCharFile))
            {
                string xs = this.AxisRowStartValue;
                string xe = this.AxisRowEndValue;
                string ys = this.AxisColStartValue;
                string ye = this.AxisColEndValue;

                //文字带圈
                if (this.AddCircleIsCheck)
                {
                    // Row values are looked up whole in the "Circle" section; a missing key
                    // returns the empty default, which leaves the typed value in place further
                    // down.
                    string xsValue = ini.ReadString("Circle", xs, "");
                    string xeValue = ini.ReadString("Circle", xe, "");
                    char[] ysArray = ys.ToCharArray();
                    string ysValue = string.Empty;

                    // Column values are converted one character at a time, so "ab" becomes the
                    // Lower mapping of 'a' followed by that of 'b'.
                    for (int i = 0; i < ysArray.Length; i++)
                    {
                        ysValue += this.GetEnglish(ini, ysArray[i]);
                    }

                    char[] yeArray = ye.ToCharArray();
                    string yeValue = string.Empty;

                    for (int i = 0; i < yeArray.Length; i++)
                    {
                        yeValue += this.GetEnglish(ini, yeArray[i]);
                    }


                    // Each mapped value replaces the typed one only when non-empty, so unmapped
                    // input survives unchanged.
                    if (!string.IsNullOrEmpty(xsValue))
                    {
                        xs = xsValue;
                    }

                    if (!string.IsNullOrEmpty(xeValue))
                    {
                        xe = xeValue;
                    }

                    if (!string.IsNullOrEmpty(ysValue))
                    {
                        ys = ysValue;
                    }

                    if (!string.IsNullOrEmpty(yeValue))
                    {
                        ye = yeValue;
                    }
                }

                // With defaults "A", "Z", "a", "z" and "-", xItem is "A-Z" and yItem is "a-z".
                string xItem = xs + this.AxisSymbolValue + xe;
                string yItem = ys + this.AxisSymbolValue + ye;

                // The returned item holds a comma between the two ranges, the same comma that
                // AddAxisPre and GetSplitString use as separator, and ends with "轴"; e.g.
                // "A-Z,a-z轴", or "a-z,A-Z轴" for the other style.
                if (this.SelectAxisStyle == AxisStyleModelFactory.Default)
                {
                    returnValue = xItem + "," + yItem + "轴";
                }
                else
                {
                    returnValue = yItem + "," + xItem + "轴";
                }
            }

            return returnValue;
        }

        /// <summary>
        /// 添加轴线前缀
        /// </summary>
        /// <param name="addValue"></param>
        private void AddAxisPre(string addValue)
        {
            // Same comma-joining rule as AddFloorPre, but it appends straight to the bound
            // AxisPreValue, raising PropertyChanged on each append.
            if (!string.IsNullOrEmpty(addValue))
            {
                if (string.IsNullOrEmpty(this.AxisPreValue))
                {
                    this.AxisPreValue = addValue;
                }
                else
                {
                    this.AxisPreValue += "," + addValue;
                }
            }
        }

        /// <summary>
        /// 获取所需编码信息
        /// </summary>
        /// <param name="inifile"></param>
        /// <param name="obj"></param>
        /// <returns></returns>
        private string GetEnglish(IniFile inifile, char obj)
        {
            //小写
            if (obj >= 'a' && obj <= 'z')
            {
                // Lowercase ASCII letters are looked up in the "Lower" section; a missing key
                // gives the empty default, so the original character is returned.
                string unicodeValue = inifile.ReadString("Lower", obj.ToString(), "");

                if (!string.IsNullOrEmpty(unicodeValue))
                {
                    return unicodeValue;
                }
                else
                {
                    return obj.ToString();
                }

            }
            else if (obj >= 'A' && obj <= 'Z')
            {
                //大写
                string unicodeValue = inifile.ReadString("Upper", obj.ToString(), "");

                // Uppercase ASCII letters use the "Upper" section with the same fallback to the
                // original character.
                if (!string.IsNullOrEmpty(unicodeValue))
                {
                    return unicodeValue;
                }
                else
                {
                    return obj.ToString();
                }
            }
            else
            {
                // Digits, symbols and non-ASCII characters are passed through unchanged.
                return obj.ToString();
            }
        }
        #endregion

        #region 构件信息

        /// <summary>
        /// 加载构件
        /// </summary>
        public void LoadComponent()
        {
            // Both collections are replaced, not cleared, so the view rebinds through
            // PropertyChanged and any earlier checks or selection are lost.
            ComponentTypeList = new ObservableCollection<string>();
            AllComponentNodes = new ObservableCollection<PositionModelExt>();

            // Get(t => true) reads every type row and every node row; types are added first so
            // their NodeIds exist before nodes are numbered.
            var allComponentTypes = SystemDbContextFactory.UserInstance.SystemComponentTypeMge.Get(t => true);
            var allComponentNodes = SystemDbContextFactory.UserInstance.SystemComponentNodeMge.Get(t => true);

            foreach (var item in allComponentTypes)
            {
                //加载一级
                ComponentTypeList.Add(item.NodeName);

                //加载显示
                PositionModelExt model = ComponentTypeToModel(item);
                if (model != null)
                {
                    // A type's NodeId equals its database Id, so a node's ParentId, taken from
                    // ComponentTypeId in ComponentNodeToModel, points at its type row.
                    model.NodeId = model.Id;
                    AllComponentNodes.Add(model);
                }
            }

            foreach (var item in allComponentNodes)
            {
                //加载二级
                PositionModelExt model = ComponentNodeToModel(item);
                if (model != null)
                {
                    // Nodes are numbered after the current maximum: types with Ids 1 and 4 give
                    // max 4, so three nodes get NodeIds 5, 6 and 7.
                    model.NodeId = this.GetMaxNodeIdFromTreeList() + 1;
                    AllComponentNodes.Add(model);
                }
            }

            if (AllComponentNodes.Count > 0)
            {
                // The first row, which is a type row whenever any type exists, becomes the initial
                // selection.
                SelectComponentNode = AllComponentNodes[0];
            }
        }


        #region TreeList操作

        /// <summary>
        /// 全选或取消
        /// </summary>
        /// <param name="isCheck"></param>
        private void DoSetAllCheckTreeList(bool isCheck)
        {
            // Checks or unchecks every node in the tree view, which updates the bound IsCheck
            // values read by GetTreeListCheckName.
            if (isCheck)
            {
                this.TreeListControl.View.CheckAllNodes();
            }
            else
            {
                this.TreeListControl.View.UncheckAllNodes();
            }
        }

        /// <summary>
        /// 添加构建节点
        /// </summary>
        private void DoAddComponent()
        {
            // Both names are required; a missing one only shows an info box.
            if (!string.IsNullOrEmpty(this.ComponentTypeName)
                && !string.IsNullOrEmpty(this.ComponentNodeName))
            {
                //判断该构件类型是否存在
                DbSystemComponentType component = SystemDbContextFactory.UserInstance.SystemComponentTypeMge.Get(x => x.NodeName == this.ComponentTypeName)?.FirstOrDefault();

                if (component != null)
                {
                    // The type exists in the database but must also be found in AllComponentNodes;
                    // if it is not, nothing is added.
                    PositionModelExt ComponentTypeModel = GetModelFromTreeListById(component.Id, this._componentTypeTypeId);
                    if (ComponentTypeModel != null)
                    {
                        //判断节点是否存在
                        var allComponent = SystemDbContextFactory.UserInstance.SystemComponentNodeMge.Get(x => x.NodeName == this.ComponentNodeName && x.ComponentTypeId == component.Id);

                        //不存在，则添加节点，存在，不予处理
                        DbSystemComponentNode componentNode = allComponent?.FirstOrDefault();

                        // A node with the same name under the same type counts as existing and is
                        // selected instead of duplicated.
                        if (componentNode == null)
                        {
                            DbSystemComponentNode model = new DbSystemComponentNode();
                            // The new Id is the table-wide maximum plus one, while OrderId is the
                            // maximum within this type plus one, placing the node last under its
                            // type.
                            model.Id = SystemDbContextFactory.UserInstance.SystemComponentNodeMge.GetMaxId() + 1;
                            model.NodeName = this.ComponentNodeName;
                            model.OrderId = SystemDbContextFactory.UserInstance.SystemComponentNodeMge.GetMaxOrderId(component.Id) + 1;
                            model.ComponentTypeId = component.Id;
                            model.TypeId = this._componentNodeTypeId;
                            SystemDbContextFactory.UserInstance.SystemComponentNodeMge.Add(model);

                            // The Add result is not checked in this branch; the tree row is
                            // created from the in-memory model either way.
                            PositionModelExt AllComponentNode = ComponentNodeToModel(model);
                            if (AllComponentNode != null)
                            {
                                // ParentId is overwritten with the type row's NodeId, which may
                                // differ from the type's database Id for types added in this
                                // session.
                                AllComponentNode.NodeId = GetMaxNodeIdFromTreeList() + 1;
                                AllComponentNode.ParentId = ComponentTypeModel.NodeId;
                                // After the row is added, the view looks up its node, expands the
                                // parent and scrolls to it; this needs TreeListControl set and the
                                // row already present in the view.
                                AllComponentNodes.Add(AllComponentNode);

                                //判断当前展开，滚动到未知
                                TreeListControl.View.GetNodeByContent(AllComponentNode).ParentNode.IsExpanded = true;
                                TreeListControl.View.ScrollIntoView(AllComponentNode);
                                this.SelectComponentNode = AllComponentNode;

                                //全选，则增加该节点
                                if (SetAllCheck)
                                {
                                    // Re-applying check-all makes the newly added node checked as
                                    // well when SetAllCheck is on.
                                    DoSetAllCheckTreeList(SetAllCheck);
                                }
                            }
                        }
                        else
                        {
                            // The existing node is found by Id and the node TypeId, then scrolled
                            // into view and selected.
                            PositionModelExt findModel = GetModelFromTreeListById(componentNode.Id, this._componentNodeTypeId);
                            TreeListControl.View.ScrollIntoView(findModel);
                            this.SelectComponentNode = findModel;
                        }
                    }
                }
                else
                {
                    //添加类别结构
                    component = new DbSystemComponentType();

                    // New type: Id and OrderId both continue from the table maxima.
                    component.Id = SystemDbContextFactory.UserInstance.SystemComponentTypeMge.GetMaxId() + 1;
                    component.OrderId = SystemDbContextFactory.UserInstance.SystemComponentTypeMge.GetMaxOrderId() + 1;
                    component.NodeName = this.ComponentTypeName;
                    component.TypeId = this._componentTypeTypeId;

                    // The value returned by Add serves both as the success test (greater than 0)
                    // and as the ComponentTypeId of the first node under the new type.
                    int parentId = SystemDbContextFactory.UserInstance.SystemComponentTypeMge.Add(component);
                    if (parentId > 0)
                    {
                        PositionModelExt AllComponentType = ComponentTypeToModel(component);
                        if (AllComponentType != null)
                        {
                            // This type row gets the next free NodeId instead of its database Id,
                            // so its node is linked through NodeId below, not through
                            // ComponentTypeId.
                            AllComponentType.NodeId = this.GetMaxNodeIdFromTreeList() + 1;
                            AllComponentNodes.Add(AllComponentType);
                        }

                        ComponentTypeList.Add(this.ComponentTypeName);

                        //添加节点结构
                        DbSystemComponentNode model = new DbSystemComponentNode();
                        model.Id = SystemDbContextFactory.UserInstance.SystemComponentNodeMge.GetMaxId() + 1;
                        model.NodeName = this.ComponentNodeName;
                        model.OrderId = SystemDbContextFactory.UserInstance.SystemComponentNodeMge.GetMaxOrderId(parentId) + 1;
                        model.ComponentTypeId = parentId;
                        model.TypeId = this._componentNodeTypeId;

                        if (SystemDbContextFactory.UserInstance.SystemComponentNodeMge.Add(model) > 0)
                        {
                            PositionModelExt AllComponentNode = ComponentNodeToModel(model);
                            if (AllComponentNode != null)
                            {
                                // The node's parent is the NodeId of the type row just added, set
                                // before the node takes the next NodeId.
                                AllComponentNode.ParentId = AllComponentType.NodeId;
                                AllComponentNode.NodeId = GetMaxNodeIdFromTreeList() + 1;
                                AllComponentNodes.Add(AllComponentNode);

                                //判断当前展开，滚动到未知
                                TreeListControl.View.GetNodeByContent(AllComponentNode).ParentNode.IsExpanded = true;
                                TreeListControl.View.ScrollIntoView(AllComponentNode);
                                this.SelectComponentNode = AllComponentNode;

                                //全选，则增加该节点
                                if (SetAllCheck)
                                {
                                    DoSetAllCheckTreeList(SetAllCheck);
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                //提示
                PmShowBox.ShowConfirmBox(MessageBoxType.Info, "添加的构件类别和名称不能为空!");
            }
        }

        /// <summary>
        /// DbSystemComponentType转PositionModel
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        private PositionModelExt ComponentTypeToModel(DbSystemComponentType obj)
        {
            if (obj != null)
            {
                // Type rows are roots: ParentId -1 marks them as having no parent in the tree.
                PositionModelExt result = new PositionModelExt
                {
                    IsCheck = false,
                    Id = obj.Id,
                    NodeName = obj.NodeName,
                    OrderId = obj.OrderId,
                    TypeId = obj.TypeId,
                    ParentId = -1,
                };

                return result;
            }

            return null;
        }

        /// <summary>
        /// DbSystemComponentNode转PositionModel
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        private PositionModelExt ComponentNodeToModel(DbSystemComponentNode obj)
        {
            if (obj != null)
            {
                // ParentId starts as the database ComponentTypeId; callers that add rows during
                // the session overwrite it with the parent's NodeId.
                PositionModelExt result = new PositionModelExt
                {
                    IsCheck = false,
                    Id = obj.Id,
                    NodeName = obj.NodeName,
                    OrderId = obj.OrderId,
                    TypeId = obj.TypeId,
                    ParentId = obj.ComponentTypeId
                };

                return result;
            }

            return null;
        }

        /// <summary>
        /// 获取数组最大nodeId值
        /// </summary>
        /// <returns></returns>
        private int GetMaxNodeIdFromTreeList()
        {
            // Returns 0 for an empty collection, so the first numbered row gets NodeId 1; it reads
            // AllComponentNodes directly, so that collection must not be null.
            if (this.AllComponentNodes.Count() > 0)
            {
                return this.AllComponentNodes.Max(n => n.NodeId);
            }

            return 0;
        }

        /// <summary>
        /// 从TreeList基础数据中获取一个值
        /// </summary>
        /// <param name="id"></param> 
        /// <param name="typeId"></param>
        /// <returns></returns>
        private PositionModelExt GetModelFromTreeListById(int id, int typeId)
        {
            // Matching on TypeId as well as Id is needed because type and node Ids come from
            // separate tables and can coincide.
            return this.AllComponentNodes?.FirstOrDefault(m => m.Id == id && m.TypeId == typeId);
        }


        /// <summary>
        /// 删除
        /// </summary>
        private void DoDeleteComponent()
        {
            // The confirmation is asked before checking for a selection; declining stops
            // everything.
            if (!PmShowBox.ShowChooseMessageBox("是否删除选择的构建树?"))
            {
                return;
            }

            if (this.SelectComponentNode != null)
            {
                if (this.SelectComponentNode.TypeId == this._componentTypeTypeId)
                {
                    //删除子构建
                    var allComponent = SystemDbContextFactory.UserInstance.SystemComponentNodeMge.Get(x => x.ComponentTypeId == this.SelectComponentNode.Id);
                    // All child nodes are deleted first, and the type row is deleted only when
                    // that range delete reports success.
                    if (SystemDbContextFactory.UserInstance.SystemComponentNodeMge.DeleteRange(allComponent.Select(x => x.Id).ToArray()))
                    {
                        if (SystemDbContextFactory.UserInstance.SystemComponentTypeMge.Delete(this.SelectComponentNode.Id))
                        {
                            PositionModelExt selectModel = GetModelFromTreeListById(this.SelectComponentNode.Id, this._componentTypeTypeId);
                            // The tree row is located again by Id and TypeId and removed through
                            // the view's DeleteNode.
                            DevExpress.Xpf.Grid.TreeListNode node = TreeListControl.View.GetNodeByContent(selectModel);
                            TreeListControl.View.DeleteNode(node);
                        }
                    }
                }
                else if (this.SelectComponentNode.TypeId == this._componentNodeTypeId)
                {
                    //删除子构建
                    if (SystemDbContextFactory.UserInstance.SystemComponentNodeMge.Delete(this.SelectComponentNode.Id))
                    {
                        // A single node row is deleted from its table, then removed from the view
                        // in the same way.
                        PositionModelExt selectModel = GetModelFromTreeListById(this.SelectComponentNode.Id, this._componentNodeTypeId);
                        DevExpress.Xpf.Grid.TreeListNode node = TreeListControl.View.GetNodeByContent(selectModel);
                        TreeListControl.View.DeleteNode(node);
                    }
                }
            }
        }

        /// <summary>
        /// 重命名
        /// </summary>
        private void DoRenameComponent()
        {
            if (this.SelectComponentNode != null)
            {
                // The dialog starts with the current name; GetName writes the edited text back
                // through the ref argument.
                string value = this.SelectComponentNode.NodeName;

                if (PmShowBox.GetName(ref value, "请输入构件节点!", "构件节点"))
                {
                    // An empty name is refused before any database access.
                    if (string.IsNullOrEmpty(value))
                    {
                        PmShowBox.ShowConfirmBox(MessageBoxType.Info, "构件节点不能为空!");
                        return;
                    }

                    // The TypeId decides which table is updated; the local row changes only after
                    // the update succeeds, and columns are refit afterwards whatever the outcome.
                    if (this.SelectComponentNode.TypeId == this._componentTypeTypeId)
                    {
                        // The stored row is fetched by Id and its name changed before Update.
                        DbSystemComponentType model = SystemDbContextFactory.UserInstance.SystemComponentTypeMge.Get(x => x.Id == this.SelectComponentNode.Id).FirstOrDefault();
                        model.NodeName = value;

                        if (SystemDbContextFactory.UserInstance.SystemComponentTypeMge.Update(model))
                        {
                            this.SelectComponentNode.NodeName = value;
                        }
                        else
                        {
                            PmShowBox.ShowConfirmBox(MessageBoxType.Info, "构件名称重命名失败!");
                        }
                    }
                    else if (this.SelectComponentNode.TypeId == this._componentNodeTypeId)
                    {
                        DbSystemComponentNode model = SystemDbContextFactory.UserInstance.SystemComponentNodeMge.Get(x => x.Id == this.SelectComponentNode.Id).FirstOrDefault();
                        model.NodeName = value;

                        if (SystemDbContextFactory.UserInstance.SystemComponentNodeMge.Update(model))
                        {
                            this.SelectComponentNode.NodeName = value;
                        }
                        else
                        {
                            PmShowBox.ShowConfirmBox(MessageBoxType.Info, "构件名称重命名失败!");
                        }
                    }

                    //重命名后收缩
                    this.BestFitColumns();
                }
            }
        }
        #endregion

        #endregion

        #region 获取操作项

        /// <summary>
        /// 楼层采取自动录入命令
        /// </summary>
        private void DoSetAutomaticFloor()
        {
            // These four handlers only flip the enabled flags; they change no stored preview text.
            this.FloorToolIsEnabled = true;
        }

        /// <summary>
        /// 楼层手动录入命令
        /// </summary>
        private void DoSetManualFloor()
        {
            this.FloorToolIsEnabled = false;
        }

        /// <summary>
        /// 轴线自动录入命令
        /// </summary>
        private void DoSetAutomaticAxis()
        {
            this.AxisToolIsEnabled = true;
        }

        /// <summary>
        /// 轴线手动录入命令
        /// </summary>
        private void DoSetManualAxis()
        {
            this.AxisToolIsEnabled = false;
        }
        #endregion

        #region 分层

        /// <summary>
        /// 生成分层
        /// </summary>
        private void DoCreatedLayer()
        {
            // Each of the three layers is filled independently, and the same source may be chosen
            // for more than one layer.
            this._sendContent = new List<string>();

            List<string> firstLayerList = new List<string>();
            List<string> twoLayerList = new List<string>();
            List<string> threeLayerList = new List<string>();

            //第一分层
            if (this.SelectFirstType?.Id == 1)
            {
                // Floor layer: non-empty preview text wins; otherwise labels are generated only
                // while floor generation is enabled, else the layer stays empty.
                if (string.IsNullOrEmpty(this.FloorPreValue))
                {
                    if (this.FloorToolIsEnabled)
                    {
                        string preValue1 = this.GetTempFloorPreValue();
                        if (!string.IsNullOrEmpty(preValue1))
                        {
                            firstLayerList = this.GetSplitString(preValue1);
                        }
                    }
                }
                else
                {
                    firstLayerList = this.GetSplitString(this.FloorPreValue);
                }
            }
            else if (this.SelectFirstType?.Id == 2)
            {
                // Axis layer: the accumulated AxisPreValue wins; otherwise a single freshly built
                // axis item is used when axis generation is enabled.
                if (string.IsNullOrEmpty(this.AxisPreValue))
                {
                    if (this.AxisToolIsEnabled)
                    {
                        string value = this.GetAxisPreItem();
                        if (!string.IsNullOrEmpty(value))
                        {
                            firstLayerList = this.GetSplitString(value);
                        }
                    }
                }
                else
                {
                    firstLayerList = this.GetSplitString(this.AxisPreValue);
                }
            }
            else if (this.SelectFirstType?.Id == 3)
            {
                // Names of checked node rows, in collection order; checked type rows are not
                // included.
                firstLayerList = this.GetTreeListCheckName();
            }

            //第二分层
            if (this.SelectTwoType?.Id == 1)
            {
                // Second layer: same source rules as the first.
                if (string.IsNullOrEmpty(this.FloorPreValue))
                {
                    if (this.FloorToolIsEnabled)
                    {
                        string preValue2 = this.GetTempFloorPreValue();
                        if (!string.IsNullOrEmpty(preValue2))
                        {
                            twoLayerList = this.GetSplitString(preValue2);
                        }
                    }
                }
                else
                {
                    twoLayerList = this.GetSplitString(this.FloorPreValue);
                }
            }
            else if (this.SelectTwoType?.Id == 2)
            {
                if (string.IsNullOrEmpty(this.AxisPreValue))
                {
                    if (this.AxisToolIsEnabled)
                    {
                        string value = this.GetAxisPreItem();

                        if (!string.IsNullOrEmpty(value))
                        {
                            twoLayerList = this.GetSplitString(value);
                        }
                    }
                }
                else
                {
                    twoLayerList = this.GetSplitString(this.AxisPreValue);
                }
            }
            else if (this.SelectTwoType?.Id == 3)
            {
                twoLayerList = this.GetTreeListCheckName();
            }

            //第三分层
            if (this.SelectThreeType?.Id == 1)
            {
                // Third layer: same source rules as the first.
                if (string.IsNullOrEmpty(this.FloorPreValue))
                {
                    if (this.FloorToolIsEnabled)
                    {
                        string preValue3 = this.GetTempFloorPreValue();
                        if (!string.IsNullOrEmpty(preValue3))
                        {
                            threeLayerList = this.GetSplitString(preValue3);
                        }
                    }
                }
                else
                {
                    threeLayerList = this.GetSplitString(this.FloorPreValue);
                }
            }
            else if (this.SelectThreeType?.Id == 2)
            {
                if (string.IsNullOrEmpty(this.AxisPreValue))
                {
                    if (this.AxisToolIsEnabled)
                    {
                        string value = this.GetAxisPreItem();
                        if (!string.IsNullOrEmpty(value))
                        {
                            threeLayerList = this.GetSplitString(value);
                        }
                    }
                }
                else
                {
                    threeLayerList = this.GetSplitString(this.AxisPreValue);
                }
            }
            else if (this.SelectThreeType?.Id == 3)
            {
                threeLayerList = this.GetTreeListCheckName();
            }

            // Empty layers are skipped and the rest combine as an ordered cross product: first
            // ["地下1层","第1层"], second ["A-Z"], third empty gives "地下1层A-Z" and "第1层A-Z".
            if (firstLayerList.Count > 0)
            {
                if (twoLayerList.Count > 0)
                {
                    if (threeLayerList.Count > 0)
                    {
                        foreach (string value1 in firstLayerList)
                        {
                            foreach (string value2 in twoLayerList)
                            {
                                foreach (string value3 in threeLayerList)
                                {
                                    string value = value1 + value2 + value3;
                                    _sendContent.Add(value);
                                }
                            }
                        }
                    }
                    else
                    {
                        foreach (string value1 in firstLayerList)
                        {
                            foreach (string value2 in twoLayerList)
                            {
                                string value = value1 + value2;
                                _sendContent.Add(value);
                            }
                        }
                    }
                }
                else
                {
                    if (threeLayerList.Count > 0)
                    {
                        foreach (string value1 in firstLayerList)
                        {
                            foreach (string value3 in threeLayerList)
                            {
                                string value = value1 + value3;
                                _sendContent.Add(value);
                            }
                        }
                    }
                    else
                    {
                        //不赋值
                        foreach (string value1 in firstLayerList)
                        {
                            // A single non-empty layer is passed through as is.
                            _sendContent.Add(value1);
                        }
                    }
                }
            }
            else
            {
                if (twoLayerList.Count > 0)
                {
                    if (threeLayerList.Count > 0)
                    {
                        foreach (string value2 in twoLayerList)
                        {
                            foreach (string value3 in threeLayerList)
                            {
                                string value = value2 + value3;
                                _sendContent.Add(value);
                            }
                        }
                    }
                    else
                    {
                        //不赋值
                        foreach (string value2 in twoLayerList)
                        {
                            _sendContent.Add(value2);
                        }
                    }
                }
                else
                {
                    if (threeLayerList.Count > 0)
                    {
                        //不赋值
                        foreach (string value3 in threeLayerList)
                        {
                            // When all three layers are empty, an empty list is still sent.
                            _sendContent.Add(value3);
                        }
                    }
                }
            }

            // The list goes to subscribers through SendContent.
            this.SendContent(_sendContent);
        }

        /// <summary>
        /// 获取TreeList勾选的构件节点名称
        /// </summary>
        /// <returns></returns>
        private List<string> GetTreeListCheckName()
        {
            // Only node rows (TypeId 2) with IsCheck true contribute; returns null when
            // AllComponentNodes has not been loaded.
            return this.AllComponentNodes?.Where(m => m.IsCheck == true && m.TypeId == this._componentNodeTypeId)?.Select(x => x.NodeName)?.ToList();
        }
        #endregion

        #region 构件树操作
        /// <summary>
        /// Column refits after render, expand and collapse keep the tree's column widths in step
        /// with the visible rows.
        /// </summary>
        private void OnContentRenderedCommand()
        {
            BestFitColumns();
        }

        private void OnExpand(TreeListNode node)
        {
            BestFitColumns();
        }

        private void OnCollapsed(TreeListNode node)
        {
            BestFitColumns();
        }

        /// <summary>
        /// 构件列表重置大小
        /// </summary>
        private void BestFitColumns()
        {
            // Needs TreeListControl to be assigned by the view.
            TreeListBestFitColumns.BestFitColumns(this.TreeListControl);
        }
        #endregion

        #region 里程标展示

        //里程改变
        private string _mileageLeftValue;
        /// <summary>
        /// Prefix placed before every mileage range.
        /// </summary>
        public string MileageLeftValue
        {
            get { return _mileageLeftValue; }
            set
            {
                Set<string>(ref _mileageLeftValue, value);
            }
        }

        //里程改变
        private string _mileageRightValue;
        /// <summary>
        /// Suffix placed after every mileage range.
        /// </summary>
        public string MileageRightValue
        {
            get { return _mileageRightValue; }
            set
            {
                Set<string>(ref _mileageRightValue, value);
            }
        }

        /// <summary>
        /// 左边KM
        /// </summary>
        private string _leftKMValue;
        /// <summary>
        /// Kilometre part of the start; combined as km * 1000 + m, so 1 km and 200 m give 1200.
        /// </summary>
        public string LeftKMValue
        {
            get
            {
                return _leftKMValue;
            }
            set
            {
                Set<string>(ref _leftKMValue, value);
            }
        }
        //左边M
        private string _leftMValue;
        public string LeftMValue
        {
            get
            {
                return _leftMValue;
            }
            set
            {
                Set<string>(ref _leftMValue, value);
            }
        }

        /// <summary>
        /// 里程链接符号
        /// </summary>
        private string _mileageSymbol;
        public string MileageSymbol
        {
            get
            {
                return _mileageSymbol;
            }
            set
            {
                Set<string>(ref _mileageSymbol, value);
            }
        }

        /// <summary>
        /// 右边KM
        /// </summary>
        private string _rightKMValue;
        /// <summary>
        /// Kilometre part of the end, combined with RightMValue the same way.
        /// </summary>
        public string RightKMValue
        {
            get
            {
                return _rightKMValue;
            }
            set
            {
                Set<string>(ref _rightKMValue, value);
            }
        }
        /// <summary>
        /// 右边M
        /// </summary>
        private string _rightMValue;
        public string RightMValue
        {
            get
            {
                return _rightMValue;
            }
            set
            {
                Set<string>(ref _rightMValue, value);
            }
        }

        /// <summary>
        /// 间隔值
        /// </summary>
        private string _mileageSplitNum;
        /// <summary>
        /// Step in metres; empty or "0" gives one range from start to end.
        /// </summary>
        public string MileageSplitNum
        {
            get
            {
                return _mileageSplitNum;
            }
            set
            {
                Set<string>(ref _mileageSplitNum, value);
            }
        }

        /// <summary>
        /// 里程标前缀绑定值
        /// </summary>
        private string _mileagePreValue;
        /// <summary>
        /// Buffer filled by AddMileagePre, reset at the start of SetMileagePreValueTemp.
        /// </summary>
        private string mileagePreValueTemp;
        public string MileagePreValue
        {
            get
            {
                return _mileagePreValue;
            }
            set
            {
                Set<string>(ref _mileagePreValue, value);
            }
        }

        /// <summary>
        /// 里程标生成
        /// </summary>
        public System.Windows.Input.ICommand MileagePreCreated { get; set; }

        /// <summary>
        /// 生成
        /// </summary>
        public System.Windows.Input.ICommand CreatedMileage { get; set; }

        /// <summary>
        /// 里程标前缀
        /// </summary>
        private void DoMileagePreCreated()
        {
            // The preview is replaced, not appended to.
            this.MileagePreValue = string.Empty;
            this.SetMileagePreValueTemp();
            this.MileagePreValue = this.mileagePreValueTemp;
        }

        /// <summary>
        /// 生成里程标前缀
        /// </summary>
        private void SetMileagePreValueTemp()
        {
            string value = string.Empty;
            mileagePreValueTemp = string.Empty;

            //获取计算信息
            int splitNum = 0;
            int leftKM = 0;
            int rightKM = 0;
            int leftM = 0;
            int rightM = 0;

            if (!string.IsNullOrEmpty(this.MileageSplitNum))
            {
                // int.Parse throws a FormatException for non-numeric text; empty values stay 0.
                splitNum = int.Parse(this.MileageSplitNum.Trim());
            }

            if (!string.IsNullOrEmpty(this.LeftKMValue))
            {
                leftKM = int.Parse(this.LeftKMValue.Trim());
            }

            if (!string.IsNullOrEmpty(this.RightKMValue))
            {
                rightKM = int.Parse(this.RightKMValue.Trim());
            }

            if (!string.IsNullOrEmpty(this.LeftMValue))
            {
                leftM = int.Parse(this.LeftMValue.Trim());
            }

            if (!string.IsNullOrEmpty(this.RightMValue))
            {
                rightM = int.Parse(this.RightMValue.Trim());
            }

            // Both ends are converted to metres so stepping is done in plain integers.
            int left = leftKM * 1000 + leftM;
            int right = rightKM * 1000 + rightM;

            //无间隔值,则直接录入起始值
            if (splitNum == 0)
            {
                // Without a step the output is one range, e.g. "K1+200-K1+750" wrapped in the
                // prefix and suffix.
                value = this.MileageLeftValue + "K" + leftKM.ToString() + "+" + leftM.ToString() + this.MileageSymbol
                    + "K" + rightKM.ToString() + "+" + rightM.ToString() + this.MileageRightValue;
                this.AddMileagePre(value);
            }
            else
            {
                // Integer division counts whole steps; a span shorter than one step gives 0 and a
                // single full range.
                int sum = Math.Abs(right - left) / splitNum;
                if (sum == 0)
                {
                    value = this.MileageLeftValue + "K" + leftKM.ToString() + "+" + leftM.ToString() + this.MileageSymbol
                    + "K" + rightKM.ToString() + "+" + rightM.ToString() + this.MileageRightValue;
                    this.AddMileagePre(value);
                }
                else
                {
                    // The remainder keeps the sign of right - left, but only whether it is zero
                    // matters; 550 with step 200 leaves 150.
                    int sy = (right - left) % splitNum;

                    // When the end is smaller than the start the step is negated, so ranges run
                    // downward.
                    if (right < left)
                    {
                        splitNum = -splitNum;
                    }

                    string temp = "K" + leftKM.ToString() + "+" + leftM.ToString();

                    for (int i = 0; i < sum; i++)
                    {
                        left += splitNum;

                        // The running metre value is split back into km and m: 1400 becomes
                        // "K1+400"; metres are not zero-padded, so 1050 becomes "K1+50".
                        string rightValue = "K" + (left / 1000 % 1000).ToString() + "+" + (left % 1000).ToString();

                        value = this.MileageLeftValue + temp + this.MileageSymbol + rightValue + this.MileageRightValue;

                        this.AddMileagePre(value);
                        // The end of this range becomes the start of the next, so 1200 to 1750 by
                        // 200 gives "K1+200-K1+400" and "K1+400-K1+600".
                        temp = rightValue;
                    }

                    // A leftover partial step closes at the exact end: "K1+600-K1+750" in that
                    // example, written from the original km and m inputs.
                    if (sy != 0)
                    {
                        value = this.MileageLeftValue + temp + this.MileageSymbol + "K" + rightKM.ToString() + "+" + rightM.ToString() + this.MileageRightValue;
                        this.AddMileagePre(value);
                    }
                }
            }
        }

        /// <summary>
        /// 生成
        /// </summary>
        private void DoCreatedMileage()
        {
            this._sendContent = new List<string>();

            // With an empty preview the ranges are generated without being shown; otherwise the
            // preview text, possibly edited, is split.
            if (string.IsNullOrEmpty(this.MileagePreValue))
            {
                this.SetMileagePreValueTemp();
                this._sendContent = this.GetSplitString(this.mileagePreValueTemp);
            }
            else
            {
                this._sendContent = this.GetSplitString(this.MileagePreValue);
            }

            this.SendContent(_sendContent);
        }

        /// <summary>
        /// 添加里程标前缀
        /// </summary>
        /// <param name="addValue"></param>
        private void AddMileagePre(string addValue)
        {
            // Same comma-joining rule as AddFloorPre, applied to the mileage buffer.
            if (!string.IsNullOrEmpty(addValue))
            {
                if (string.IsNullOrEmpty(this.mileagePreValueTemp))
                {
                    this.mileagePreValueTemp = addValue;
                }
                else
                {
                    this.mileagePreValueTemp += "," + addValue;
                }
            }
        }
        #endregion

        #region 断面图展示

        /// <summary>
        /// 左边值
        /// </summary>
        private string _paragraphLeftValue;
        /// <summary>
        /// Prefix placed before every section range.
        /// </summary>
        public string ParagraphLeftValue
        {
            get
            {
                return _paragraphLeftValue;
            }
            set
            {
                Set<string>(ref _paragraphLeftValue, value);
            }
        }
        /// <summary>
        /// 右边值
        /// </summary>
        private string _paragraphRightValue;
        /// <summary>
        /// Suffix placed after every section range.
        /// </summary>
        public string ParagraphRightValue
        {
            get
            {
                return _paragraphRightValue;
            }
            set
            {
                Set<string>(ref _paragraphRightValue, value);
            }
        }

        /// <summary>
        /// 起始值
        /// </summary>
        private string _paragraphStartNum;
        public string ParagraphStartNum
        {
            get
            {
                return _paragraphStartNum;
            }
            set
            {
                Set<string>(ref _paragraphStartNum, value);
            }
        }
        /// <summary>
        /// 起始字母
        /// </summary>
        private string _paragraphStartAdd;
        /// <summary>
        /// Letter before each range start; default "C".
        /// </summary>
        public string ParagraphStartAdd
        {
            get
            {
                return _paragraphStartAdd;
            }
            set
            {
                Set<string>(ref _paragraphStartAdd, value);
            }
        }
        /// <summary>
        /// 终结字母
        /// </summary>
        private string _paragraphEndAdd;
        /// <summary>
        /// Letter before each range end; default "C".
        /// </summary>
        public string ParagraphEndAdd
        {
            get
            {
                return _paragraphEndAdd;
            }
            set
            {
                Set<string>(ref _paragraphEndAdd, value);
            }
        }
        /// <summary>
        /// 链接符号
        /// </summary>
        private string _paragraphSymbol;
        public string ParagraphSymbol
        {
            get
            {
                return _paragraphSymbol;
            }
            set
            {
                Set<string>(ref _paragraphSymbol, value);
            }
        }
        /// <summary>
        /// 终结值
        /// </summary>
        private string _paragraphEndNum;
        public string ParagraphEndNum
        {
            get
            {
                return _paragraphEndNum;
            }
            set
            {
                Set<string>(ref _paragraphEndNum, value);
            }
        }

        /// <summary>
        /// 间隔值
        /// </summary>
        private string _paragraphSplitNum;
        public string ParagraphSplitNum
        {
            get
            {
                return _paragraphSplitNum;
            }
            set
            {
                Set<string>(ref _paragraphSplitNum, value);
            }
        }

        /// <summary>
        /// 断面图前缀绑定值
        /// </summary>
        private string _paragraphPreValue;
        /// <summary>
        /// Buffer filled by AddParagraphPre, reset at the start of SetParagraphPreValueTemp.
        /// </summary>
        private string paragraphPreValueTemp;
        public string ParagraphPreValue
        {
            get
            {
                return _paragraphPreValue;
            }
            set
            {
                Set<string>(ref _paragraphPreValue, value);
            }
        }

        /// <summary>
        /// 断面图生成
        /// </summary>
        public System.Windows.Input.ICommand ParagraphPreCreated { get; set; }

        /// <summary>
        /// 生成
        /// </summary>
        public System.Windows.Input.ICommand CreatedParagraph { get; set; }

        /// <summary>
        /// 断面图前缀
        /// </summary>
        private void DoParagraphPreCreated()
        {
            // The preview is replaced, not appended to.
            this.ParagraphPreValue = string.Empty;
            this.SetParagraphPreValueTemp();
            this.ParagraphPreValue = this.paragraphPreValueTemp;
        }

        /// <summary>
        /// 生成断面图前缀
        /// </summary>
        private void SetParagraphPreValueTemp()
        {
            string value = string.Empty;
            paragraphPreValueTemp = string.Empty;

            //获取计算信息
            int splitNum = 0;
            int leftNum = 0;
            int rightNum = 0;

            if (!string.IsNullOrEmpty(this.ParagraphSplitNum))
            {
                // Non-numeric text makes int.Parse throw; empty values stay 0.
                splitNum = int.Parse(this.ParagraphSplitNum.Trim());
            }

            if (!string.IsNullOrEmpty(this.ParagraphStartNum))
            {
                leftNum = int.Parse(this.ParagraphStartNum.Trim());
            }

            if (!string.IsNullOrEmpty(this.ParagraphEndNum))
            {
                rightNum = int.Parse(this.ParagraphEndNum.Trim());
            }

            //无间隔值,则直接录入起始值
            if (splitNum == 0)
            {
                // Without a step the result is one range, e.g. "C0-C25".
                value = this.ParagraphLeftValue + this.ParagraphStartAdd + leftNum.ToString() + this.ParagraphSymbol
                    + this.ParagraphEndAdd + rightNum.ToString() + this.ParagraphRightValue;
                this.AddParagraphPre(value);
            }
            else
            {
                // Whole steps between start and end; with 0, 25 and step 10 this gives 2 and a
                // remainder of 5.
                int sum = Math.Abs(rightNum - leftNum) / splitNum;
                if (sum == 0)
                {
                    value = this.ParagraphLeftValue + this.ParagraphStartAdd + leftNum.ToString() + this.ParagraphSymbol
                        + this.ParagraphEndAdd + rightNum.ToString() + this.ParagraphRightValue;
                    this.AddParagraphPre(value);
                }
                else
                {
                    //余数
                    int sy = (rightNum - leftNum) % splitNum;

                    //大数指向小数
                    if (rightNum < leftNum)
                    {
                        splitNum = -splitNum;
                    }

                    // Each range start is ParagraphStartAdd plus the current number.
                    string temp = this.ParagraphStartAdd + leftNum.ToString();

                    for (int i = 0; i < sum; i++)
                    {
                        leftNum += splitNum;

                        // Each range end uses ParagraphEndAdd, so differing letters give ranges
                        // like "C0-D10".
                        string rightValue = this.ParagraphEndAdd + leftNum.ToString();

                        value = this.ParagraphLeftValue + temp + this.ParagraphSymbol + rightValue + this.ParagraphRightValue;

                        this.AddParagraphPre(value);
                        // The next start reuses the number just reached, with the start letter: 0
                        // to 25 by 10 gives "C0-C10" then "C10-C20".
                        temp = this.ParagraphStartAdd + leftNum.ToString();
                    }

                    //除不尽个数,则追加一条数据
                    if (sy != 0)
                    {
                        // The partial step ends at the exact end number: "C20-C25" in that
                        // example.
                        value = this.ParagraphLeftValue + temp + this.ParagraphSymbol + this.ParagraphEndAdd + rightNum.ToString() + this.ParagraphRightValue;
                        this.AddParagraphPre(value);
                    }
                }
            }
        }

        /// <summary>
        /// 生成
        /// </summary>
        private void DoCreatedParagraph()
        {
            this._sendContent = new List<string>();

            // With an empty preview the ranges are generated without being shown; otherwise the
            // preview text is split.
            if (string.IsNullOrEmpty(this.ParagraphPreValue))
            {
                this.SetParagraphPreValueTemp();
                this._sendContent = this.GetSplitString(paragraphPreValueTemp);
            }
            else
            {
                this._sendContent = this.GetSplitString(this.ParagraphPreValue);
            }

            this.SendContent(_sendContent);
        }

        /// <summary>
        /// 添加断面图前缀
        /// </summary>
        /// <param name="addValue"></param>
        private void AddParagraphPre(string addValue)
        {
            // Same comma-joining rule as AddFloorPre, applied to the section buffer.
            if (!string.IsNullOrEmpty(addValue))
            {
                if (string.IsNullOrEmpty(this.paragraphPreValueTemp))
                {
                    this.paragraphPreValueTemp = addValue;
                }
                else
                {
                    this.paragraphPreValueTemp += "," + addValue;
                }
            }
        }
        #endregion

        /// <summary>
        /// 拆分字符串
        /// </summary>
        /// <param name="value"></param>
        /// <param name="symbol"></param>
        /// <returns></returns>
        private List<string> GetSplitString(string value, string symbol = ",")
        {
            // Passes the text and separator on to Functions.SplitString; every caller here uses
            // the default comma.
            return VeldeVo.ZL.Bussiness.Functions.SplitString(value, symbol);
        }

        /// <summary>
        /// 设置结果
        /// </summary>
        /// <param name="list"></param>
        private void SendContent(List<string> list)
        {
            // A null list is not sent; with no subscribers the ?.Invoke does nothing.
            if (list != null)
            {
                this.DoSetPositionGeneratorContent?.Invoke(list);
            }
        }

        #region DevExpress右键
        public void GridMenuOpening(ContextMenuEventArgs e)
        {
            // Only an exact InplaceBaseEdit source (compared with GetType, so subclasses are
            // excluded) opens the project menu.
            if (e.OriginalSource.GetType() == typeof(InplaceBaseEdit))
            {
                // The flag is raised before IsOpen is set, so the menu's own opening handler lets
                // this opening through.
                _showPopupMenu = true;
                // Closing first means a menu that is already open is closed before reopening at
                // the mouse point.
                ProjectPopupMenu.IsOpen = false;
                ProjectPopupMenu.Placement = System.Windows.Controls.Primitives.PlacementMode.MousePoint;
                ProjectPopupMenu.IsOpen = true;
            }
        }

        /// <summary>
        /// Opening handler behind ShowPopMenuCommand: any opening not requested by GridMenuOpening
        /// is cancelled.
        /// </summary>
        private void SetHeaderMenu_Opening(System.ComponentModel.CancelEventArgs e)
        {
            if (!_showPopupMenu)
            {
                e.Cancel = true;
            }

            // The flag is cleared after each check, so one request allows only one opening.
            _showPopupMenu = false;
        }
        #endregion
    }
}
