/*
 * Holds the bindable state of the architecture catalogue view model and the handlers that write
 * project-part edits back through ProjectMge. Most property setters store the value and raise
 * change notification so the project tree, parts grid, selection, column and search text stay in
 * sync with the view. Capacity cell edits and capacity selection follow the same path: check the
 * row's PartId, load the stored part row, resolve the row's cell path, open a cell configuration,
 * compute capacity and note, save, then refresh the view for that part id. InitSearch replaces
 * every search bookkeeping field with an empty collection or an empty string.
 */
using DevExpress.Data.Filtering;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using GalaSoft.MvvmLight;
using VeldeVo.ZL.Architecture.Function;
using VeldeVo.ZL.Architecture.Model;
using VeldeVo.ZL.DBSqlite.DbContexts.Project;
using VeldeVo.ZL.DBSqlite.DbContexts.Template;
using VeldeVo.ZL.Entity.Entities.Project;
using VeldeVo.ZL.Entity.Models;
using VeldeVo.ZL.Library.CommonParam;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using GalaSoft.MvvmLight.Messaging;

namespace VeldeVo.ZL.Architecture.ViewModels
{
    /// <summary>
    /// 架构编目
    /// </summary>
    public partial class ArchitetureCatalogViewModel : ViewModelBase
    {
        /// <summary>
        /// 消息注册修改部件名称
        /// </summary>
        /// <param name="msg"></param>
        private void ModifyPartName(ArchitetureModifyMessage msg)
        {
            // Passes a filter on Id and a member initializer that sets only PartName, then
            // refreshes the view with the same id so the renamed part is shown.
            ProjectMge.ArchitecturePartsMge.Update(s => s.Id == msg.PartId, s => new DbProjectArchitectureParts() { PartName = msg.PartName });
            ReflashView(msg.PartId);
        }
        #region 属性
        /// <summary>
        /// Backing field for the tree bound to the view; replacing it through the property notifies
        /// bindings.
        /// </summary>
        private ObservableCollection<ArchitectureCatalogModel> _projectTree;
        /// <summary>
        /// 架构对应项目树
        /// </summary>
        public ObservableCollection<ArchitectureCatalogModel> ProjectTree
        {
            get => _projectTree;
            set
            {
                _projectTree = value;
                // The property name is passed as a string literal here and must be kept in step if
                // the property is renamed; later properties use nameof or the caller-name overload
                // instead.
                RaisePropertyChanged("ProjectTree");
            }
        }

        private ArchitectureCatalogModel _selectedNode;
        /// <summary>
        /// 当前选中节点
        /// </summary>
        public ArchitectureCatalogModel SelectedNode
        {
            get => _selectedNode;
            set
            {
                _selectedNode = value;
                RaisePropertyChanged("SelectedNode");
            }
        }

        private ObservableCollection<Part> _projectPart;
        /// <summary>
        /// 当前选中节点对应的项目部件
        /// </summary>
        public ObservableCollection<Part> ProjectPart
        {
            get => _projectPart;
            set
            {
                _projectPart = value;
                RaisePropertyChanged(nameof(ProjectPart));
            }
        }

        private Part _curSelectItem;
        /// <summary>
        /// 当前选中行项
        /// </summary>
        public Part CurSelectItem
        {
            get => _curSelectItem;
            set
            {
                _curSelectItem = value;
                RaisePropertyChanged();
            }
        }

        ObservableCollection<Part> _StandardProjectPart;
        /// <summary>
        /// 标准项目
        /// </summary>
        public ObservableCollection<Part> StandardProjectPart
        {
            get { return _StandardProjectPart; }
            // Unlike the other properties, this setter raises no change notification, so bindings
            // only see a new collection when they read the property again.
            set { _StandardProjectPart = value; }
        }

        private string _projectName;
        /// <summary>
        /// 当前项目
        /// </summary>
        public string ProjectName
        {
            get => _projectName;
            set
            {
                _projectName = value;
                RaisePropertyChanged("ProjectName");
            }
        }

