/*
 * Handles edits in the project general editor's tree and company lists: each handler moves the
 * touched model from NEW to ADDED and copies the new value to related entries. An edited
 * info-store node is dispatched by its NLevel and NodeName. A project name, contract name or
 * contract amount is then pushed into matching nodes in InfoStoreModels and into the _projects
 * list, and contract amounts are accumulated into the parent through _appliedChildAmounts. Company
 * edits copy linked item text to the same company, matched by NodeGuid, in other stores, and
 * company selection changes are gated by a flag that two commands switch on and off.
 * CreateCommands wires these handlers into relay command fields.
 */
using AutoMapper;
using DevExpress.Xpf.Editors;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraPrinting.Native;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.CommandWpf;
using GalaSoft.MvvmLight.Messaging;
using VeldeVo.ZL.Bussiness;
using VeldeVo.ZL.Bussiness.TreeListBestFit;
using VeldeVo.ZL.Entity.Enum;
using VeldeVo.ZL.Entity.Models;
using VeldeVo.ZL.GARTEREL.Bussiness;
using VeldeVo.ZL.Service;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Threading;

namespace VeldeVo.ZL.GARTEREL.ViewModels
{
    public partial class ProjectGeneralEditorViewModel : ViewModelBase
    {
        /// <summary>合同金额以万元填写，换算为元时乘的倍数</summary>
        private const double TenThousand = 10000;

        #region Command Functions

        // 自动保存功能
        private void OnInfoStoreChildContentEdit(ObservableCollection<InfoStoreModel> obj)
        {
            // After the null check, the node that gets marked is the one in the current store's
            // content whose Id equals CurrentInfoStoreId, so OnInfoStoreChildFocusChange must
            // already have run for the focused row.
            if (obj == null)
                return;
            // 父节点也标记为修改
            if (InfoStoreModel.Content is ObservableCollection<InfoStoreModel>)
            {
                var model = (InfoStoreModel.Content as ObservableCollection<InfoStoreModel>).FirstOrDefault(f => f.Id == CurrentInfoStoreId);
                if (model != null)
                {
                    // A first edit turns NEW into ADDED; nodes in any other state are left as they
                    // are.
                    if (model.EditMode == EditMode.NEW)
                    {
                        model.EditMode = EditMode.ADDED;
                    }
                }
            }

        }

        private void OnInfoStoreChildFocusChange(object obj)
        {
            // The argument must be non-null, since ToString is called on it directly; its text
            // becomes the id that OnInfoStoreChildContentEdit looks up.
            CurrentInfoStoreId = obj.ToString();
        }

        // 子合同金额已计入父节点的部分
        private readonly Dictionary<InfoStoreModel, double> _appliedChildAmounts = new Dictionary<InfoStoreModel, double>();

