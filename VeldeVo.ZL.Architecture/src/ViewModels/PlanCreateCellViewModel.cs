/*
 * Drives a dialog where the user picks a section from a catalog tree and sees how many parts
 * belong to it. InitLoadFromArchitecture stores lists of the tree and the parts table. It flattens
 * the tree depth-first from its roots through GetAllSource and GetAllSectionByRoot. SetProjectTree
 * then groups each node that is not a SectionClassify with its ordered SectionClassify children
 * into PlanSource. Each selection, whether from SelectSectionCommand or from the preselection
 * during loading, sets CurSelectSection and recounts the matching parts. Create sets the dialog
 * result to true only once a section is chosen, and Cancel sets it to false.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using VeldeVo.ZL.Architecture.Function;
using VeldeVo.ZL.Architecture.Model;
using VeldeVo.ZL.Entity.Enum;
using VeldeVo.ZL.Library;


namespace VeldeVo.ZL.Architecture.ViewModels
{
    public class PlanCreateCellViewModel : ViewModelBase
    {
        /// <summary>
        /// Backing field for DialogResultValue; it stays null until Create or Cancel assigns it.
        /// </summary>
        private bool? _dialogResult;
        /// <summary>
        /// Counts the parts whose SectionId equals the selected section's Id as a string and whose
        /// PartId is non-empty; it is recomputed on every selection.
        /// </summary>
        public int NeedCreateCount { get; private set; }
        /// <summary>
        /// Only DoSelectSectionCommand assigns a section here, and DoCreatePlanCell requires it to
        /// be non-null before reporting success.
        /// </summary>
        public ArchitectureCatalogModel CurSelectSection { get; private set; }
        #region 公开属性列表
        public bool? DialogResultValue
        {
            get { return this._dialogResult; }
            // MvvmLight's Set raises PropertyChanged only when the new value differs from the
            // stored one.
            set { base.Set<bool?>(ref this._dialogResult, value, false, "DialogResultValue"); }
        }
        private string _countMessage;
        public string CountMessage
        {
            get { return this._countMessage; }
            set
            {
                this._countMessage = value;
                this.RaisePropertyChanged("CountMessage");
            }
        }
        private bool _excludeSameIsCheck;
        public bool ExcludeSameIsCheck
        {
            get { return this._excludeSameIsCheck; }
            set
            {
                this._excludeSameIsCheck = value;
                this.RaisePropertyChanged("ExcludeSameIsCheck");
            }
        }
        private bool _createdPSAuditIsCheck;
        public bool CreatedPSAuditIsCheck
        {
            get { return this._createdPSAuditIsCheck; }
            set
            {
                this._createdPSAuditIsCheck = value;
                this.RaisePropertyChanged("CreatedPSAuditIsCheck");
            }
        }
        /// <summary>
        /// Holds the parts list stored by InitLoadFromArchitecture; when it is null, every
        /// selection counts zero.
        /// </summary>
        private List<Part> _tableViewParts;
        /// <summary>
        /// Holds the catalog tree stored by InitLoadFromArchitecture, used to flatten the tree into
        /// roots and their subtrees.
        /// </summary>
        private List<ArchitectureCatalogModel> _projectTreeFromCatalog;
        private ObservableCollection<PlanCreateCellItem> _planSource;
        public ObservableCollection<PlanCreateCellItem> PlanSource
        {
            get { return this._planSource; }
            set
            {
                this._planSource = value;
                this.RaisePropertyChanged("PlanSource");
            }
        }
        private PlanCreateCellItem _selectedModel;
        public PlanCreateCellItem SelectedModel
        {
            get { return this._selectedModel; }
            set
            {
                this._selectedModel = value;
                this.RaisePropertyChanged("SelectedModel");
            }
        }
        #endregion

        #region 绑定命令
        /// <summary>
        /// 选择分部命令
        /// </summary>
        public System.Windows.Input.ICommand SelectSectionCommand { get; set; }
        /// <summary>
        /// 创建命令
        /// </summary>
        public System.Windows.Input.ICommand CreateCommand { get; set; }
        /// <summary>
        /// 取消命令
        /// </summary>
        public System.Windows.Input.ICommand CancelCommand { get; set; }
        #endregion

        #region 构造函数

        public PlanCreateCellViewModel()
        {
            this.CurSelectSection = null;
            this.ExcludeSameIsCheck = true;
            this.CreatedPSAuditIsCheck = true;
            // Starts with an empty collection so the bound list is not null before
            // InitLoadFromArchitecture replaces it.
            this._planSource = new ObservableCollection<PlanCreateCellItem>();
            this.SelectSectionCommand = new RelayCommand<ArchitectureCatalogModel>(this.DoSelectSectionCommand);
            this.CreateCommand = new RelayCommand(DoCreatePlanCell);
            this.CancelCommand = new RelayCommand(Cancel);
        }

        #endregion

        private void DoCreatePlanCell()
        {
            // Without a selected section the dialog stays open, and a prompt asks the user to pick
            // one.
            if (CurSelectSection != null)
            {
                DialogResultValue = true;
            }
            else
            {
                CommonHelp.ShowConfirmBox(MessageBoxType.SelectTips, "请选择部位！");
            }
        }

        private void Cancel()
        {
            DialogResultValue = false;
        }

        /// <summary>
        /// The argument may be an ArchitectureCatalogModelExt built by SetProjectTree. For example,
        /// if three parts share the section's Id and one of them has an empty PartId, the count is
        /// 2.
        /// </summary>
        private void DoSelectSectionCommand(ArchitectureCatalogModel obj)
        {
            CurSelectSection = obj;
            int count = 0;
            if (_tableViewParts != null)
            {
                var list = _tableViewParts.Where(m => m.SectionId == this.CurSelectSection.Id.ToString() && !string.IsNullOrEmpty(m.PartId)).ToList();
                if (list != null)
                {
                    count = list.Count;
                }
            }
            NeedCreateCount = count;
            CountMessage = string.Format("共 {0} 条", count);
        }

        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="projectTreeFromCatalog"></param>
        /// <param name="tableViewDataFromCatalog"></param>
        /// <param name="model"></param>
        public void InitLoadFromArchitecture(ObservableCollection<ArchitectureCatalogModel> projectTreeFromCatalog,
            ObservableCollection<Part> tableViewDataFromCatalog,
            ArchitectureCatalogModel model)
        {
            // ToList copies each collection into a new list, and a null argument leaves the stored
            // value null.
            this._projectTreeFromCatalog = projectTreeFromCatalog?.ToList();
            this._tableViewParts = tableViewDataFromCatalog?.ToList();
            // The node that model refers to is preselected only if the flattened list holds that
            // same instance.
            SetProjectTree(GetAllSource(), model);
        }

        /// <summary>
        /// Builds one row per node that is not a SectionClassify, in the order of list. Each row's
        /// children are the SectionClassify nodes whose ParentId equals the row's NodeId, ordered
        /// by OrderId.
        /// </summary>
        private void SetProjectTree(List<ArchitectureCatalogModel> list, ArchitectureCatalogModel select)
        {
            this._planSource = new ObservableCollection<PlanCreateCellItem>();
            foreach (var model in list)
            {
                //部位
                if (model.TypeId == (int)TreeNodeType.SectionClassify)
                {
                    // SectionClassify nodes get no row of their own and appear only as children of
                    // their parent's row.
                    continue;
                }
                bool isSelect = false;
                PlanCreateCellItem item = new PlanCreateCellItem();
                item.ParentModel = model;
                // Uses reference equality, so only the exact instance passed in as select marks
                // this row.
                if (model == select)
                {
                    isSelect = true;
                }
                List<ArchitectureCatalogModelExt> cldList = new List<ArchitectureCatalogModelExt>();
                var listCld = list.Where(m => m.ParentId == model.NodeId && m.TypeId == (int)TreeNodeType.SectionClassify).OrderBy(m => m.OrderId)
                    .ToList();
                if (listCld != null)
                {
                    foreach (var cldModel in listCld)
                    {
                        ArchitectureCatalogModelExt ext = new ArchitectureCatalogModelExt();
                        // The copy carries the Selected flag, while the preselection test below
                        // still compares against the original cldModel.
                        CommonHelp.AutoCopy(cldModel, ref ext);
                        if (cldModel == select)
                        {
                            ext.Selected = true;
                            // Selecting the copy makes the Ext instance CurSelectSection and
                            // computes the initial count, so Create works without any further user
                            // action.
                            this.DoSelectSectionCommand(ext);
                            isSelect = true;
                        }
                        cldList.Add(ext);
                    }
                }
                item.CldModel = cldList;
                this._planSource.Add(item);
                // A row becomes the SelectedModel when either its own node or one of its children
                // is the preselected node.
                if (isSelect)
                {
                    this.SelectedModel = item;
                }
            }
            // The field was replaced earlier without notification; assigning through the property
            // raises PropertyChanged once the whole collection is built.
            this.PlanSource = this._planSource;
        }
        /// <summary>
        /// 所有分部（包括部位）
        /// </summary>
        /// <returns></returns>
        private List<ArchitectureCatalogModel> GetAllSource()
        {
            var list = new List<ArchitectureCatalogModel>();
            // Roots are the nodes whose ParentId is Guid.Empty, and each root is followed by its
            // subtree. For root R with section S and a project P that has section S2, the result
            // is R, S, P, S2.
            var listModel = this._projectTreeFromCatalog
                ?.Where(m => m.ParentId == Guid.Empty).ToList();
            if (listModel != null)
            {
                //第一层分部
                foreach (var model in listModel)
                {
                    list.Add(model);
                    GetAllSectionByRoot(model, ref list);
                }
            }
            
            return list;
        }

        /// <summary>
        /// Appends the SectionClassify children of model first. Then, in OrderId order, it appends
        /// each Project, UnitProject or SubUnitProject child and recurses into it. Children of any
        /// other type are neither added nor visited.
        /// </summary>
        private void GetAllSectionByRoot(ArchitectureCatalogModel model, ref List<ArchitectureCatalogModel> list)
        {
            //第二层分部
            var listCld = this._projectTreeFromCatalog.Where(m =>m.ParentId == model.NodeId && (m.TypeId == (int)TreeNodeType.Project || m.TypeId == (int)TreeNodeType.UnitProject || m.TypeId == (int)TreeNodeType.SubUnitProject)).OrderBy(m => m.OrderId)
                    .ToList() ?? new List<ArchitectureCatalogModel>();

            //部位
            var listCells= this._projectTreeFromCatalog.Where(m => m.ParentId == model.NodeId 
            && m.TypeId == (int)TreeNodeType.SectionClassify).OrderBy(m => m.OrderId).ToList() ?? new List<ArchitectureCatalogModel>();

            if (listCells.Count > 0)
            {
                list.AddRange(listCells);
            }

            foreach (var cldModel in listCld)
            {
                list.Add(cldModel);
                GetAllSectionByRoot(cldModel, ref list);
            }
        }
    }
}