        /// <summary>
        /// 按行添加
        /// </summary>
        public ICommand AddRowData
        {
            // The command properties expose private fields declared at the end of the region;
            // setters let the commands be assigned from the other parts of this class.
            get => addRowData;
            set => addRowData = value;
        }
        /// <summary>
        /// 按行删除
        /// </summary>
        public ICommand DelRowData
        {
            get => delRowData;
            set => delRowData = value;
        }
        /// <summary>
        /// 按行编辑
        /// </summary>
        public ICommand EditRowData
        {
            get => editRowData;
            set => editRowData = value;
        }

        private ColumnBase _currColumn;
        /// <summary>
        /// 当前选中列
        /// </summary>
        public ColumnBase CurrColumn
        {
            get => _currColumn;
            set
            {
                _currColumn = value;
                RaisePropertyChanged();
            }
        }

        private string _searchText;
        /// <summary>
        /// 查询文本
        /// </summary>
        public string SearchText
        {
            get => _searchText;
            set
            {
                _searchText = value;
                RaisePropertyChanged();
            }
        }
        /// <summary>
        /// 查询
        /// </summary>
        public ICommand SearchCommand
        {
            get => searchCommand;
            set => searchCommand = value;
        }

        //查询参数（已查询的项目部件Guid，查询在项目部件内的部件编码，完整查询值，此次查询已访问的路径）
        #region Search
        private string _searchValue { get; set; }
        private List<Guid> _listProSearched { get; set; }
        /// <summary>
        /// Keyed by project part Guid, each entry holds a list of strings gathered during a search;
        /// InitSearch recreates it empty.
        /// </summary>
        private Dictionary<Guid, List<string>> _searchValues { get; set; }
        private bool _isLoop { get; set; }
        private int _startIndex { get; set; }
        private string _startColoum { get; set; }
        private List<string> _listPro { get; set; }

        /// <summary>
        /// Each of these string lists is recreated empty by InitSearch together with _listPro.
        /// </summary>
        private List<string> _listCldPro { get; set; }
        private List<string> _listSection { get; set; }
        private List<string> _listSubSec { get; set; }
        private List<string> _listSubentry { get; set; }
        private List<string> _listSubprat { get; set; }
        private List<string> _listpart { get; set; }
        #endregion


        private ICommand addRowData;
        private ICommand delRowData;
        private ICommand editRowData;
        private ICommand searchCommand;
        #endregion

        #region 方法       
        /// <summary>
        /// 容量单元格值变化事件
        /// </summary>
        /// <param name="obj"></param>
        private void OnCapacityCellValueChanged(CellValueChangedEventArgs obj)
        {
            var part = (obj.Row as Part);
            // Only edits to the Capacity column are handled; edits to any other column leave the
            // stored data untouched.
            if (obj.Column.FieldName == "Capacity")
            {
                // A PartId that is null, empty or equal to the string form of Guid.Empty is
                // rejected with an error box, and nothing is saved.
                if (string.IsNullOrEmpty(part.PartId) || part.PartId.Equals(Guid.Empty.ToString()))
                {
                    VeldeVo.ZL.Architecture.Function.CommonHelp.ShowConfirmBox(VeldeVo.ZL.Entity.Enum.MessageBoxType.Error, "拿父级的部件来存储容量是非法的！");
                    return;
                }
                // SingleOrDefault returns null when no stored row has this id, in which case the
                // edit is dropped without a message; more than one match throws.
                var dbpart = ProjectMge.ArchitecturePartsMge.Entities.SingleOrDefault(s => s.Id == part.PartId);
                if (dbpart != null)
                {
                    // The cell path is looked up from SubentryPartId rather than PartId; an empty
                    // result aborts with an error before any configuration is opened.
                    string data = GetCurRowCellPath(part.SubentryPartId);
                    if (string.IsNullOrEmpty(data))
                    {
                        VeldeVo.ZL.Architecture.Function.CommonHelp.ShowConfirmBox(VeldeVo.ZL.Entity.Enum.MessageBoxType.Error, "未能获取当前行的单元格路径！");
                        return;
                    }
                    using CellConfigOper cellConfig = GetCellConfig(data);

                    CapacityOper capacityOper = new CapacityOper();
                    // New and old cell values are passed as strings (null when the cell value is
                    // null), with the row, the cell configuration and the first pack's Guid; only
                    // a true result copies the row's Capacity and CapacityJson onto the stored
                    // row.
                    if (capacityOper.CapacitySamplingOper(obj.Value?.ToString(), obj.OldValue?.ToString(),part, cellConfig
                        , TemplateMge.GetFirstPackInfo().PackGuid))
                    {
                        dbpart.Capacity = part.Capacity;
                        dbpart.CapacityNote = part.CapacityJson;
                        // Saving comes before ReflashView so the refreshed view reads the updated
                        // row; the using declaration disposes cellConfig when the method returns.
                        ProjectMge.ArchitecturePartsMge.Update(dbpart);
                        ReflashView(dbpart.Id);
                    }
                }
            }
        }