        /// <summary>
        /// Handles edits to a single info-store node: the node itself goes from NEW to ADDED, then
        /// its NLevel and NodeName decide which related nodes receive the new value; node names not
        /// matched below change nothing beyond the node's own state.
        /// </summary>
        private void OnInfoStoreContentEdit(object obj)
        {
            var item = obj as InfoStoreModel;
            if (item == null)
                return;

            if (item.EditMode == EditMode.NEW)
                item.EditMode = EditMode.ADDED;

            switch (item.NLevel)
            {
                case InfoStoreLevel.ROOT:
                    {
                        // Only the "项目名称" root node propagates; other root nodes just get the
                        // state change above.
                        if (item.NodeName == "项目名称")
                        {
                            UpdateProjectName(item);
                        }
                        break;
                    }
                case InfoStoreLevel.PROJECT:
                    {
                        // A contract-name edit is copied to PROJECT-level "合同名称" nodes whose PId
                        // is this node's Id, and to the _projects entries whose Id equals this
                        // node's PId.
                        if (item.NodeName == "合同名称")
                        {
                            InfoStoreModels.Where(f => f.PId == item.Id).ForEach(d =>
                             {
                                 if (d.NLevel == InfoStoreLevel.PROJECT && d.NodeName == "合同名称")
                                 {
                                     d.Value = item.Value; // 同步
                                     if (d.EditMode == EditMode.NEW)
                                         d.EditMode = EditMode.ADDED;
                                 }
                             });
                            // Here the matching project's InfoStoreModel is updated, not the
                            // project entry itself as UpdateProjectName does.
                            _projects.Where(f => f.Id == item.PId).ForEach(d =>
                            {
                                d.InfoStoreModel.Value = item.Value;
                                if (d.InfoStoreModel.EditMode == EditMode.NEW)
                                    d.InfoStoreModel.EditMode = EditMode.ADDED;
                            });
                        }
                        break;
                    }
                case InfoStoreLevel.PROJECT_ITEMS:
                    {
                        if (item.NodeName == "合同金额") // 同步
                        {
                            double applied;
                            // applied is the part of this child's amount already added into the
                            // parent total; TryGetValue leaves it 0 on the child's first edit, so
                            // the whole value is added then.
                            _appliedChildAmounts.TryGetValue(item, out applied);
                            InfoStoreModels.Where(f => f.PId == item.PId && f.NodeName == "合同金额").ForEach(d =>
                            {
                                if (d.NLevel == InfoStoreLevel.PROJECT)
                                {
                                    // The parent amount is in 万元 and the child's in 元, so the
                                    // parent is scaled up, the child's value added and its
                                    // previously applied value subtracted, leaving only the
                                    // change. Example: parent "10", child first set to "5000":
                                    // 100000 + 5000 - 0 = 105000, so the parent becomes "10.5";
                                    // child then changed to "8000": 105000 + 8000 - 5000 = 108000,
                                    // so the parent becomes "10.8". Both values must parse as
                                    // numbers or double.Parse throws.
                                    var value = double.Parse(d.Value) * TenThousand + double.Parse(item.Value) - applied;
                                    // Recording the value just applied makes the next edit of this
                                    // child subtract it instead of adding it a second time.
                                    _appliedChildAmounts[item] = double.Parse(item.Value);
                                    d.Value = (value / TenThousand).ToString();
                                    // The ADDED check runs before the NEW-to-ADDED switch, so
                                    // "(扩)" is set only on a parent that was already ADDED before
                                    // this edit, not on its first one.
                                    if (d.EditMode == EditMode.ADDED)
                                        d.NodeName0 = "(扩)"; // 如果已经保存，则将标记为新建部分列入
                                    if (d.EditMode == EditMode.NEW)
                                        d.EditMode = EditMode.ADDED;
                                }
                            });

                            // The project whose InfoStoreModel has this node's PId receives the
                            // child's own entered value, not the recomputed parent total.
                            _projects.Where(f => f.InfoStoreModel.Id == item.PId).ForEach(d =>
                            {
                                d.InfoStoreModel.Value = item.Value;
                                if (d.InfoStoreModel.EditMode == EditMode.NEW)
                                    d.InfoStoreModel.EditMode = EditMode.ADDED;
                            });
                        }

                        break;
                    }
            }
        }

        // 更新项目名称
        private void UpdateProjectName(InfoStoreModel item)
        {
            // Copies the root name to PROJECT-level "项目名称" nodes whose PId is the root's Id and to
            // _projects entries sharing the root's Id, moving each from NEW to ADDED.
            if (item == null)
                return;
            InfoStoreModels.Where(f => f.PId == item.Id).ForEach(d =>
             {
                 if (d.NLevel == InfoStoreLevel.PROJECT && d.NodeName == "项目名称")
                 {
                     d.Value = item.Value; // 同步
                     if (d.EditMode == EditMode.NEW)
                         d.EditMode = EditMode.ADDED;
                 }
             });
            _projects.Where(f => f.Id == item.Id).ForEach(d =>
            {
                d.Value = item.Value;
                if (d.EditMode == EditMode.NEW)
                    d.EditMode = EditMode.ADDED;
            });
        }



        /// <summary>
        /// 单位的联动项文本改变后，同步到下级工程单位列表中的同一单位（按 NodeGuid 找到）
        /// </summary>
        private void SynchronizeSubConstructDownForTextChange(CompanyModel company, CompanyItemModel item)
        {
            // Only stores whose ReferenceLevel equals GeneralCache.NotSubProjectInfoStoreLevel are
            // searched; in each one the target is the first other company with the same NodeGuid
            // and, within it, the first item with the same Key.
            foreach (var infoStore in InfoStoreModels.Where(m => m.ReferenceLevel == GeneralCache.NotSubProjectInfoStoreLevel))
            {
                var companies = infoStore.Content as ObservableCollection<CompanyModel>;
                var same = companies?.FirstOrDefault(m => m != company && m.NodeGuid == company.NodeGuid);
                var sameItem = (same?.Content as ObservableCollection<CompanyItemModel>)?.FirstOrDefault(m => m.Key == item.Key);
                // Writing only when the text differs keeps unchanged stores from being flagged; a
                // store moves from None to Edited, while stores in other states keep their state.
                if (sameItem != null && sameItem.Content != item.Content)
                {
                    sameItem.Content = item.Content;
                    if (infoStore.EditMode == EditMode.None)
                    {
                        infoStore.EditMode = EditMode.Edited;
                    }
                }
            }
        }

