/*
 * Holds the state, bindable properties, constructor and command properties of the view model that
 * edits a project's general information. Most properties raise change notification through
 * MvvmLight's Set, and setting InfoStoreModel drives the rest. It copies the store's grid style
 * into CurrentGridStyle, recomputes button visibility and canvas offsets in UpdateButtons, and for
 * the party grid with an empty company collection calls OnContractAddClick to add a first entry.
 * The ICommand getters only return private fields, so they expose whatever CreateCommands, called
 * from the constructor, assigns. Save sets DialogResultValue to true only when HandleEditResult
 * succeeds, while cancel sets false directly.
 */
using VeldeVo.ZL.Cell;
using VeldeVo.ZL.Entity.Models;
using VeldeVo.ZL.Objects;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Input;
using GalaSoft.MvvmLight.CommandWpf;
using VeldeVo.ZL.Entity.Enum;
using System.Windows;
using VeldeVo.ZL.Core;
using System.Windows.Forms;
using SaveFileDialog = System.Windows.Forms.SaveFileDialog;
using System.Windows.Controls;
using AutoMapper;
using DevExpress.Xpf.Grid;
using VeldeVo.ZL.Bussiness;
using VeldeVo.SecDev.Cache;
using VeldeVo.ZL.Library;
using VeldeVo.ZL.Library.XML;
using DevExpress.Xpf.Printing;
using DevExpress.Xpf.Printing.MvvmHelpers;
using DevExpress.Xpf.Printing.Native;
using VeldeVo.ZL.GARTEREL.Document;

namespace VeldeVo.ZL.GARTEREL.ViewModels
{
    /// <summary>
    /// 工程常规信息编辑中的ViewModel
    /// </summary>
    public partial class ProjectGeneralEditorViewModel : GalaSoft.MvvmLight.ViewModelBase
    {
        private ObservableCollection<InfoStoreModel> _infoStoreModels;
        private ButtonVisibleController _buttonVisibleController;
        private ObservableCollection<ProjectTypeModel> _projectTypeModels;
        private ObservableCollection<StructTypeModel> _structTypeModels;
        private ObservableCollection<CompanyItemModel> _seedCompanyItemModels;
        private ObservableCollection<InfoStoreModel> _seedInfoStoreModels;
        private List<ProjectTreeModel> _projects;
        private InfoStoreModel _infoStoreModel;
        private ObservableCollection<CompanyItemModel> _currentCompanyItemModels;
        private List<CompanyModel> _projectSelectCompanyModels;
        private GridStyle _currentGridStyle;
        private bool _inited;
        private ProjectTypeModel _selectedProjectTypeModel;
        private bool _isModifiedConstractDetail;
        private bool _isProjectFileNameEnable;

        /// <summary>
        /// Created empty in the constructor, so code running after construction can add removed
        /// items without first checking for null.
        /// </summary>
        private List<InfoStoreModel> _deletedInfoStores;
        private List<CompanyModel> _deletedCompanies;
        private List<ProjectTreeModel> _deletedProjects;
        /// <summary>
        /// Nullable: it stays null until a dialog command runs, then becomes false on cancel or
        /// true after a successful save.
        /// </summary>
        private bool? _dialogResult;
        private Visibility _visibility;
        private bool _activateCompanySelectChanging;
        /// <summary>
        /// These backing fields are public, so writing them directly, as the constructor does,
        /// raises no PropertyChanged; go through the properties once the view is bound.
        /// </summary>
        public int _btnAddProjectCanvasLeft;
        public int _btnSubcontractingCanvasLeft;

        #region 属性
        public bool IsProjectFileNameEnable
        {
            get { return _isProjectFileNameEnable; }
            set { Set(ref _isProjectFileNameEnable, value); }
        }

        public ObservableCollection<InfoStoreModel> InfoStoreModels
        {
            get { return _infoStoreModels; }
            set { Set(ref _infoStoreModels, value); }
        }

