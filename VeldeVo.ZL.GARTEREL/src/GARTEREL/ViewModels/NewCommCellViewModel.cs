/*
 * Drives a dialog that creates tree cells from a list of selected parts, plus two template
 * selectors that choose row templates from a NewCellDisplayMode value. The caller hands the view
 * model its project operation and current node through SetCondition, fills SelectedObject.Parts,
 * and then runs NewCommCellCommand. Each path loads a template pack into a fresh
 * TemplateOperation, checks creation rights, creates the cells, and can then locate the new node
 * in the tree. DialogResultValue carries the close result back to the view, and DoAddPosition
 * opens a child dialog that links the same parts to a position.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Xpf.CodeView;
using DevExpress.Xpf.Grid;
using GalaSoft.MvvmLight;
using VeldeVo.ZL.Bussiness;
using VeldeVo.ZL.Core;
using VeldeVo.ZL.Entity.Enum;
using VeldeVo.ZL.GARTEREL.Bussiness;
using VeldeVo.ZL.GARTEREL.Controls.CommonControls.DXSplashScreen;
using VeldeVo.ZL.GARTEREL.Views;
using VeldeVo.ZL.Service;
using VeldeVo.ZL.Service.Configuration;
using VeldeVo.ZL.Service.TreeListOper;

namespace VeldeVo.ZL.GARTEREL.ViewModels
{
    /// <summary>
    /// Maps a NewCellDisplayMode item to one of three templates; any item that is not that enum, or
    /// an unlisted enum value, gets EmptyTemplate.
    /// </summary>
    public class CellSelectorTemplateSelector : DataTemplateSelector
    {
        public DataTemplate CommonCellSelector { get; set; }
        public DataTemplate ParSubentryCellSelector { get; set; }
        public DataTemplate EmptyTemplate { get; set; }
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            switch (item)
            {
                case NewCellDisplayMode cellDisplayMode:
                    switch (cellDisplayMode)
                    {
                        case NewCellDisplayMode.NcmNone:
                            return EmptyTemplate;
                        case NewCellDisplayMode.NcmCommon:
                            return CommonCellSelector;
                        case NewCellDisplayMode.NcmParSubentry:
                            return ParSubentryCellSelector;
                        default:
                            return EmptyTemplate;
                    }
                default:
                    return EmptyTemplate;
            }
        }
    }
    /// <summary>
    /// Chooses the input area for a display mode: NcmCommon and NcmParSubentry share
    /// PartsInputTemplate, while NcmNone, unknown values and non-enum items get NoneInputTemplate.
    /// </summary>
    public class PartsInputTemplateSelector : DataTemplateSelector
    {
        public DataTemplate PartsInputTemplate { get; set; }
        public DataTemplate NoneInputTemplate { get; set; }
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            switch (item)
            {
                case NewCellDisplayMode cellDisplayMode:
                    switch (cellDisplayMode)
                    {
                        case NewCellDisplayMode.NcmNone:
                            return NoneInputTemplate;
                        case NewCellDisplayMode.NcmCommon:
                            return PartsInputTemplate;
                        case NewCellDisplayMode.NcmParSubentry:
                            return PartsInputTemplate;
                        default:
                            return NoneInputTemplate;
                    }
                default:
                    return NoneInputTemplate;
            }
        }
    }
    /// <summary>
    /// Holds the state for the new-cell dialog; SetCondition must run before NewCommCell or
    /// DoAddPosition, because those dereference _projectOperation and _currentNode without guards.
    /// </summary>
    public class NewCommCellViewModel : ViewModelBase
    {
        /// <summary>
        /// Selects the branch NewCommCell takes; it starts as NctNormal and is a plain field, so
        /// changing it raises no notification.
        /// </summary>
        public NewCellType NewCellType = NewCellType.NctNormal;
        public TemplateTreeNode TemplateTreeNode { get; set; }
        public PositionView PView { get; set; }
        /// <summary>
        /// Raised by DoAddPosition when no PView is attached yet, so a subscriber can open the
        /// position view before the refresh call.
        /// </summary>
        public event EventHandler OpenPView;
        public Window View { get; set; }
        /// <summary>
        /// Replaced by LoadTemplatePack on every pack load, which writes this field directly, so a
        /// load does not pass through Set.
        /// </summary>
        private TemplateOperation _templateOperation;
        public TemplateOperation TemplateOperation
        {
            get { return _templateOperation; }
            set { Set(nameof(TemplateOperation), ref _templateOperation, value); }
        }
        private ProjectOperation _projectOperation;
        private ProjectTreeNode _currentNode;
        private SelectedObject _selectedObject;
        public SelectedObject SelectedObject
        {
            get { return _selectedObject; }
            set { Set(nameof(SelectedObject), ref _selectedObject, value); }
        }
        /// <summary>
        /// Null until the dialog finishes; Cancel sets false, and a NewCommCell run that reaches
        /// its end sets true.
        /// </summary>
        private bool? _dialogResult = null;
        public bool? DialogResultValue
        {
            get { return _dialogResult; }
            set { Set(nameof(DialogResultValue), ref _dialogResult, value); }
        }
        private readonly ICommand cancelCommand;
        public ICommand CancelCommand
        {
            get { return cancelCommand; }
        }
        private readonly ICommand newCommCellCommand;
        public ICommand NewCommCellCommand
        {
            get { return newCommCellCommand; }
        }

        private readonly ICommand addPositionCommand;
        public ICommand AddPositionCommand
        {
            get { return addPositionCommand; }
        }

        private string newCellTitle;
        public string NewCellTitle
        {
            get { return newCellTitle; }
            // Raises PropertyChanged on every assignment, even when the value is the same, unlike
            // the Set-based properties.
            set
            {
                newCellTitle = value;
                RaisePropertyChanged(nameof(NewCellTitle));
            }
        }

        public bool IsNewCellAfterLocationNode { get; set; }

        public NewCommCellViewModel()
        {
            // Defaults to moving the tree selection to the newly created cell once creation
            // succeeds.
            IsNewCellAfterLocationNode = true;
            PView = null;
            newCommCellCommand = new GalaSoft.MvvmLight.Command.RelayCommand(NewCommCell, false);
            cancelCommand = new GalaSoft.MvvmLight.Command.RelayCommand(Cancel, false);
            addPositionCommand = new GalaSoft.MvvmLight.Command.RelayCommand(DoAddPosition, false);
            SelectedObject = new SelectedObject();
            TemplateTreeNode = null;
        }

        private void Cancel()
        {
            DialogResultValue = false;
        }

        /// <summary>
        /// Returns early, leaving DialogResultValue unchanged, on a missing template, an authority
        /// failure, or an empty pack path in the SQL branch. Every other path through the branches
        /// ends with DialogResultValue set to true, including an unlisted NewCellType and a
        /// QuickMappe run with no TemplateTreeNode.
        /// </summary>
        public void NewCommCell()
        {

            // The parent of the tree's current node; its state is saved before CreateCells and
            // restored afterwards in the first two branches.
            var fathNode = _projectOperation?.ProjectTree?.CurNode.ParentNode;
            // A null SelectedObject or Parts makes the comparison false, so that case gets the
            // same message as an empty list.
            if (SelectedObject?.Parts?.Count > 0)
            {
                string lastId = string.Empty;

                if (NewCellType == NewCellType.NctNormal)
                {
                    // The template mapped to the current node's id; null means the mapping is
                    // gone, and the user gets the deleted-template notice.
                    var template = _projectOperation.GetMappeTemplate(_currentNode.NodeId);
                    if (template != null)
                    {

                        var templatePath = LoadTemplatePack(template.File);
                        if (!string.IsNullOrEmpty(templatePath))
                        {
                            _projectOperation.SaveProjectTreeNodeState(fathNode);
                            // Resolves the template node inside the freshly loaded pack from the
                            // current node's TemplateId, replacing any TemplateTreeNode set
                            // earlier.
                            TemplateTreeNode = _templateOperation.GetTemplateTreeNodeById(_currentNode.TemplateId, templatePath);
                            var selectedObject = _templateOperation.GetSelectedObjects(TemplateTreeNode,
                                SelectedObject.Parts);

                            if (!_projectOperation.CheckNewCellAuthoriy(selectedObject))
                            {
                                PmShowBox.ShowConfirmBox(MessageBoxType.Error,
                                    ConfigurationManager.StringResource.CreateCellAuthorityHint);
                                return;
                            }
                            // Item1 reports success and Item2 holds the id that LocationNode looks
                            // up, so a failed creation leaves the tree selection where it was.
                            var result =
                                _projectOperation.CreateCells(
                                    selectedObject,
                                    _currentNode.ProjectId);
                            _projectOperation.RecoverProjectTreeNodeState(fathNode);
                            if (result.Item1 && IsNewCellAfterLocationNode)
                            {
                                LocationNode(result.Item2);
                            }

                        }
                    }
                    else
                    {
                        PmShowBox.ShowConfirmBox(MessageBoxType.Exclamation, CustomInfoTips.TemplateHasBeenDeleted);
                    }
                }
                else if (NewCellType == NewCellType.NctQuickMappe)
                {
                    // Unlike the normal branch, this path uses a TemplateTreeNode the caller set
                    // beforehand and finds its pack by matching the mapping's TemplateId to the
                    // node's PackGuid.
                    if (TemplateTreeNode != null)
                    {
                        var templateMappes = _projectOperation.GetMappeTemplates();
                        var templateFile = templateMappes?.FirstOrDefault(m => m.TemplateId == TemplateTreeNode.PackGuid);
                        if (templateFile != null)
                        {

                            var templatePath = LoadTemplatePack(templateFile.File);
                            if (!string.IsNullOrEmpty(templatePath))
                            {
                                _projectOperation.SaveProjectTreeNodeState(fathNode);

                                var selectedObject = _templateOperation.GetSelectedObjects(TemplateTreeNode,
                                    SelectedObject.Parts);
                                if (!_projectOperation.CheckNewCellAuthoriy(selectedObject))
                                {
                                    PmShowBox.ShowConfirmBox(MessageBoxType.Error,
                                        ConfigurationManager.StringResource.CreateCellAuthorityHint);
                                    return;
                                }
                                var result = _projectOperation.CreateCells(selectedObject,
                                    _currentNode.ProjectId);
                                _projectOperation.RecoverProjectTreeNodeState(fathNode);
                                if (result.Item1 && IsNewCellAfterLocationNode)
                                {
                                    LocationNode(result.Item2);
                                }
                            }

                        }
                        else
                        {
                            PmShowBox.ShowConfirmBox(MessageBoxType.Exclamation, CustomInfoTips.TemplateHasBeenDeleted);
                        }
                    }
                }
                else if (NewCellType == NewCellType.NctSQLCell)
                {
                    var template = _projectOperation.GetMappeTemplate(_currentNode.NodeId);
                    if (template == null)
                    {
                        PmShowBox.ShowConfirmBox(MessageBoxType.Exclamation, CustomInfoTips.TemplateHasBeenDeleted);
                        return;
                    }
                    var templatePath = LoadTemplatePack(template.File);
                    if (string.IsNullOrEmpty(templatePath))
                    {
                        return;
                    }
                    // The task only marshals straight back to the UI dispatcher, so the authority
                    // check, splash screen and QuickAddCellEx all run on the UI thread.
                    // NewCommCell can return and set DialogResultValue to true before this body
                    // runs.
                    Task.Factory.StartNew(() =>
                    {
                        Application.Current.Dispatcher.Invoke(() =>
                        {
                            if (!_projectOperation.CheckQuickNewCellAuthoriy(_currentNode, SelectedObject.Parts, _templateOperation, false))
                            {
                                PmShowBox.ShowConfirmBox(MessageBoxType.Error,
                                    ConfigurationManager.StringResource.CreateCellAuthorityHint);
                                // On refusal the dialog is still closed with true, so the caller
                                // sees the same result as a success.
                                DialogResultValue = true;
                                return;
                            }
                            WaitingView.Show(string.Format(SplashMessage.AddCellInTreeList,
                                    Functions.GetEnumDescription((NewCellType.NctSQLCell))));
                            // The finally block closes the waiting view even when QuickAddCellEx
                            // throws. The id it returns is located only when
                            // IsNewCellAfterLocationNode is set.
                            try
                            {
                                lastId = _projectOperation.QuickAddCellEx(_currentNode.NodeId,
                                _currentNode.ParentId, SelectedObject.Parts?.ToList());
                                if (IsNewCellAfterLocationNode)
                                {
                                    LocationNode(lastId);
                                }
                            }
                            finally
                            {
                                WaitingView.Close();
                            }
                        });

                    });
                }

                DialogResultValue = true;
            }
            else
            {
                PmShowBox.ShowConfirmBox(MessageBoxType.Exclamation,
                    CustomInfoTips.NeedPartsForNewCell);
            }
        }

        /// <summary>
        /// Only the exact empty string skips the lookup; any other id is resolved to a project node
        /// and located with the flag set to true.
        /// </summary>
        private void LocationNode(string lastId)
        {
            if (lastId != string.Empty)
            {
                var selectedNode = _projectOperation.GetProjectNode(lastId);
                _projectOperation.LocateNode(selectedNode, true);
            }
        }

        /// <summary>
        /// Opens PositionAddView owned by View, hands it the current parts, and acts only when that
        /// dialog returns true.
        /// </summary>
        private void DoAddPosition()
        {
            SoftService.SensorsFuncCommand("Treedir-RightMenu","关联位置");
            var positionAddView = WindowsLoadManager.CreateWindow<PositionAddView>(View);
            var viewModel = (PositionAddViewModel)positionAddView.DataContext;
            viewModel.LoadPositionTypeList();
            viewModel.AddContent = SelectedObject.Parts;
            if (positionAddView.ShowDialog() == true)
            {
                if (PView == null)
                {
                    OpenPView?.Invoke(this, null);
                }
                // The refresh runs only when both ids are 0 or greater, and only if a PView exists
                // by now, either from before or from the OpenPView handler.
                if (viewModel.PositionNodeId > -1 && viewModel.PositionNodeParentId > -1)
                {
                    PView?.ViewModel.LoadComponentRefresh(viewModel.PositionNodeId, viewModel.PositionNodeParentId);
                }
                // Shown after every confirmed dialog, whether or not a refresh took place.
                PmShowBox.ShowConfirmBox(MessageBoxType.Information, InfomationStringResource.PositionNeedToBeExported);
            }
        }

        public void SetCondition(ProjectOperation projectOperation, ProjectTreeNode currentNode)
        {
            _projectOperation = projectOperation;
            _currentNode = currentNode;
        }

        /// <summary>
        /// Builds a new TemplateOperation on every call and returns the path that OpenTemplate
        /// reports; the callers treat null or empty as a failed load and stop.
        /// </summary>
        public string LoadTemplatePack(string templatePath)
        {
            _templateOperation = new TemplateOperation();
            return _templateOperation.OpenTemplate(templatePath);

        }

        /// <summary>
        /// Appends to the existing Parts list instead of replacing it, so SelectedObject's setter
        /// never runs. That is why the change is raised by hand. When SelectedObject or Parts is
        /// null, the parts are dropped, but the notification is still raised.
        /// </summary>
        public void AddCellCreatedContent(List<string> parts)
        {
            if (parts != null)
            {
                SelectedObject?.Parts?.AddRange(parts);
                RaisePropertyChanged(nameof(SelectedObject));
            }
        }
    }
}