        private void OnCompanyEdit(CompanyModel item)
        {

            // Each item flagged IsControl is copied to the matching company in other stores; other
            // items stay local. The company's own state changes afterwards whether or not any copy
            // happened.
            if(item.Content is ObservableCollection<CompanyItemModel>)
            {
                (item.Content as ObservableCollection<CompanyItemModel>).Where(f=>f.IsControl).ForEach(d=> {
                    SynchronizeSubConstructDownForTextChange(item, d);
                });
            }

            if (item.EditMode == EditMode.NEW)
                item.EditMode = EditMode.ADDED;

        }

        private void OnSubConstructDetailEdit(CompanyItemModel item)
        {
            if (item.EditMode == EditMode.NEW)
                item.EditMode = EditMode.ADDED;
        }

        private void Validate(ValidationEventArgs e)
        {
        }

        #region 输入法处理

        private void CompanySelectChanging(EditValueChangingEventArgs item)
        {
            // The handler does nothing unless ActivateCompanySelectChanging has set the flag;
            // InActivateCompanySelectChanging clears it again.
            if (!_activateCompanySelectChanging)
                return;


            var newValue = item.NewValue as CompanyModel;

            if (newValue != null)
            {
                var oldValue = item.OldValue as CompanyModel;


                // Replacement happens only when both the old and new values are CompanyModel
                // instances.
                if (oldValue != null)
                {
                    var contents = InfoStoreModel.Content as ObservableCollection<CompanyModel>;
                    if (contents != null)
                    {
                        // 判断是否存在与之相同的单位
                        if (contents.Any(d => d.CompanyName == newValue.CompanyName))
                        {
                            // The name check covers every entry in the list, including the one
                            // being replaced; a match shows an alert and cancels the change
                            // through IsCancel and Handled.
                            PmShowBox.ShowConfirmBox(MessageBoxType.Alert, string.Format("单位【{0}】已经存在！", newValue.CompanyName));
                            item.IsCancel = true;
                            item.Handled = true;
                        }
                        else
                        {
                            // 替换模型
                            var index = contents.IndexOf(oldValue);
                            // If the old company is no longer in the list, nothing is inserted,
                            // but the change is still marked Handled.
                            if (index >= 0)
                                contents[index] = newValue;
                            item.Handled = true;

                            // 处理新建项目情况
                            if (string.IsNullOrEmpty(oldValue.CompanyName))
                            {
                                // 从选中建设单位列表移除
                                if (ProjectSelectCompanyModels.Contains(oldValue))
                                    ProjectSelectCompanyModels.Remove(oldValue);

                                // 同步
                                var infoStore = _projects.FirstOrDefault(f => f.Id == InfoStoreModel.PId);

                                // Reached only when the replaced company had an empty name; the
                                // project passed is the first _projects entry whose Id equals the
                                // current store's PId, or null if none matches.
                                SynchronizeSubConstructDownForSelectChange(infoStore, newValue);
                            }
                        }
                    }
                    // The store moves from NEW to ADDED whenever both old and new values are
                    // companies, even when the duplicate check cancelled the change.
                    if(InfoStoreModel.EditMode == EditMode.NEW)
                    {
                        InfoStoreModel.EditMode = EditMode.ADDED;
                    }
                }
            }
        }

        private void ActivateCompanySelectChanging()
        {
            _activateCompanySelectChanging = true;
        }

        private void InActivateCompanySelectChanging()
        {
            _activateCompanySelectChanging = false;
        }