        /// <summary>
        /// 信息仓库Model
        /// </summary>
        public InfoStoreModel InfoStoreModel
        {
            get { return _infoStoreModel; }
            // Set runs before value is dereferenced, so assigning null stores null and then throws
            // a NullReferenceException at value.GridStyle.
            set
            {
                Set(ref _infoStoreModel, value);
                CurrentGridStyle = value.GridStyle;
                // After Set the field equals value, so the buttons are updated for the newly
                // selected store.
                UpdateButtons(_infoStoreModel);

                // Only the party grid gets this fill-in; other grid styles never add a contract
                // entry here.
                if (CurrentGridStyle == GridStyle.partyAAtoAAndpartyBGrid)
                {
                    // The as-cast yields null when Content holds another type, and then nothing is
                    // added; only an existing but empty collection triggers OnContractAddClick.
                    ObservableCollection<CompanyModel> companyModels = value.Content as ObservableCollection<CompanyModel>;
                    if ((companyModels != null) && (companyModels.Count == 0))//这个Tab页面可以没有甲乙方信息存在，这里先补齐
                    {
                        
                        OnContractAddClick(value);
                    }
                }
            }
        }

        public int BtnAddProjectCanvasLeft
        {
            get { return _btnAddProjectCanvasLeft; }
            set { Set(ref _btnAddProjectCanvasLeft, value); }
        }

        public int BtnSubcontractingCanvasLeft
        {
            get { return _btnSubcontractingCanvasLeft; }
            set { Set(ref _btnSubcontractingCanvasLeft, value); }
        }

        /// <summary>
        /// 根据当前的信息仓库控制按钮的可见性
        /// </summary>
        /// <param name="item">当前信息仓库</param>
        public void UpdateButtons(InfoStoreModel item)
        {
            // Each of the two project-add buttons is tied to one grid style: add project shows
            // only in PrjExplorer, add child project only in SubInputForm.
            this._buttonVisibleController.BtnAddProjectVisibility = BoolToVisibility(item.GridStyle == GridStyle.PrjExplorer);
            this._buttonVisibleController.BtnAddCldProjectVisibility = BoolToVisibility(item.GridStyle == GridStyle.SubInputForm);
           
            //多项目登录（在线/离线）的情况下不显示表格操作按钮
            Boolean isVisibility = (item.GridStyle != GridStyle.PrjExplorer
                && item.GridStyle != GridStyle.SubInputForm
                && item.GridStyle != GridStyle.ProjectSelect
                && item.GridStyle != GridStyle.partyAAtoAAndpartyBGrid
                && item.GridStyle != GridStyle.OffProjectSelect);

            this._buttonVisibleController.BtnBtnAddRowVisibility = BoolToVisibility(isVisibility );                                     
            this._buttonVisibleController.BtnDeleteRowVisibility = BoolToVisibility(isVisibility);
            // When the row buttons are visible, the project buttons shift right by 110 (120
            // instead of 10) to make room for them. The 55-unit gap between the two project
            // buttons stays the same in both layouts (175 − 120 = 65 − 10).
            if (isVisibility)
            {
                BtnAddProjectCanvasLeft = 120;
                BtnSubcontractingCanvasLeft = 175;
            }
            else
            {
                BtnAddProjectCanvasLeft = 10;
                BtnSubcontractingCanvasLeft = 65;
            }
        }

        #endregion

        #region 允许值设定

        /// <summary>
        /// DeepCopy
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static T DeepCopy<T>(T obj) where T : class
        {
            // The class constraint limits T to reference types; the copy itself is done entirely
            // by DeepCopier.Copier.Copy.
            return DeepCopier.Copier.Copy(obj);
        }

        #endregion

        #region 参数修改

        public ButtonVisibleController ButtonVisibleController
        {
            get
            {
                return _buttonVisibleController;
            }
            set
            {
                Set(ref _buttonVisibleController, value);
            }
        }
        #endregion

        public ObservableCollection<ProjectTypeModel> ProjectTypeModels
        {
            get
            {
                return _projectTypeModels;
            }
            set
            {
                Set(ref _projectTypeModels, value);
            }
        }
        
        public ObservableCollection<StructTypeModel> StructTypeModels
        {
            get
            {
                return _structTypeModels;
            }
            set
            {
                Set(ref _structTypeModels, value);
            }
        }

