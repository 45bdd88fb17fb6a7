/*
 * Backs a dialog that lists construction-basis text entries for one project node and lets the user
 * add, edit, delete or insert them. LoadData must run first: it stores the target cell and
 * position, builds the title from template node names, and loads the node's building-structure
 * record, whose Content is a JSON array of strings. Each add, edit or delete re-serializes the
 * whole list into that record and updates it through the project operation. Insert writes the
 * selected entry's text into the stored cell and sets DialogResultValue to true.
 */
using DevExpress.Xpf.CodeView;
using DevExpress.Xpf.Grid;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.CommandWpf;
using VeldeVo.ZL.Bussiness;
using VeldeVo.ZL.Bussiness.TreeListOper;
using VeldeVo.ZL.Cell.WinCell.Base;
using VeldeVo.ZL.Entity.Entities.Project;
using VeldeVo.ZL.Entity.Entities.Template;
using VeldeVo.ZL.Entity.Enum;
using VeldeVo.ZL.Entity.Models;
using VeldeVo.ZL.Objects.Convert;
using VeldeVo.ZL.GARTEREL.Bussiness;
using VeldeVo.ZL.GARTEREL.Pack;
using VeldeVo.ZL.Service.TreeListOper;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace VeldeVo.ZL.GARTEREL.ViewModels
{
    /// <summary>
    /// 建设依据
    /// </summary>
    public class BuildBasisViewModel : ViewModelBase
    {
        #region 字段

        //项目建筑结构实体
        private DbProjectBuildingStruct _curModel;

        //当前单元格操作
        private ICellOper _cellOper;

        //当前单元格坐标
        private CellSign _pos;

        /// <summary>
        /// Entries are kept in stored order, and each entry's Id is its 1-based position in this
        /// list.
        /// </summary>
        private ObservableCollection<BuildBasisModel> _buildBasisList;

        private BuildBasisModel _selectBuildBasis;

        private bool? _dialogResult;

        private string _viewTitle;

        #endregion 字段

        #region 属性

        /// <summary>
        /// 操作句柄
        /// </summary>
        private ZL.Bussiness.ProjectOperation projectOperation => ProjectService.Instance.ProjectOpetation;

        public Window View;

        /// <summary>
        /// Must be assigned before OnAddCommand runs, because that method scrolls this view to the
        /// focused row.
        /// </summary>
        public TableView DataListView { get; set; }

        /// <summary>
        /// 窗口回显值
        /// </summary>
        public bool? DialogResultValue { get => _dialogResult; set => Set(ref _dialogResult, value); }

        public string ViewTitle { get => _viewTitle; set => Set(ref _viewTitle, value); }

        /// <summary>
        /// 建设依据列表
        /// </summary>
        public ObservableCollection<BuildBasisModel> BuildBasisList { get => _buildBasisList; set => Set(ref _buildBasisList, value); }

        /// <summary>
        /// 当前数据
        /// </summary>
        public BuildBasisModel SelectBuildBasis { get => _selectBuildBasis; set => Set(ref _selectBuildBasis, value); }

        #endregion 属性

        #region 命令

        /// <summary>
        /// 添加命令
        /// </summary>
        public ICommand AddCommand { get; set; }

        /// <summary>
        /// 编辑命令
        /// </summary>
        public ICommand EditCommand { get; set; }

        /// <summary>
        /// 删除命令
        /// </summary>
        public ICommand DelCommand { get; set; }

        /// <summary>
        /// 插入命令
        /// </summary>
        public ICommand InsertCommand { get; set; }

        /// <summary>
        /// 双击命令
        /// </summary>
        public ICommand RowDoubleClick { get; set; }

        #endregion 命令

        public BuildBasisViewModel()
        {
            _viewTitle = $"建设依据";

            BuildBasisList = new ObservableCollection<BuildBasisModel>();
            AddCommand = new RelayCommand(OnAddCommand);
            EditCommand = new RelayCommand(OnEditCommand);
            DelCommand = new RelayCommand(OnDelCommand);
            InsertCommand = new RelayCommand(OnInsertCommand);
            RowDoubleClick = new RelayCommand<RowDoubleClickEventArgs>(OnRowDoubleClick);
        }

        /// <summary>
        /// 加载窗体
        /// </summary>
        public bool LoadData(TreeNode nodeInfo, ICellOper cellOper, CellSign pos)
        {
            // Stays false if the node or its building-structure record cannot be found, so callers
            // can skip showing the dialog.
            var isState = false;

            _cellOper = cellOper;
            _pos = pos;

            if (nodeInfo == null)
                return isState;

            var node = projectOperation.ProjectMge.NodesMge.GetProjectNodeById(nodeInfo.Id.ToString());
            if (node == null)
                return isState;

            var packId = node.PackId;
            var section = node.SubSection;
            // The fallback to an empty array lets the FirstOrDefault lookups below run when no
            // templates exist for the pack.
            DbTemplateBuildingStruct[] templateManageLists = TemplateBuildingStructManager.GetTemplateBuildingStructByPackId(packId) ?? new List<DbTemplateBuildingStruct>().ToArray();
            // For example, if Section matches a template named "A", the title is "A：建设依据"; if
            // there is no match, NodeName is null and the title is just "：建设依据".
            var codeName = templateManageLists.FirstOrDefault(m => m.Id.ToString() == node.Section)?.NodeName + "：建设依据";
            // When SubSection is blank and Section is set, section receives the Section
            // value, so the lookup below uses the section key.
            if (string.IsNullOrEmpty(node.SubSection) || node?.SubSection?.Trim() == "")
            {
                if (!string.IsNullOrEmpty(node.Section) && node.Section.Trim() != "")
                {
                    section = node.Section;
                }
            }
            else
            {
                // For example, with Section "A" and SubSection "B", the title becomes
                // "A：建设依据-B：建设依据", because the suffix is appended a second time.
                var codeName2 = templateManageLists.FirstOrDefault(m => m.Id.ToString() == node.SubSection)?.NodeName;
                codeName = codeName + "-" + codeName2 + "：建设依据";
            }
            ViewTitle = codeName;
            // The record is looked up by pack id and by the SubSection, or by Section when
            // SubSection is blank.
            _curModel = projectOperation.ProjectMge.BuildingStructMge.GetProjectBuildingStruct(section, packId);
            if (_curModel == null)
                return isState;

            // Loading counts as successful once the record exists, even if its Content is empty
            // and the list stays empty.
            isState = true;
            var content = _curModel.Content;
            if (!string.IsNullOrEmpty(content))
            {
                // A null result from deserialization falls back to an empty list.
                var values = Converter<List<string>>.JsonDeserialize(content) ?? new List<string>();
                var queryValue = GetBuildBasisModel(values);

                //重新加载
                BuildBasisList.AddRange(queryValue);
                // Pre-selects the first entry so Edit and Insert work at once; it is null when
                // nothing was loaded.
                SelectBuildBasis = BuildBasisList.FirstOrDefault();
            }

            return isState;
        }

        /// <summary>
        /// Numbers entries from their index, so ["x","y"] becomes Ids 1 and 2.
        /// </summary>
        private List<BuildBasisModel> GetBuildBasisModel(List<string> values)
        {
            var queryValue = new List<BuildBasisModel>();
            if (values != null)
            {
                for (int i = 0; i < values.Count(); i++)
                {
                    var model = new BuildBasisModel
                    {
                        Id = i + 1,
                        Info = values[i]
                    };
                    queryValue.Add(model);
                }
            }
            return queryValue;
        }

        /// <summary>
        /// 添加点击
        /// </summary>
        private void OnAddCommand()
        {
            var name = string.Empty;
            // The dialog only continues when GetName returns true, and the entered text comes back
            // through name.
            if (PmShowBox.GetName(ref name, "新增", "请输入建筑依据：", false))
            {
                if (string.IsNullOrEmpty(name))
                {
                    PmShowBox.ShowConfirmBox(MessageBoxType.Warning, "请选择建设依据!");
                    return;
                }

                var buildBasisModel = new BuildBasisModel()
                {
                    Id = BuildBasisList.Count() + 1,
                    Info = name
                };
                BuildBasisList.Add(buildBasisModel);
                SelectBuildBasis = buildBasisModel;

                //选中最后一条
                DataListView.ScrollIntoView(DataListView.FocusedRowHandle);

                //保存数据
                SaveData();
            }
        }

        /// <summary>
        /// 编辑点击
        /// </summary>
        private void OnEditCommand()
        {
            if (SelectBuildBasis != null)
            {
                var name = SelectBuildBasis.Info;
                if (PmShowBox.GetName(ref name, "编辑", "请输入建筑依据：", false))
                {
                    if (string.IsNullOrEmpty(name))
                    {
                        PmShowBox.ShowConfirmBox(MessageBoxType.Warning, "请选择建设依据!");
                        return;
                    }

                    // The entry is changed in place, so SaveData picks up the new text from the
                    // same list item.
                    SelectBuildBasis.Info = name;

                    //保存数据
                    SaveData();
                }
            }
            else
            {
                PmShowBox.ShowConfirmBox(MessageBoxType.Warning, "请选择一个编辑项!");
            }
        }

        /// <summary>
        /// 删除点击
        /// </summary>
        private void OnDelCommand()
        {
            if (SelectBuildBasis != null)
            {
                if (!PmShowBox.ShowChooseMessageBox("确定要继续此次删除操作吗?"))
                    return;

                // If Remove returns false, a warning is shown and nothing is saved.
                if (BuildBasisList.Remove(SelectBuildBasis))
                {
                    // Renumbers after removal; for example, deleting Id 2 of three makes the old
                    // Id 3 become 2.
                    RefreshListId();

                    //保存数据
                    SaveData();
                }
                else
                {
                    PmShowBox.ShowConfirmBox(MessageBoxType.Warning, "删除失败!");
                }
            }
            else
            {
                PmShowBox.ShowConfirmBox(MessageBoxType.Warning, "请选择一个删除项!");
            }
        }

        private void RefreshListId()
        {
            for (int i = 0; i < BuildBasisList.Count(); i++)
            {
                BuildBasisList[i].Id = i + 1;
            }
        }

        private void OnInsertCommand()
        {
            if (SelectBuildBasis != null)
            {
                // Writes the text into the cell captured by LoadData; this does not change the
                // stored list.
                _cellOper.SetCellString(_pos, SelectBuildBasis.Info);
                DialogResultValue = true;
            }
            else
            {
                PmShowBox.ShowConfirmBox(MessageBoxType.Warning, "请选择插入项!");
            }
        }

        /// <summary>
        /// 双击选择
        /// </summary>
        private void OnRowDoubleClick(RowDoubleClickEventArgs obj)
        {
            // A double-click does the same as the Insert command, and the event arguments are not
            // used.
            OnInsertCommand();
        }

        /// <summary>
        /// 保存数据
        /// </summary>
        private void SaveData()
        {
            // Only the Info strings are serialized, in list order; Ids are not stored and are
            // rebuilt from position on the next load.
            List<string> queryValue = new List<string>();
            foreach (var item in BuildBasisList)
            {
                queryValue.Add(item.Info);
            }
            var content = Converter<List<string>>.JsonSerialize(queryValue);
            // Replaces the record's whole Content, so it relies on _curModel having been set by a
            // successful LoadData.
            _curModel.Content = content;
            projectOperation.ProjectMge.BuildingStructMge.Update(_curModel);
        }
    }
}