        private void ValidateCompanyName(ValidateCompanyNameParameter parameter)
        {
            var company = parameter.Parameter as CompanyModel;
            if (company != null)
            {
                var editvalue = parameter.EventArgs.Value as string;
                var contents = InfoStoreModel.Content as ObservableCollection<CompanyModel>;
                // Unlike the selection handler, this check skips the company being edited, so
                // keeping its current name stays valid; another entry with the same name marks the
                // input invalid with an Information-level error.
                if (contents != null && contents.Any(f => f != company && f.CompanyName == editvalue))
                {
                    parameter.EventArgs.IsValid = false;
                    parameter.EventArgs.ErrorType = ErrorType.Information;
                    parameter.EventArgs.ErrorContent = "单位名称已经存在！";
                    parameter.EventArgs.Handled = true;
                }
            }
        }

        #endregion
        #endregion CommandFunctions


        /// <summary>
        /// Binds each command field to its handler method.
        /// </summary>
        private void CreateCommands()
        {
            _projectTypeCheckedCommand = new RelayCommand<ProjectTypeModel>(OnProjectTypeChecked);

            // 单位合同处理
            _contractModifiedCommand = new RelayCommand<CompanyModel>(OnContractModifliedClick);
            _contractDeleteCommand = new RelayCommand<CompanyModel>(OnContractDeleteClick);
            _contractAddCommand = new RelayCommand<InfoStoreModel>(OnContractAddClick);
            _constractContinueAddCommand = new RelayCommand<InfoStoreModel>(OnConstractContinueAddClick);
            _constractCancelAddCommand = new RelayCommand<InfoStoreModel>(OnConstractCancelAddClick);
            _saveConstractCommand = new RelayCommand<InfoStoreModel>(OnSaveConstractClick);
            _addProjectCommand =new RelayCommand<InfoStoreModel>(OnAddProjectClick);
            _addSubProjectCommand = new RelayCommand<InfoStoreModel>(OnAddCldProjectClick);
            _infoStoreContentChange = new RelayCommand<object>(OnInfoStoreContentEdit);
            _infoStoreChildContentChange = new RelayCommand<ObservableCollection<InfoStoreModel>>(OnInfoStoreChildContentEdit);
            _infoStoreChildFocusChange = new RelayCommand<object>(OnInfoStoreChildFocusChange);


            _dialogResultFalseCommand = new RelayCommand(DialogResultFalseClick);
            _dialogResultTrueCommand = new RelayCommand(DialogResultTrueClick);

            _subConstructEditCommand = new RelayCommand<CompanyModel>(OnCompanyEdit);
            _subConstructDetailEditCommand = new RelayCommand<CompanyItemModel>(OnSubConstructDetailEdit);

            _structTypeCheckStateChangeCommand = new RelayCommand<InfoStoreModel>(OnStructTypeStateChange);

            // 输入验证
            _validateFileNameCommand = new RelayCommand<ValidationEventArgs>(Validate);


            // 合同名称（建设单位业主）
            _companySelectChangingCommand = new RelayCommand<EditValueChangingEventArgs>(CompanySelectChanging);
            // These two commands only toggle _activateCompanySelectChanging, which
            // CompanySelectChanging checks before doing anything.
            _activateCompanySelectChangingCommand = new RelayCommand( ActivateCompanySelectChanging);
            _inactivateCompanySelectChangingCommand = new RelayCommand(InActivateCompanySelectChanging);
            _validateCompanyNameCommand = new RelayCommand<ValidateCompanyNameParameter>(ValidateCompanyName);

            // Export, import and content-rendered commands use the RelayCommand type from
            // GalaSoft.MvvmLight.Command, written out in full because the imported CommandWpf
            // namespace also has a RelayCommand type.
            _exportProjectCommand = new GalaSoft.MvvmLight.Command.RelayCommand<InfoStoreModel>(OnExportProjectClick);
            _importProjectCommand = new GalaSoft.MvvmLight.Command.RelayCommand<InfoStoreModel>(OnImportProjectClick);
            _addRowCommand = new RelayCommand<InfoStoreModel>(OnAddRowClick);
            _deleteRowCommand = new RelayCommand<InfoStoreModel>(OnDeleteRowChick);

            ContentRenderedCommand = new GalaSoft.MvvmLight.Command.RelayCommand<EventArgs>(OnContentRenderedCommand);
        }

        private void OnContentRenderedCommand(EventArgs obj)
        {
            BestFitColumns();
        }
        private void BestFitColumns()
        {
            // Width fitting for the TreeListControl property is delegated to
            // TreeListBestFitColumns; this runs from the content-rendered command.
            TreeListBestFitColumns.BestFitColumns(this.TreeListControl);
        }
    }
}