        public GridStyle CurrentGridStyle
        {
            get
            {
                return _currentGridStyle;
            }
            set
            {
                Set(ref _currentGridStyle, value);
            }
        }

        public ObservableCollection<CompanyItemModel> CurrentCompanyItemModels
        {
            get
            {
                return _currentCompanyItemModels;
            }
            set
            {
                Set(ref _currentCompanyItemModels, value);
            }
        }

        public bool? DialogResultValue
        {
            get { return _dialogResult; }
            set { Set(ref _dialogResult, value); }
        }
        
        #region 来自projecteditorviewmodel的属性，为了实现撤销操作

        public Visibility Visibility
        {
            get { return _visibility; }
            set { Set(ref _visibility, value); }
        }



        #endregion 来自projecteditorviewmodel的属性，为了实现撤销操作

        #region 导入导出文件

        /// <summary>
        /// Plain auto-properties with no Set call, so changes made after binding do not notify the
        /// view.
        /// </summary>
        public List<AuthoritativePackModel> SelectedTemplate { get; set; }

        public DevExpress.Xpf.Grid.TreeListControl TreeListControl { get; set; }
        #endregion


        public GeneralEditMode CurEditMode {
            get;
            set;
        }

        public VeldeVo.ZL.Bussiness.ProjectOperation Project
        {
            get; set;
        }

        /// <summary>
        /// Assignable only from inside this class.
        /// </summary>
        public string ProjectFile { get; private set; }

        public List<CompanyModel> ProjectSelectCompanyModels
        {
            get { return _projectSelectCompanyModels; }
            // Unlike most properties here, the setter bypasses Set, so replacing the list raises
            // no PropertyChanged.
            set { _projectSelectCompanyModels = value;}
        }


        /// <summary>
        /// 将信息仓库ID存储起来主要用于往log表中写关联信息仓库ID是否为空
        /// </summary>
        private string _currentInfoStoreId;
        private string CurrentInfoStoreId
        {
            get { return this._currentInfoStoreId; }
            set { this._currentInfoStoreId = value; }
        }

        #region 视图界面需要的功能

        /// <summary>
        /// Defaults 120 and 175 match the row-buttons-visible layout of UpdateButtons, which
        /// applies until an InfoStoreModel is assigned.
        /// </summary>
        public ProjectGeneralEditorViewModel()
        {
            _isProjectFileNameEnable = true;
            _btnAddProjectCanvasLeft = 120;
            _btnSubcontractingCanvasLeft = 175;
            _isModifiedConstractDetail = false;
            _selectedProjectTypeModel = null;
            // Must exist before any InfoStoreModel assignment, because UpdateButtons writes into
            // it without a null check.
            this.ButtonVisibleController = new ButtonVisibleController();
            _deletedCompanies = new List<CompanyModel>();
            _deletedInfoStores = new List<InfoStoreModel>();
            _deletedProjects = new List<ProjectTreeModel>();
            _projectSelectCompanyModels = new List<CompanyModel>();
            // Runs after the fields above are initialised; until it assigns the private command
            // fields, every command getter returns null.
            CreateCommands();
            _inited = false;
            _activateCompanySelectChanging = false;
        }

        #region 新建设计视图需要的命令

        public ICommand ProjectTypeCheckedCommand
        {
            get { return _projectTypeCheckedCommand; }
        }

        public ICommand ContractModifiedCommand
        {
            get { return _contractModifiedCommand; }
        }

        public ICommand ContractDeleteCommand
        {
            get { return _contractDeleteCommand; }
        }

        public ICommand ContractAddCommand
        {
            get { return _contractAddCommand; }
        }

        public ICommand ConstractContinueAddCommand
        {
            get { return _constractContinueAddCommand; }
        }

        public ICommand ConstractCancelAddCommand
        {
            get { return _constractCancelAddCommand; }
        }

        public ICommand SaveConstractCommand
        {
            get { return _saveConstractCommand; }
        }

        public ICommand AddProjectCommand
        {
            get { return _addProjectCommand; }
        }

        public ICommand AddSubProjectCommand
        {
            get { return _addSubProjectCommand; }
        }

