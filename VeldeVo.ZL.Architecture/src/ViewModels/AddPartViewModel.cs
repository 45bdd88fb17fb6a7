/*
 * The view model backs a dialog for editing one architecture entry's part list, with the rows held
 * in ArchitecturePartSource. Rows are added in three ways: from part-name messages that Register
 * subscribes to, from the capacity picker in DoSetCapacity, or by pasting a copied row. Selected
 * rows are removed after a yes/no confirmation. Before any handler runs, the host must set
 * ArchitecturePartSource, TemplateMge and GridControl and call InitCellConfig, because the
 * capacity paths pass cellConfigOper and the pack GUID to CapacityOper. The dialog outcome is
 * exposed through DialogResultValue.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using DevExpress.XtraPrinting.Native;
using DevExpress.Xpf.Grid;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using VeldeVo.ZL.Architecture.Function;
using VeldeVo.ZL.Architecture.Model;
using VeldeVo.ZL.Architecture.Views;
using VeldeVo.ZL.Core;
using VeldeVo.ZL.Entity.Constant;
using VeldeVo.ZL.Entity.Enum;
using VeldeVo.ZL.Entity.Models;
using VeldeVo.ZL.Library.CommonParam;

namespace VeldeVo.ZL.Architecture.ViewModels
{
    public class AddPartViewModel : ViewModelBase
    {
        /// <summary>
        /// The key and capacity handlers use this grid to check the current column and to return
        /// focus, so it must be assigned before they run.
        /// </summary>
        private DevExpress.Xpf.Grid.GridControl gridControl;
        /// <summary>
        /// Subscribes AddPositions to ArchPositionInfoMessage only under ArchAddPartInfoToken, with
        /// this instance as recipient; Unregister must pass the same token and handler to remove
        /// that subscription.
        /// </summary>
        public void Register()
        {
            Messenger.Default.Register<ArchPositionInfoMessage>(this, Constant.MessageTokens.ArchAddPartInfoToken,
                AddPositions);
        }

        public void Unregister()
        {
            Messenger.Default.Unregister<ArchPositionInfoMessage>(this, Constant.MessageTokens.ArchAddPartInfoToken,
                AddPositions);
        }

        private VeldeVo.ZL.DBSqlite.DbContexts.Project.IProjectMge projectMge;

        public VeldeVo.ZL.DBSqlite.DbContexts.Project.IProjectMge ProjectMge
        {
            get { return projectMge; }
            set { projectMge = value; }
        }

        // 模板管理类
        private VeldeVo.ZL.DBSqlite.DbContexts.Template.ITemplateMge templateMge;

        /// <summary>
        /// Supplies DbFile to InitCellConfig and, through GetFirstPackInfo().PackGuid, the pack
        /// that both capacity operations work against.
        /// </summary>
        public VeldeVo.ZL.DBSqlite.DbContexts.Template.ITemplateMge TemplateMge
        {
            get { return templateMge; }
            set { templateMge = value; }
        }
        public GridControl GridControl
        {
            get { return gridControl; }
            set { gridControl = value; }
        }
        private CellConfigOper cellConfigOper;

        /// <summary>
        /// Builds the config path from the template database file and cellPath; Cleanup disposes
        /// the resulting CellConfigOper.
        /// </summary>
        public void InitCellConfig(string cellPath)
        {
            var dataPath = CommonHelp.GetDataPath(TemplateMge.DbFile, cellPath);
            cellConfigOper = new CellConfigOper(dataPath);
        }

        /// <summary>
        /// Releases the cell configuration InitCellConfig opened; called once the dialog has closed.
        /// </summary>
        public override void Cleanup()
        {
            cellConfigOper?.Dispose();
            base.Cleanup();
        }
        /// <summary>
        /// Numbering continues from the current highest OrderId: with a max of 5, three names
        /// become 6, 7 and 8, and on an empty list they start at 1. Each row gets this dialog's
        /// ArchitectureId, and an empty ListParts adds nothing.
        /// </summary>
        private void AddPositions(ArchPositionInfoMessage msg)
        {
            var orderId = ArchitecturePartSource.Count > 0
                ? ArchitecturePartSource.Max(m => m.OrderId)
                : 0;
          
            foreach (var part in msg.ListParts)
            {
                orderId += 1;
                ArchitecturePartSource.Add(new PartViewDto
                {
                    PartName = part,
                    ArchitectureId = ArchitectureId,
                    OrderId = orderId
                });
            }
        }

        private string _viewTitle;

        public string ViewTitle
        {
            get { return _viewTitle; }
            set { Set(ref _viewTitle, value); }
        }
        private string architectureId;

        /// <summary>
        /// Stamped on rows created by AddPositions and DoSetCapacity; pasted rows copy the source
        /// row's ArchitectureId instead.
        /// </summary>
        public string ArchitectureId
        {
            get { return architectureId; }
            set { architectureId = value; }
        }

        private bool _chooseAll;

        public bool ChooseAll
        {
            get { return _chooseAll; }
            // Sets IsSelected on every row. RaisePropertyChanged with an empty name marks every
            // property as changed so all bindings re-read.
            set
            {
                _chooseAll = value;
                if (_chooseAll)
                {
                    ArchitecturePartSource.ForEach(m => m.IsSelected = true);
                }
                else
                {
                    ArchitecturePartSource.ForEach(m => m.IsSelected = false);
                }
                RaisePropertyChanged("");
            }
        }

        private VeldeVo.ZL.Architecture.Model.PartViewDto _selectArchitecturePart;

        public VeldeVo.ZL.Architecture.Model.PartViewDto SelectedPart
        {
            get { return _selectArchitecturePart; }
            set { Set(ref _selectArchitecturePart, value); }
        }

        private List<PartViewDto> _selectArchitectureParts;

        public List<PartViewDto> SelectedParts
        {
            get { return _selectArchitectureParts; }
            set { Set(ref _selectArchitectureParts, value); }
        }

        private ObservableCollection<PartViewDto> _architecturePartSource;

        /// <summary>
        /// Has no default value, so the host must assign a collection before rows are added or
        /// ChooseAll is set; the empty-name notification refreshes all bindings.
        /// </summary>
        public ObservableCollection<PartViewDto> ArchitecturePartSource
        {
            get { return _architecturePartSource; }
            set
            {
                _architecturePartSource = value;
                RaisePropertyChanged("");
            }
        }

        private ICommand setCapacity;

        public ICommand SetCapacity
        {
            get { return setCapacity; }
            set { setCapacity = value; }
        }

        private bool? _dialogResult;

        /// <summary>
        /// Set to true or false by the two dialog commands; it stays null until one of them runs.
        /// </summary>
        public bool? DialogResultValue
        {
            get { return _dialogResult; }
            set { Set(ref _dialogResult, value); }
        }

        public ICommand DialogResultTrueCommand { get; set; }
        public ICommand DialogResultFalseCommand { get; set; }

        private void DialogResultTrueClick()
        {
            DialogResultValue = true;
        }

        private void DialogResultFalseClick()
        {
            DialogResultValue = false;
        }

        /// <summary>
        /// Creates the commands and an empty DelLists; the row collection, managers and grid are
        /// left for the host to supply.
        /// </summary>
        public AddPartViewModel()
        {
            setCapacity = new RelayCommand<PartViewDto>(DoSetCapacity);
            CapacityCellValueChanged = new RelayCommand<CellValueChangedEventArgs>(OnCapacityCellValueChanged);
            KeyDownCommand = new RelayCommand<KeyEventArgs>(OnKeyDownEvent);
            _viewTitle = "create 零件清单";

            PositionGeneratorCommand = new RelayCommand(DoPositionGeneratorCommand);
            PositionLibaray = new RelayCommand(DoPositionLibarayCommand);
            SavePositionLibaray = new RelayCommand(DoSavePositionLibarayCommand);
            DelCommand = new RelayCommand(DoDelParts);
            DelLists = new List<PartViewDto>();
            DialogResultTrueCommand = new RelayCommand(DialogResultTrueClick);
            DialogResultFalseCommand = new RelayCommand(DialogResultFalseClick);
        }

        public AddPartView PartView { get; set; }

        /// <summary>
        /// Holds a reference to the row, not a copy, so edits made to that row after Ctrl+C show up
        /// in what Ctrl+V pastes.
        /// </summary>
        private PartViewDto _copyPartDto;

        private void OnKeyDownEvent(KeyEventArgs e)
        {
            // Copy and paste act only while the CapacityNote column is current; Modifiers must
            // equal Control exactly, so Ctrl+Shift+C or V does nothing.
            if (GridControl.CurrentColumn == GridControl.Columns["CapacityNote"])
            {
                if (e.Key == Key.C && e.KeyboardDevice.Modifiers == ModifierKeys.Control)
                {
                    _copyPartDto = SelectedPart;
                }
                if (e.Key == Key.V && e.KeyboardDevice.Modifiers == ModifierKeys.Control)
                {
                    if (_copyPartDto != null)
                    {
                        // A pasted row is new: Id is null, it is unselected, and it takes the next
                        // OrderId, e.g. a max of 3 gives 4.
                        var orderId = ArchitecturePartSource.Count() > 0 ? ArchitecturePartSource.Max(m => m.OrderId) + 1 : 1;
                        ArchitecturePartSource.Add(new PartViewDto
                        {
                            ArchitectureId = _copyPartDto.ArchitectureId,
                            IsSelected = false,
                            Id = null,
                            Capacity = _copyPartDto.Capacity,
                            CapacityNote = _copyPartDto.CapacityNote,
                            OrderId = orderId,
                            PartName = _copyPartDto.PartName
                        });
                    }
                }
            }
            else
            {
                // Any key pressed in another column drops the copied row, so a paste only works
                // after a copy made in CapacityNote.
                _copyPartDto = null;
            }
        }

        public List<PartViewDto> DelLists { get; set; }

        private void DoDelParts()
        {
            var messageBox = WindowsLoadManager.CreateWindow<MessageBoxView>(Function.CommonHelp.CatalogView);
            messageBox.ViewModel.BoxType = MessageBoxType.YesOrNo;
            messageBox.ViewModel.Message = "确定要删除吗?";
            messageBox.Topmost = true;
            // Anything but an explicit yes, including closing the box, which returns null, cancels
            // the delete.
            if (messageBox.ShowDialog() != true)
                return;

            // Selected rows are gathered first and removed afterwards, because removing from the
            // collection inside its own foreach would throw InvalidOperationException; DelLists is
            // replaced on each delete and keeps the removed rows.
            DelLists = new List<PartViewDto>();
            foreach (var m in ArchitecturePartSource)
            {
                if (m.IsSelected)
                {
                    DelLists.Add(m);
                }
            }
            if (DelLists.Count > 0)
            {
                foreach (var m in DelLists)
                {
                    ArchitecturePartSource.Remove(m);
                }
            }
        }

        /// <summary>
        /// Sends the non-empty part names in list order together with this dialog's window to the
        /// receiver registered for SaveArchPositionLibraryToken.
        /// </summary>
        private void DoSavePositionLibarayCommand()
        {
            var listParts =
                ArchitecturePartSource.Where(m => !string.IsNullOrEmpty(m.PartName)).Select(m => m.PartName).ToList();
            Messenger.Default.Send(new SaveArchPositionGeneratorMessage
            {
                curWimdows = PartView,
                Parts = listParts
            }, Constant.MessageTokens.SaveArchPositionLibraryToken);
        }

        private void DoPositionLibarayCommand()
        {
            // Sends only the window reference as curWimdows; parts come back through the message
            // that Register subscribes to.
            Messenger.Default.Send(new ArchPositionLibarayMessage
            {
                curWimdows = PartView,
            }, Constant.MessageTokens.ArchPositionLibraryToken);
        }

        private void DoPositionGeneratorCommand()
        {
            Messenger.Default.Send(new ArchPositionGeneratorMessage
            {
                curWimdows = PartView,
            }, Constant.MessageTokens.ArchPositionGeneratorToken);
        }

        /// <summary>
        /// Three cases: with a row given, its CapacityNote seeds the picker; with none given, the
        /// selected row is edited but the picker starts from an empty note; with no selection
        /// either, a new row is created and added only if something is picked.
        /// </summary>
        public void DoSetCapacity(PartViewDto part)
        {
            var capacityNote = string.Empty;
            var isAdd = false;
            if (part == null)
            {
                if (SelectedPart == null)
                {
                    part = new PartViewDto();
                    isAdd = true;
                }
                else
                {
                    part = SelectedPart;
                }
            }
            else
            {
                capacityNote = part.CapacityNote;
            }
            var capacityOper = new CapacityOper();
            var listFormula = new List<FormulaNoteDto>();
            var formulaName = string.Empty;
            // The picker reports its choice through the return value, the capacity, and through
            // formulaName; listFormula is passed in empty.
            var capacity = capacityOper.SelectCapacity(capacityNote, cellConfigOper, listFormula,
                TemplateMge.GetFirstPackInfo().PackGuid, out formulaName);
            // When both results are empty, nothing changes and focus is not moved.
            if (!string.IsNullOrEmpty(capacity) || !string.IsNullOrEmpty(formulaName)) //说明选中了项,或公式
            {
                // Like the other insert paths, an added row takes the next free OrderId, e.g. max
                // 7 gives 8, and 1 when the list is empty; an edited row keeps its OrderId.
                var orderId = ArchitecturePartSource.Count > 0
                    ? ArchitecturePartSource.Max(m => m.OrderId) + 1
                    : 1;
                // CapacityNote holds the picked formula name, overwriting any earlier note on
                // edited rows.
                part.Capacity = capacity;
                part.CapacityNote = formulaName;
                part.ArchitectureId = ArchitectureId;
                if (isAdd)
                {
                    part.OrderId = orderId;
                }

                if (isAdd)
                {
                    ArchitecturePartSource.Add(part);
                }
                GridControl.Focus();
            }
        }

        public ICommand CapacityCellValueChanged { get; private set; }

        public ICommand KeyDownCommand { get; private set; }

        public ICommand DelCommand { get; private set; }

        public ICommand PositionGeneratorCommand { get; set; }
        public ICommand PositionLibaray { get; set; }
        public ICommand SavePositionLibaray { get; set; }

        /// <summary>
        /// Edits to the Capacity cell go through CapacitySamplingOper using both the new and old
        /// values. Editing the CapacityNote cell clears the row's capacity data instead.
        /// </summary>
        private void OnCapacityCellValueChanged(CellValueChangedEventArgs obj)
        {
            var part = obj.Row as PartViewDto;
            if (obj.Column.FieldName == "Capacity")
            {
                // A temporary Part carries the row's capacity and note, as CapacityJson, into the
                // operation, which may change them.
                var singlePart = new Part
                {
                    Capacity = part.Capacity,
                    CapacityJson = part.CapacityNote,
                };

                var capacityOper = new CapacityOper();
                if (capacityOper.CapacitySamplingOper(obj.Value?.ToString(), obj.OldValue?.ToString(),
                    singlePart, cellConfigOper, TemplateMge.GetFirstPackInfo().PackGuid))
                {
                    // The row is updated only when the operation returns true; otherwise the row
                    // keeps its current values.
                    part.Capacity = singlePart.Capacity;
                    part.CapacityNote = singlePart.CapacityJson;
                }
            }
            else if (obj.Column.FieldName == "CapacityNote")
            {
                // Editing the note by hand discards both capacity and note and deselects the row.
                part.Capacity = string.Empty;
                part.CapacityNote = string.Empty;
                part.IsSelected = false;
            }
         
            // Making the edited row current lets Ctrl+C and DoSetCapacity(null) act on it.
            SelectedPart = part;
            GridControl.Focus();
        }
        public void InitLoadData()
        {

        }
    }
}