        /// <summary>
        /// 选择容量选中事件
        /// </summary>
        /// <param name="part"></param>
        private void DoSelectCapacity(Part part)
        {
            // Same guard as the capacity cell handler: rows without a usable PartId cannot hold a
            // capacity.
            if (string.IsNullOrEmpty(part.PartId) || part.PartId.Equals(Guid.Empty.ToString()))
            {
                VeldeVo.ZL.Architecture.Function.CommonHelp.ShowConfirmBox(VeldeVo.ZL.Entity.Enum.MessageBoxType.Error, "拿父级的部件来存储容量是非法的！");
                return;
            }
            var dbpart = ProjectMge.ArchitecturePartsMge.Entities.SingleOrDefault(s => s.Id == part.PartId);
            if (dbpart != null)
            {
                string data = GetCurRowCellPath(part.SubentryPartId);
                if (string.IsNullOrEmpty(data))
                {
                    VeldeVo.ZL.Architecture.Function.CommonHelp.ShowConfirmBox(VeldeVo.ZL.Entity.Enum.MessageBoxType.Error, "未能获取当前行的单元格路径！");
                    return;
                }
                using CellConfigOper cellConfig = GetCellConfig(data);

                // The list starts empty and is handed to SelectCapacity; this method does not read
                // it afterwards.
                List<FormulaNoteDto> list = new List<FormulaNoteDto>();
                // This initial value from the stored row is always replaced, because
                // SelectCapacity assigns note through its out parameter before the method
                // continues.
                string note = dbpart.CapacityNote;
                string capacity = new CapacityOper().SelectCapacity(part.CapacityJson, cellConfig, list, TemplateMge.GetFirstPackInfo().PackGuid, out note);
                // Saves when either result is non-empty; for example capacity empty and note
                // non-empty still writes both, so the stored capacity becomes empty, while both
                // empty leaves the row unchanged.
                if (!string.IsNullOrEmpty(capacity) || !string.IsNullOrEmpty(note))
                {
                    dbpart.Capacity = capacity;
                    dbpart.CapacityNote = note;
                    ProjectMge.ArchitecturePartsMge.Update(dbpart);
                    ReflashView(dbpart.Id);
                }
            }
        }

        /// <summary>
        /// 初始化查询
        /// </summary>
        private void InitSearch()
        {
            // All seven string lists are recreated rather than cleared, so any list reference
            // taken before this call keeps its old contents.
            _listPro = new List<string>();
            _listCldPro = new List<string>();
            _listpart = new List<string>();
            _listSection = new List<string>();
            _listSubentry = new List<string>();
            _listSubprat = new List<string>();
            _listSubSec = new List<string>();
            // The search value and the searched-part list and dictionary are reset alongside the
            // lists; _isLoop, _startIndex and _startColoum are not touched here.
            _searchValue = string.Empty;
            _listProSearched = new List<Guid>();
            _searchValues = new Dictionary<Guid, List<string>>();
        }
        #endregion
    }
}