        public ICommand InfoStoreContentChange
        {
            get { return _infoStoreContentChange; }
        }

        public ICommand DialogResultTrueCommand
        {
            get { return _dialogResultTrueCommand; }
        }

        public ICommand DialogResultFalseCommand
        {
            get { return _dialogResultFalseCommand; }
        }

        public ICommand SubConstructEditCommand
        {
            get { return _subConstructEditCommand; }
        }

        public ICommand SubConstructDetailEditCommand
        {
            get { return _subConstructDetailEditCommand; }
        }
        #endregion

        #region 对话框内容
        private void DialogResultFalseClick()//取消
        {
            // Cancel performs no validation and sets the result immediately.
            DialogResultValue = false;

        }


        private void DialogResultTrueClick()//保存
        {
            // When HandleEditResult returns false, DialogResultValue is left unchanged rather than
            // set to false.
            if (HandleEditResult())
            {
                DialogResultValue = true;
            }
        }
        #endregion
        public ICommand StructTypeCheckStateChangeCommand
        {
            get { return _structTypeCheckStateChangeCommand; }
        }

     
        /// <summary>
        /// 验证工程的文件名是否可用
        /// </summary>
        public ICommand ValidateFileNameCommand
        {
            get { return _validateFileNameCommand; }
        }

        public ICommand CompanySelectChangingCommand
        {
            get { return _companySelectChangingCommand; }
        }

        public ICommand ActivateCompanySelectChangingCommand
        {
            get { return _activateCompanySelectChangingCommand; }
        }

        public ICommand InactivateCompanySelectChangingCommand
        {
            get { return _inactivateCompanySelectChangingCommand; }
        }

        public ICommand ValidateCompanyNameCommand
        {
            get { return _validateCompanyNameCommand; }
        }

        public ICommand ExportProjectCommand
        {
            get { return _exportProjectCommand; }
        }

        public ICommand ImportProjectCommand
        {
            get { return _importProjectCommand; }
        }
        
        public ICommand AddRowCommand
        {
            get { return _addRowCommand; }
        }

        public ICommand DeleteRowCommand
        {
            get {
                return _deleteRowCommand;
            }
        }
        //表格控件的内容发生变化或者获得焦点的时要相应变化
        public ICommand GotFocusCommand
        {
            // Returns the same field as InfoStoreContentChange, so content changes and focus
            // changes run one shared command instance.
            get { return _infoStoreContentChange;}
        }

        public ICommand InfoStoreChildContentChange
        {
            get { return this._infoStoreChildContentChange; }
        }
        public ICommand InfoStoreChildFocusChange
        {
            get { return this._infoStoreChildFocusChange; }
        }

        /// <summary>
        /// Unlike the other commands, this one has a public setter and no private backing field, so
        /// it is assigned from outside and stays null until then.
        /// </summary>
        public ICommand ContentRenderedCommand { get; set; }


        private ICommand _projectTypeCheckedCommand;
        private ICommand _structTypeCheckStateChangeCommand;
        private ICommand _contractModifiedCommand;
        private ICommand _contractDeleteCommand;
        private ICommand _contractAddCommand;
        private ICommand _constractContinueAddCommand;
        private ICommand _constractCancelAddCommand;
        private ICommand _saveConstractCommand;
        private ICommand _addProjectCommand;
        private ICommand _addSubProjectCommand;
        private ICommand _infoStoreContentChange;
        private ICommand _dialogResultFalseCommand;
        private ICommand _dialogResultTrueCommand;
        private ICommand _subConstructEditCommand;
        private ICommand _subConstructDetailEditCommand;
        private ICommand _validateFileNameCommand;
        private ICommand _companySelectChangingCommand;
        private ICommand _activateCompanySelectChangingCommand;
        private ICommand _inactivateCompanySelectChangingCommand;
        private ICommand _validateCompanyNameCommand;
        private ICommand _exportProjectCommand;
        private ICommand _importProjectCommand;
        private ICommand _addRowCommand;
        private ICommand _deleteRowCommand;
        private ICommand _infoStoreChildContentChange;
        private ICommand _infoStoreChildFocusChange;
        private XmlHandle xmlHandle;
        #endregion
    }
}
