/*
 * Backs the document editor's ribbon. It exposes commands and checkable state that either act
 * directly on the current ICellOper held in _cell or send MvvmLight messenger messages for other
 * parts of the program to handle. The active cell arrives in an EditEnabledMessage once Register
 * has subscribed this view model, and the Cell setter then hooks the cell's events so that font,
 * size, date and build-basis changes flow back into the properties and dialogs here. Almost every
 * cell command does nothing until a cell has been assigned. The example and explain toggles are
 * kept mutually exclusive and share one flag that decides whether unchecking closes the single
 * example window.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.CommandWpf;
using GalaSoft.MvvmLight.Messaging;
using VeldeVo.ZL.Authority;
using VeldeVo.ZL.Bussiness;
using VeldeVo.ZL.Bussiness.Message;
using VeldeVo.ZL.Cell.WinCell.Base;
using VeldeVo.ZL.Cell.WinCell.Events;
using VeldeVo.ZL.Core;
using VeldeVo.ZL.GARTEREL.Bussiness;
using VeldeVo.ZL.GARTEREL.Pack;
using VeldeVo.ZL.GARTEREL.Pack.ConfigOper;
using VeldeVo.ZL.GARTEREL.Views;
using VeldeVo.ZL.Entity.Constant;
using VeldeVo.ZL.Entity.Entities.Template;
using VeldeVo.ZL.Entity.Enum;
using VeldeVo.ZL.Entity.Models;
using VeldeVo.ZL.Entity.Models.Xml;
using VeldeVo.ZL.Library.IO;
using VeldeVo.ZL.Library.WinSystem;
using VeldeVo.ZL.Service;
using VeldeVo.ZL.Service.Configuration;
using VeldeVo.ZL.Service.Configuration.ConfigModel;
using VeldeVo.ZL.Service.TreeListOper;
using TemplateOperation = VeldeVo.ZL.Bussiness.TemplateOperation;
using UserConfigService = VeldeVo.ZL.Service.Configuration.UserConfigService;

namespace VeldeVo.ZL.GARTEREL.ViewModels
{
    /// <summary>
    /// Summary description for EditRibbonPageViewModel.
    /// </summary>
    public class EditRibbonPageViewModel : PMBaseViewModel
    {
        #region filed

        /// <summary>
        /// The cell operator that all editing commands act on. It is null until an
        /// EditEnabledMessage assigns one through Cell, and while it is null most commands do
        /// nothing and the Check properties report false.
        /// </summary>
        private ICellOper _cell;
        /// <summary>
        /// Tree node taken from the last EditEnabledMessage, or null when that message has no Tag.
        /// Print and OnSetBuildBasis read it.
        /// </summary>
        private TreeNode CurNode { get; set; }
        /// <summary>
        /// 是否打开说明面板
        /// </summary>
        public static bool IsDisplayExplainWindow { get; private set; }

        /// <summary>
        /// 是否打开示例面板
        /// </summary>
        public static bool IsDisplayExampleWindow { get; private set; }


    
        /// <summary>
        /// Backing field for the example toggle. The setter writes it before opening the example
        /// window, so IsDisplayExampleWindow already holds the new state when the window appears.
        /// </summary>
        private bool _exampleChecked;
        /// <summary>
        /// Turning the toggle on switches the explain toggle off, sends the wider width, requests
        /// example data and shows the shared example window. Turning it off closes that window only
        /// while _isCloseExampleOrExplain is set, then sends the narrower width.
        /// </summary>
        public bool ExampleChecked
        {
            get { return _exampleChecked; }
            set
            {
                if (!value)
                {
                    // The flag is false only inside CloseExampleOrExplain, so a close request from
                    // the window or the messenger updates state here without calling Close on the
                    // window a second time.
                    if (_isCloseExampleOrExplain)
                    {
                        CloseExampleOrExplainWin();
                    }
                    Messenger.Default.Send(new SetExampleContainerWidthMessage {Width = "130.4"},
                        Constant.MessageTokens.SetConatinerWidthMessageToken);
                }
                // Keeps the toggles mutually exclusive. Turning example on runs the explain setter
                // with false, which itself sends the narrow width and may close the window before
                // the wide width is sent below.
                if (_explainChecked&&value)
                {
                    ExplainChecked = false;
                }
                
                _exampleChecked = value;
                RaisePropertyChanged("ExampleChecked");
                // The property is static, so every instance and any other reader sees the last
                // value written by whichever instance changed it.
                IsDisplayExampleWindow = _exampleChecked;
                if (value)
                {
                    // Sent after the field and the change notification, so the wide width replaces
                    // the narrow one sent while explain was being switched off.
                    Messenger.Default.Send(new SetExampleContainerWidthMessage { Width = "136.16" }, Constant.MessageTokens.SetConatinerWidthMessageToken);
                    FormExample();
                    DisplayExampleWin();
                }
            }
        }

        private bool _explainChecked;
        /// <summary>
        /// Works like ExampleChecked, except that turning it on only sends an empty
        /// LoadExplainMessage and shows no window from this setter.
        /// </summary>
        public bool ExplainChecked
        {
            get { return _explainChecked; }
            set
            {
                if (!value)
                {
                    if (_isCloseExampleOrExplain)
                    {
                        CloseExampleOrExplainWin();
                    }
                    Messenger.Default.Send(new SetExampleContainerWidthMessage { Width = "130.4" }, Constant.MessageTokens.SetConatinerWidthMessageToken);
                }
                // Turning explain on while example is on runs the example setter with false, which
                // can close the shared example window.
                if (_exampleChecked&&value)
                {
                    ExampleChecked = false;
                }
                
                _explainChecked = value;
                RaisePropertyChanged("ExplainChecked");
                IsDisplayExplainWindow = _explainChecked;
                if (value)
                {
                    FormExplain(new LoadExplainMessage());
                }
            }
        }

        private bool _isEditSelected;

        /// <summary>
        /// SetEditSelected sets this to true, and nothing in this class sets it back to false.
        /// </summary>
        public bool IsEditSelected
        {
            get { return _isEditSelected; }
            set
            {
                _isEditSelected = value;
                RaisePropertyChanged("IsEditSelected");
            }
        }

        public EditRibbonPageViewModel()
        {
            // With the flag true, unchecking example or explain from the ribbon also closes the
            // example window.
            _isCloseExampleOrExplain = true;
            CreateCommands();
        }

        /// <summary>
        /// Creates each command once. The font size list and default size are written to their
        /// fields directly, so the FontSize setter does not try to push a size to a cell that is
        /// still null.
        /// </summary>
        private void CreateCommands()
        {
            _batchPrintCommand = new RelayCommand(BatchPrint);
            _setOriginalCommand = new RelayCommand(SetOriginalOption);
            _assBuildCommand = new RelayCommand(BuildOriginal);
            _printCommand = new RelayCommand(Print);
            _newCellCommand = new RelayCommand(NewCell);
            _summaryCommand = new RelayCommand(DoSummaryCommand);
            _setCellCut = new RelayCommand(DoSetCellCut);
            _setCellCopy = new RelayCommand(DoSetCellCopy);
            _setCellPaste = new RelayCommand(DoSetCellPaste);
            _cellFormatBrush = new RelayCommand(DoCellFormatBrush);
            _setCellFontStyle = new RelayCommand<CellFontStyle>(DoSetCellFontStyle);
            _setCellSuperScript = new RelayCommand(DoSetCellSuperScript);
            _setCellSubScript = new RelayCommand(DoSetCellSubScript);
            _setCellMerge = new RelayCommand<bool>(DoSetCellMerge);
            _setCellSplit = new RelayCommand(DoSetCellSplit);
            _setCellWrapText = new RelayCommand<bool>(DoSetCellWrapText);
            _setCellFontAutoZoom = new RelayCommand<bool>(DoSetCellFontAutoZoom);
            _setCellVAlign = new RelayCommand<CellVerticalAlignment>(DoSetCellVAlign);
            _setCellHAlign = new RelayCommand<CellHorizontalAlignment>(DoSetCellHAlign);
            _setCellInsertCol = new RelayCommand(DoSetCellInsertCol);
            _setCellInsertRow = new RelayCommand(DoSetCellInsertRow);
            _setCellDelCol = new RelayCommand(DoSetCellDelCol);
            _setCellDelRow = new RelayCommand(DoSetCellDelRow);
            _setCellColMerge = new RelayCommand(DoSetCellColMerge);
            _setCellRowMerge = new RelayCommand(DoSetCellRowMerge);
            _setCellAppendCol = new RelayCommand(DoSetCellAppendCol);
            _setCellAppendRow = new RelayCommand(DoSetCellAppendRow);
            _setCellBorder = new RelayCommand<BorderParams>(DoSetCellBorder);
            _setCellBorderDel = new RelayCommand<BorderType>(DoSetCellBorderDel);
            _setCellShowGridLine = new RelayCommand(DoSetCellShowGridLine);
            _setCellLock = new RelayCommand<bool>(DoSetCellLock);
            _setCellDate = new RelayCommand<bool>(DoSetCellDate);
            _setFormula = new RelayCommand(DoSetFormula);
            _deleteFormula = new RelayCommand(DoDeleteFormula);
            _setCellPicture = new RelayCommand(DoSetCellPicture);
            _setCellPictureInCell = new RelayCommand(DoSetCellPictureInCell);
            // These two commands live in auto-properties instead of backing fields. Both report an
            // action and then send a message instead of calling the cell.
            SetCellPictureCAD = new RelayCommand(OnSetCellPictureCAD);
            _setSpecialChar = new RelayCommand(DoSetSpecialChar);
            _insertImages = new RelayCommand<InsertImage>(DoInsertImages);
            SetCellDrawer = new RelayCommand(OnSetCellDrawer);
            _fontSizes = FontSizesModalFactory.DefaultListSize;
            _fontSize = FontSizesModalFactory.DefaultSize;
            _previewCurrentSheet = new RelayCommand(DoPreviewCurrentSheet);
            _printSetCommand = new RelayCommand(PrintSet);
            _printCellSetCommand = new RelayCommand(PrintCellSet);
            _undoCommand = new RelayCommand(UnDo);
            _redoCommand = new RelayCommand(ReDo);
            _shotCutDisplayExampleCommand = new RelayCommand(ShotCutDisplayExamle);
            _shotCutDisplayExpainCommand = new RelayCommand(ShotCutDisplayExplain);
            _shotCutOrigCellCommand = new RelayCommand(ShotCutOrigCell);
            _shotCutExampleDataCommand = new RelayCommand(ShotCutExampleData);
            _shotCutAssessCommand = new RelayCommand(ShotCutAssess);
            _judgeCellCommand = new RelayCommand(JudgeCell);
            _exampleDataCommand = new RelayCommand(CreateStudyData);
            _commentLibraryCommand = new RelayCommand(DoCommentLibrary);
            _varCommand = new RelayCommand(VarSet);
            _concreteJudgeCommand = new RelayCommand(DoConcreteJudge);
            // Runs last, so BorderThicknessModel starts on the first of the three thickness
            // entries.
            CreateBorderThickness();
        }

        /// <summary>
        /// The constructor does not call this. The owner must call it to receive the active cell,
        /// selection, authority and example/explain messages, and should later call Unregister so
        /// the messenger drops these subscriptions.
        /// </summary>
        public void Register()
        {
            Messenger.Default.Register<EditSelectedMessage>(this, Constant.MessageTokens.EditSelectedMessageToken,
                SetEditSelected);
            Messenger.Default.Register<EditEnabledMessage>(this, Constant.MessageTokens.EditEnabledMessageToken,
                SetEditEnabled);
            Messenger.Default.Register<ChangeDocumentLoadExampleMessage>(this,
                Constant.MessageTokens.ChangeDocumentLoadExampleMessageToken, LoadExampleOrExplain);
            Messenger.Default.Register<AuthorityBarSplitItemMessage>(this, Constant.MessageTokens.AuthorityBarSplitItemToken, SetAuthorityBarSplitItem);
            Messenger.Default.Register<string>(this, Constant.MessageTokens.CloseExampleOrExplainToken, CloseExampleOrExplain);

        }

        /// <summary>
        /// Mirrors Register with the same tokens and handlers; a mismatch in either would leave
        /// that subscription active.
        /// </summary>
        public void Unregister()
        {
            Messenger.Default.Unregister<EditSelectedMessage>(this, Constant.MessageTokens.EditSelectedMessageToken,
                SetEditSelected);
            Messenger.Default.Unregister<EditEnabledMessage>(this, Constant.MessageTokens.EditEnabledMessageToken,
                SetEditEnabled);
            Messenger.Default.Unregister<ChangeDocumentLoadExampleMessage>(this,
                Constant.MessageTokens.ChangeDocumentLoadExampleMessageToken, LoadExampleOrExplain);
            Messenger.Default.Unregister<AuthorityBarSplitItemMessage>(this, Constant.MessageTokens.AuthorityBarSplitItemToken, SetAuthorityBarSplitItem);
            Messenger.Default.Unregister<string>(this, Constant.MessageTokens.CloseExampleOrExplainToken, CloseExampleOrExplain);
        }

        #region Method

        /// <summary>
        /// Sets editor authority first, so it applies whether or not the message carries a cell. It
        /// then assigns the cell, which rewires the cell's events, and records the node; CurNode
        /// becomes null when the message has no Tag.
        /// </summary>
        private void SetEditEnabled(EditEnabledMessage msg)
        {
            AuthorityController.Instance.EnableEditorAuthority(msg.IsEnabled);
            Cell = msg.CellOper;
            CurNode = msg.Tag?.Node;
        }

        /// <summary>
        /// Acts only when the message is enabled. For any node whose TypeId is not 34, it disables
        /// the editor authority item registered under the name "本体"; nothing is re-enabled here for
        /// TypeId 34.
        /// </summary>
        private void SetAuthorityBarSplitItem(AuthorityBarSplitItemMessage msg)
        {
            if (msg.IsEnabled)
            {
                if (msg.Tag.Node.TypeId != 34)
                {
                    AuthorityController.Instance.EnableEditorAuthorityByName(false, "本体");
                }
            }

        }

        /// <summary>
        /// Assigning a cell subscribes this view model to the cell's property, font size, date and
        /// build-basis events. Each handler is removed before it is added, so assigning the same
        /// cell twice still leaves one subscription per event. Assigning null only clears the
        /// field.
        /// </summary>
        public ICellOper Cell
        {
            get { return _cell; }
            set
            {
                _cell = value;
                if (_cell != null)
                {
                    _cell.OnPropertyChanged -= OnPropertyChanged;
                    _cell.OnFontSizeChanged -= OnFontSizeChanged;
                    _cell.OnSetCellDate -= OnSetCellDate;
                    _cell.OnSetBuildBasis -= OnSetBuildBasis;
                    _cell.OnPropertyChanged += OnPropertyChanged;
                    _cell.OnFontSizeChanged += OnFontSizeChanged;
                    _cell.OnSetCellDate += OnSetCellDate;
                    _cell.OnSetBuildBasis += OnSetBuildBasis;
                }
            }
        }

        /// <summary>
        /// The message content is not read; any EditSelectedMessage marks editing as selected.
        /// </summary>
        private void SetEditSelected(EditSelectedMessage msg)
        {
            IsEditSelected = true;
        }

        #endregion



        #endregion
        #region Ribbon Command

        private ICommand _newCellCommand;

        private ICommand _batchPrintCommand;

        private ICommand _printSetCommand;

        private ICommand _printCellSetCommand;

        private ICommand _printCommand;

        private ICommand _setOriginalCommand;

        private ICommand _assBuildCommand;

        private ICommand _undoCommand;
        private ICommand _redoCommand;

        private ICommand _summaryCommand;

        private ICommand _shotCutDisplayExampleCommand;
        private ICommand _shotCutDisplayExpainCommand;
        private ICommand _judgeCellCommand;

        private ICommand _exampleDataCommand;

        private ICommand _commentLibraryCommand;

        private ICommand _varCommand;

        private ICommand _concreteJudgeCommand;

        private ICommand _shotCutOrigCellCommand;

        private ICommand _shotCutExampleDataCommand;
        private ICommand _shotCutAssessCommand;
        /// <summary>
        /// Decides whether the toggle setters close the example window. It is true except while
        /// CloseExampleOrExplain runs.
        /// </summary>
        private bool _isCloseExampleOrExplain;

        public ICommand NewCellCommand
        {
            get { return _newCellCommand; }
        }

        public ICommand BatchPrintCommand
        {
            get { return _batchPrintCommand; }
        }

        public ICommand PrintSetCommand
        {
            get { return _printSetCommand; }
        }

        public ICommand PrintCellSetCommand
        {
            get { return _printCellSetCommand; }
        }

        public ICommand PrintCommand
        {
            get { return _printCommand; }
        }

        public ICommand SetOriginalCommand
        {
            get { return _setOriginalCommand; }
        }

        public ICommand AssBuildCommand
        {
            get { return _assBuildCommand; }
        }

        public ICommand SummaryCommand
        {
            get { return _summaryCommand; }
        }

        public ICommand SetCellCut
        {
            get { return _setCellCut; }
        }

        public ICommand SetCellCopy
        {
            get { return _setCellCopy; }
        }

        public ICommand SetCellPaste
        {
            get { return _setCellPaste; }
        }

        public ICommand CellFormatBrush
        {
            get { return _cellFormatBrush; }
        }

        public ICommand UndoCommand
        {
            get { return _undoCommand; }
        }

        public ICommand RedoCommand
        {
            get { return _redoCommand; }
        }

        public ICommand VarCommand
        {
            get { return _varCommand; }
        }

        public ICommand ShotCutDisplayExampleCommand
        {
            get { return _shotCutDisplayExampleCommand; }
        }

        public ICommand ShotCutDisplayExplainCommand
        {
            get { return _shotCutDisplayExpainCommand; }
        }


        public ICommand ShotCutOrigCellCommand
        {
            get { return _shotCutOrigCellCommand; }
        }

        public ICommand ShotCutExampleDataCommand
        {
            get { return _shotCutExampleDataCommand; }
        }

        public ICommand ShotCutAssessCommand
        {
            get { return _shotCutAssessCommand; }
        }

        public ICommand JudgeCellCommand
        {
            get { return _judgeCellCommand; }
        }

        public ICommand ExampleDataCommand
        {
            get { return _exampleDataCommand; }
        }

        /// <summary>
        ///     新建单元格
        /// </summary>
        private void NewCell()
        {
            // The command returns before the message is sent. The task runs on the thread pool,
            // and Dispatcher.Invoke moves the send back onto the UI thread, where the handlers can
            // touch UI objects.
            var task = new Task(() =>
            {
                Application.Current.Dispatcher.Invoke(() =>
                {
                    Messenger.Default.Send(new NewCellMessage() { Mode = NewCellMode.None },
                        Constant.MessageTokens.NewCellMessageToken);
                });
            });
            task.Start();
        }


        /// <summary>
        ///     批量打印
        /// </summary>
        private void BatchPrint()
        {
            // Batch printing is left to whatever handles the batch print token; nothing here reads
            // the cell.
            Messenger.Default.Send(new BatchPrintMessage(), Constant.MessageTokens.BatchPrintMessageToken);
        }

        /// <summary>
        ///     原位选项
        /// </summary>
        private void SetOriginalOption()
        {
            var lCarrier = WindowsLoadManager.CreateWindow<OriginalOptionView>();

     
            // Converts the config string to the dialog's integer form: "false" gives 1 and any
            // other value gives 0. In the same way, ProjectInspectDisplay "YES" gives 0 and
            // anything else gives 1.
            int multipleAcceptItem = UserConfigService.TableConfigService.Current.Config.InspectPartRow == "false" ? 1 : 0;
            int currentInspectShowFlag =
                UserConfigService.TableConfigService.Current.Config.ProjectInspectDisplay=="YES"
                    ? 0
                    : 1;

            // Each integer is also spread into a pair of opposite booleans. For example, a flag of
            // 0 sets IsCheckedUpItemsShow true and UnCheckedUpItemsShow false.
            lCarrier.ViewModel.CheckUpItemsShow = currentInspectShowFlag;
            lCarrier.ViewModel.DataType = 0;
            lCarrier.ViewModel.IsCheckedUpItemsShow = currentInspectShowFlag==0 ;
            lCarrier.ViewModel.UnCheckedUpItemsShow = currentInspectShowFlag !=0;
            lCarrier.ViewModel.MultipleAcceptItem = multipleAcceptItem;
            lCarrier.ViewModel.IsmultipleAcceptItem = multipleAcceptItem == 0;
            lCarrier.ViewModel.UnmultipleAcceptItem = multipleAcceptItem != 0;

            var sets = lCarrier.ShowDialog();

            // ShowDialog returns bool?, so both a cancel (false) and a close without a result
            // (null) skip saving.
            if (sets == true)
            {
                var viewModel = (OriginalOptionViewModel)lCarrier.DataContext;


                //单项设置
                var option = new TableConfig();

                // Inverts the mapping above: a true Un... boolean gives "NO" or "false", otherwise
                // "YES" or "true". Opening and confirming without changes therefore writes back
                // the values that were read.
                option.ProjectInspectDisplay = viewModel.UnCheckedUpItemsShow ? "NO" : "YES";
                option.InspectPartRow = viewModel.UnmultipleAcceptItem ? "false" : "true";

                // Only the two options set here are filled on the new TableConfig; its other
                // members keep their defaults.
                SetSettingOriginal(option);
            }
        }
        private void SetSettingOriginal(TableConfig option)
        {
            OriginalOper originalOper = new OriginalOper();
            originalOper.SetOriginalConfig(option);
        }

        #endregion

        #region Ribbon Method

        /// <summary>
        /// 打印
        /// </summary>

        private void Print()
        {
            // Printing needs a cell with a PmCell, except for nodes whose DataType is 3, which
            // print without one.
            if (_cell?.PmCell == null && CurNode?.DataType != 3)
            {
                PmShowBox.ShowConfirmBox(MessageBoxType.Prompt, "当前模板没有构件无法打印！");
                return;
            }

            var dlg = WindowsLoadManager.CreateWindow<PrintPageView>();
            var viewModel = (PrintPageViewModel)dlg.DataContext;
            viewModel.CurNode = CurNode;
            // For DataType 3 the preview button is hidden, the order, range and choice controls
            // are disabled, and no PrintObject is given to the dialog. Otherwise the cell's PmCell
            // is passed as IPrint, which is null if it does not implement that interface.
            if (CurNode?.DataType == 3)
            {
                dlg.BtnPre.Visibility = Visibility.Hidden;
                dlg.ChooseOrder.IsEnabled = false;
                dlg.PrintRangeCanvas.IsEnabled = false;
                dlg.PrintChoiceCanvas.IsEnabled = false;
            }
            else
            {
                var iprint = _cell.PmCell as IPrint;
                viewModel.PrintObject = iprint;
            }

            var result = dlg.ShowDialog();
            if (result == true)
            {
                // After a confirmed print, the main window is brought back to the front.
                Application.Current.MainWindow.Activate();
            }
        }

        /// <summary>
        /// Public and parameterless. It sends an empty string on the build-original token, the same
        /// message ShotCutOrigCell sends after reporting its action.
        /// </summary>
        public void BuildOriginal()
        {
            Messenger.Default.Send(string.Empty, Constant.MessageTokens.BuildOriginalMessageToken);
        }

   


        /// <summary>
        /// 进入汇总栏位
        /// </summary>
        private void DoSummaryCommand()
        {
            // Sends a new SummaryMessage on its token without reading the current cell.
            Messenger.Default.Send(new SummaryMessage(), Constant.MessageTokens.SummaryMessageToken);
        }

        /// <summary>
        /// 恢复
        /// </summary>
        private void ReDo()
        {
            // Undo and redo are delegated to the cell, so the history belongs to the cell object
            // and changes when another cell is assigned.
            if (_cell != null)
            {
                _cell.DoRedo();
            }
        }

        /// <summary>
        /// 撤销
        /// </summary>
        private void UnDo()
        {
            if (_cell != null)
            {
                _cell.DoUndo();
            }
        }

        /// <summary>
        /// Cut, copy and paste act on the cell's current selection and do nothing without a cell.
        /// </summary>
        private void DoSetCellCut()
        {
            if (_cell != null)
            {
                _cell.SetSelectedCellCut();
            }
        }

        private void DoSetCellCopy()
        {
            if (_cell != null)
            {
                _cell.SetSelectedCellCopy();
            }
        }

        private void DoSetCellPaste()
        {
            if (_cell != null)
            {
                _cell.SetSelectedCellPaste();
            }
        }

        #endregion
        /// <summary>
        /// <summary>Gets or sets the font.</summary>
        /// </summary>
        public string SetCellFont
        {
            // The getter reads straight from the cell, so with no cell the binding shows an empty
            // string.
            get { return _cell != null ? _cell.SetCellFont : string.Empty; }
            set
            {
                if (_cell != null)
                {
                    // The font applied is the value the cell reports after the assignment, not
                    // necessarily the raw value from the binding. With no cell, the value is
                    // dropped and no change is raised.
                    _cell.SetCellFont = value;
                    RaisePropertyChanged("SetCellFont");
                    DoSetCellFont(_cell.SetCellFont);
                }
            }
        }

        /// <summary>
        /// Display text of the size box. It holds a list entry, or, after OnFontSizeChanged, a
        /// plain number such as "13.5" that is not in the list.
        /// </summary>
        private string _fontSize;

        public string FontSize
        {
            get { return _fontSize; }
            set
            {
                // Each assignment through the property is applied to the cell. OnFontSizeChanged
                // writes the field directly so that a size the cell just reported is not applied
                // again.
                _fontSize = value;
                RaisePropertyChanged("FontSize");
                DoSetCellFontSize(_fontSize);
            }
        }

        private List<string> _fontSizes;

        public List<string> FontSizeList
        {
            get { return _fontSizes; }
            set
            {
                _fontSizes = value;
                RaisePropertyChanged("FontSizeList");
            }
        }

        private ICommand _setCellCut;
        private ICommand _setCellCopy;
        private ICommand _setCellPaste;
        private ICommand _cellFormatBrush;
        /// <summary>
        /// 设置字体
        /// </summary>
        /// <param name="FontName"></param>

        private void DoSetCellFont(string FontName)
        {
            if (_cell != null)
            {
                _cell.SetSelectedCellFont(FontName);
            }
        }

        /// <summary>
        /// 设置字号
        /// </summary>
        /// <param name="FontSize"></param>

        private void DoSetCellFontSize(string FontSize)
        {
            if ((_cell != null))
            {
                // FontSizesModalFactory converts the text to a number; a result of 0 is treated as
                // no size, and nothing is applied.
                float fSize = FontSizesModalFactory.GetFontSize(FontSize);
                if (fSize != 0f)
                {
                    _cell.SetSelectedCellFontSize(fSize);
                }
            }
        }

        /// <summary>
        /// 单元格样式
        /// </summary>

        private ICommand _setCellFontStyle;

        public ICommand SetCellFontStyle
        {
            get { return _setCellFontStyle; }
        }

        private void DoSetCellFontStyle(CellFontStyle Style)
        {
            if (_cell != null)
            {
                // The second argument is the current check state for that style, read from the
                // matching Check property.
                _cell.SetSelectedCellFontStyle(Style, CheckFontStyle(Style));
            }
        }

        private bool CheckFontStyle(CellFontStyle Style)
        {
            // Any style other than the four listed falls through with true.
            bool isChecked = true;
            switch (Style)
            {
                case CellFontStyle.Bold:
                    isChecked = CheckFontBold;
                    break;

                case CellFontStyle.Italic:
                    isChecked = CheckFontItalic;
                    break;

                case CellFontStyle.Underline:
                    isChecked = CheckFontUnderline;
                    break;

                case CellFontStyle.Strikeout:
                    isChecked = CheckFontStrikeout;
                    break;
            }
            return isChecked;
        }

        /// <summary>
        /// <summary>Gets or sets the boolean.</summary>
        /// </summary>
        public bool CheckFontBold
        {
            // Each Check property follows this pattern. The getter reads the cell and returns
            // false without one. The setter writes the cell and raises a change only when a cell
            // exists, so a toggle made with no cell leaves no trace.
            get { return _cell != null && _cell.CheckFontBold; }
            set
            {
                if (_cell != null)
                {
                    _cell.CheckFontBold = value;
                    RaisePropertyChanged("CheckFontBold");
                }
            }
        }

        public bool CheckFontItalic
        {
            get { return _cell != null && _cell.CheckFontItalic; }
            set
            {
                if (_cell != null)
                {
                    _cell.CheckFontItalic = value;
                    RaisePropertyChanged("CheckFontItalic");
                }
            }
        }

        public bool CheckFontUnderline
        {
            get { return _cell != null && _cell.CheckFontUnderline; }
            set
            {
                if (_cell != null)
                {
                    _cell.CheckFontUnderline = value;
                    RaisePropertyChanged("CheckFontUnderline");
                }
            }
        }

        public bool CheckFontStrikeout
        {
            get { return _cell != null && _cell.CheckFontStrikeout; }
            set
            {
                if (_cell != null)
                {
                    _cell.CheckFontStrikeout = value;
                    RaisePropertyChanged("CheckFontStrikeout");
                }
            }
        }

        /// <summary>
        /// 上标
        /// </summary>

        private ICommand _setCellSuperScript;

        public ICommand SetCellSuperScript
        {
            get { return _setCellSuperScript; }
        }

        private void DoSetCellSuperScript()
        {
            if (_cell != null)
            {
                // GetName fills the string by reference. The insert happens only when the prompt
                // is confirmed and the text is not empty.
                string superScript = string.Empty;
                if (PmShowBox.GetName(ref superScript, "请输入上标字符：", "", true))
                {
                    if (!string.IsNullOrEmpty(superScript))
                    {
                        // Wraps the text in tags, so entering "2" inserts "<SUP>2</SUP>", and then
                        // turns on the cell's sub/superscript option.
                        string insertString = "<SUP>" + superScript + "</SUP>";
                        _cell.SetCellStringInsert(insertString);
                        _cell.SetCellEnableSubSup(true);
                    }
                }
            }
        }

        /// <summary>
        /// 下标
        /// </summary>

        private ICommand _setCellSubScript;

        public ICommand SetCellSubScript
        {
            get { return _setCellSubScript; }
        }

        private void DoSetCellSubScript()
        {
            if (_cell != null)
            {
                string subScript = string.Empty;
                if (PmShowBox.GetName(ref subScript, "请输入下标字符：", "", true))
                {
                    if (!string.IsNullOrEmpty(subScript))
                    {
                        // Same path as superscript with SUB tags: entering "n" inserts
                        // "<SUB>n</SUB>".
                        string insertString = "<SUB>" + subScript + "</SUB>";
                        _cell.SetCellStringInsert(insertString);
                        _cell.SetCellEnableSubSup(true);
                    }
                }
            }
        }

        private ICommand _setCellMerge;
        private ICommand _setCellSplit;
        private ICommand _setCellWrapText;
        private ICommand _setCellFontAutoZoom;

        public ICommand SetCellMerge
        {
            get { return _setCellMerge; }
        }

        public ICommand SetCellSplit
        {
            get { return _setCellSplit; }
        }

        public ICommand SetCellWrapText
        {
            get { return _setCellWrapText; }
        }

        public ICommand SetCellFontAutoZoom
        {
            get { return _setCellFontAutoZoom; }
        }

        /// <summary>
        /// After merging and centring, both alignment groups are set to centre so the ribbon's
        /// check marks match the merged cell.
        /// </summary>
        private void DoSetCellMerge(bool bSet)
        {
            if (_cell != null)
            {
                _cell.SetSelectedCellMergeAndCenter();
                CheckCellVAlign(CellVerticalAlignment.Center);
                CheckCellHAlign(CellHorizontalAlignment.Center);
            }
        }

        private void DoSetCellSplit()
        {
            if (_cell != null)
            {
                _cell.SetCellSplitCell();
            }
        }

        private void DoSetCellWrapText(bool wrap)
        {
            if (_cell != null)
            {
                _cell.SetSelectedCellWrapText(wrap);
            }
        }

        /// <summary>
        /// 是否缩放字体
        /// </summary>
        /// <param name="bSet"></param>
        private void DoSetCellFontAutoZoom(bool bSet)
        {
            if (_cell != null)
            {
                _cell.SetCellFontAutoZoom(bSet);
            }
        }

        public bool CheckCellFontAutoZoom
        {
            get { return _cell != null && _cell.CheckCellFontAutoZoom; }
            set
            {
                if (_cell != null)
                {
                    _cell.CheckCellFontAutoZoom = value;
                    RaisePropertyChanged("CheckCellFontAutoZoom");
                }
            }
        }

        public bool CheckCellWrapText
        {
            get { return _cell != null && _cell.CheckCellWrapText; }
            set
            {
                if (_cell != null)
                {
                    _cell.CheckCellWrapText = value;
                    RaisePropertyChanged("CheckCellWrapText");
                }
            }
        }

        private ICommand _setCellVAlign;

        private ICommand _setCellHAlign;

        public ICommand SetCellVAlign
        {
            get { return _setCellVAlign; }
        }

        public ICommand SetCellHAlign
        {
            get { return _setCellHAlign; }
        }

        public bool CheckCellVAlignTop
        {
            get { return _cell != null && _cell.CheckCellVAlignTop; }
            set
            {
                if (_cell != null)
                {
                    _cell.CheckCellVAlignTop = value;
                    RaisePropertyChanged("CheckCellVAlignTop");
                }
            }
        }

        public bool CheckCellVAlignMiddle
        {
            get { return _cell != null && _cell.CheckCellVAlignMiddle; }
            set
            {
                if (_cell != null)
                {
                    _cell.CheckCellVAlignMiddle = value;
                    RaisePropertyChanged("CheckCellVAlignMiddle");
                }
            }
        }

        public bool CheckCellVAlignBottom
        {
            get { return _cell != null && _cell.CheckCellVAlignBottom; }
            set
            {
                if (_cell != null)
                {
                    _cell.CheckCellVAlignBottom = value;
                    RaisePropertyChanged("CheckCellVAlignBottom");
                }
            }
        }

        public bool CheckCellVAlignJustify
        {
            get { return _cell != null && _cell.CheckCellVAlignJustify; }
            set
            {
                if (_cell != null)
                {
                    _cell.CheckCellVAlignJustify = value;
                    RaisePropertyChanged("CheckCellVAlignJustify");
                }
            }
        }

        public bool CheckCellHAlignLeft
        {
            get { return _cell != null && _cell.CheckCellHAlignLeft; }
            set
            {
                if (_cell != null)
                {
                    _cell.CheckCellHAlignLeft = value;
                    RaisePropertyChanged("CheckCellHAlignLeft");
                }
            }
        }

        public bool CheckCellHAlignCenter
        {
            get { return _cell != null && _cell.CheckCellHAlignCenter; }
            set
            {
                if (_cell != null)
                {
                    _cell.CheckCellHAlignCenter = value;
                    RaisePropertyChanged("CheckCellHAlignCenter");
                }
            }
        }

        public bool CheckCellHAlignRight
        {
            get { return _cell != null && _cell.CheckCellHAlignRight; }
            set
            {
                if (_cell != null)
                {
                    _cell.CheckCellHAlignRight = value;
                    RaisePropertyChanged("CheckCellHAlignRight");
                }
            }
        }

        public bool CheckCellHAlignJustify
        {
            get { return _cell != null && _cell.CheckCellHAlignJustify; }
            set
            {
                if (_cell != null)
                {
                    _cell.CheckCellHAlignJustify = value;
                    RaisePropertyChanged("CheckCellHAlignJustify");
                }
            }
        }

        /// <summary>
        /// Updates only the vertical flags, then rebuilds the full alignment value from all eight
        /// flags, so the horizontal choice already shown in the ribbon is kept.
        /// </summary>
        private void DoSetCellVAlign(CellVerticalAlignment Style)
        {
            if (_cell != null)
            {
                CheckCellVAlign(Style);
                int Halign = GetCellAlignment();
                // The combined value carries both axes, so the whole alignment is applied again
                // each time.
                _cell.SetSelectedCellAlign(Halign);
            }
        }

        private void DoSetCellHAlign(CellHorizontalAlignment Style)
        {
            if (_cell != null)
            {
                CheckCellHAlign(Style);
                int Halign = GetCellAlignment();
                _cell.SetSelectedCellAlign(Halign);
            }
        }

        /// <summary>
        /// Leaves exactly one of the four vertical flags true. With no cell the setters do nothing,
        /// and the flags keep reading whatever the cell reports.
        /// </summary>
        private void CheckCellVAlign(CellVerticalAlignment Style)
        {
            CheckCellVAlignMiddle = Style == CellVerticalAlignment.Center;
            CheckCellVAlignBottom = Style == CellVerticalAlignment.Bottom;
            CheckCellVAlignJustify = Style == CellVerticalAlignment.Stretch;
            CheckCellVAlignTop = Style == CellVerticalAlignment.Top;
        }

        private void CheckCellHAlign(CellHorizontalAlignment Style)
        {
            CheckCellHAlignCenter = Style == CellHorizontalAlignment.Center;
            CheckCellHAlignRight = Style == CellHorizontalAlignment.Right;
            CheckCellHAlignJustify = Style == CellHorizontalAlignment.Stretch;
            CheckCellHAlignLeft = Style == CellHorizontalAlignment.Left;
        }

        /// <summary>
        /// 获取单元格对齐方式
        /// </summary>
        /// <returns></returns>

        private int GetCellAlignment()
        {
            // Combines one horizontal value and one vertical value into one integer. Horizontal:
            // left adds 1, justify 64, right 2, and anything else (centre or nothing checked) 4.
            // Vertical: top adds 8, justify 128, bottom 16, and anything else 32. For example,
            // right and bottom give 2 + 16 = 18, and with nothing checked the result is 4 + 32 =
            // 36.
            int lineAlignment = 0;
            // The checks run in this order, so if several horizontal flags were true at once, left
            // wins over justify and justify wins over right. The vertical chain works the same
            // way.
            if (CheckCellHAlignLeft)
            {
                ++lineAlignment;
            }
            else if (CheckCellHAlignJustify)
            {
                lineAlignment += 64;
            }
            else if (CheckCellHAlignRight)
            {
                lineAlignment += 2;
            }
            else
            {
                lineAlignment += 4;
            }

            if (CheckCellVAlignTop)
            {
                lineAlignment += 8;
            }
            else if (CheckCellVAlignJustify)
            {
                lineAlignment += 128;
            }
            else if (CheckCellVAlignBottom)
            {
                lineAlignment += 16;
            }
            else
            {
                lineAlignment += 32;
            }

            return lineAlignment;
        }

        /// <summary>
        /// 插入行列
        /// </summary>

        private ICommand _setCellInsertCol;

        private ICommand _setCellInsertRow;

        public ICommand SetCellInsertCol
        {
            get { return _setCellInsertCol; }
        }

        public ICommand SetCellInsertRow
        {
            get { return _setCellInsertRow; }
        }

        /// <summary>
        /// Inserting, deleting, merging and appending rows and columns are all passed to the cell's
        /// current selection and need an assigned cell.
        /// </summary>
        private void DoSetCellInsertCol()
        {
            if (_cell != null)
            {
                _cell.SelectedCellInsertCol();
            }
        }

        private void DoSetCellInsertRow()
        {
            if (_cell != null)
            {
                _cell.SelectedCellInsertRow();
            }
        }

        /// <summary>
        /// 删除行列
        /// </summary>

        private ICommand _setCellDelCol;

        private ICommand _setCellDelRow;

        public ICommand SetCellDelCol
        {
            get { return _setCellDelCol; }
        }

        public ICommand SetCellDelRow
        {
            get { return _setCellDelRow; }
        }

        private void DoSetCellDelCol()
        {
            if (_cell != null)
            {
                _cell.SelectedCellDelCol();
            }
        }

        private void DoSetCellDelRow()
        {
            if (_cell != null)
            {
                _cell.SelectedCellDelRow();
            }
        }

        /// <summary>
        /// 行列合并
        /// </summary>

        private ICommand _setCellColMerge;

        private ICommand _setCellRowMerge;

        public ICommand SetCellColMerge
        {
            get { return _setCellColMerge; }
        }

        public ICommand SetCellRowMerge
        {
            get { return _setCellRowMerge; }
        }

        private void DoSetCellColMerge()
        {
            if (_cell != null)
            {
                _cell.SelectedCellColMerge();
            }
        }

        private void DoSetCellRowMerge()
        {
            if (_cell != null)
            {
                _cell.SelectedCellRowMerge();
            }
        }

        /// <summary>
        /// 增加行列
        /// </summary>

        private ICommand _setCellAppendCol;

        private ICommand _setCellAppendRow;

        public ICommand SetCellAppendCol
        {
            get { return _setCellAppendCol; }
        }

        public ICommand SetCellAppendRow
        {
            get { return _setCellAppendRow; }
        }

        private void DoSetCellAppendCol()
        {
            if (_cell != null)
            {
                _cell.CellAppendCol();
            }
        }

        private void DoSetCellAppendRow()
        {
            if (_cell != null)
            {
                _cell.CellAppendRow();
            }
        }

        /// <summary>
        /// 设置边框
        /// </summary>

        private ICommand _setCellBorder;

        private ICommand _setCellBorderDel;

        private ICommand _setCellShowGridLine;

        private BorderThicknessModel _borderThicknessModel;

        private List<BorderThicknessModel> _borderThicknessModels;

        public ICommand SetCellBorder
        {
            get { return _setCellBorder; }
        }

        public ICommand SetCellBorderDel
        {
            get { return _setCellBorderDel; }
        }

        public ICommand SetCellShowGridLine
        {
            get { return _setCellShowGridLine; }
        }

        public BorderThicknessModel BorderThicknessModel
        {
            get { return _borderThicknessModel; }
            set
            {
                _borderThicknessModel = value;
                RaisePropertyChanged("BorderThicknessModel");
            }
        }

        public List<BorderThicknessModel> BorderThicknessModels
        {
            get { return _borderThicknessModels; }
            // Replacing the list raises no change notification, unlike BorderThicknessModel.
            set { _borderThicknessModels = value; }
        }

        //Init BorderThicknessModel
        private void CreateBorderThickness()
        {
            // Three thickness choices whose last constructor argument is 2, 3 and 4; the first
            // entry becomes the selected model.
            _borderThicknessModels = new List<BorderThicknessModel>
            {
                new BorderThicknessModel("细", "Resources/Cell/Border/cellborder0.png", 2),
                new BorderThicknessModel("中", "Resources/Cell/Border/cellborder1.png", 3),
                new BorderThicknessModel("粗", "Resources/Cell/Border/cellborder2.png", 4)
            };

            BorderThicknessModel = _borderThicknessModels[0];
        }

        #region method

        private void DoSetCellBorder(BorderParams Params)
        {
            if (_cell != null)
            {
                // Uses the draw type and thickness carried in the command parameter; the selected
                // BorderThicknessModel is not read here.
                _cell.SetSelectedCellBorder(Params.DrawType, Params.BorderThickness);
            }
        }

        private void DoSetCellBorderDel(BorderType Style)
        {
            if (_cell != null)
            {
                _cell.SetSelectedCellBorderDel(Style);
            }
        }

        private void DoSetCellShowGridLine()
        {
            if (_cell != null)
            {
                _cell.SetCellShowGridLine();
            }
        }

        #endregion

        private ICommand _setCellLock;

        public ICommand SetCellLock
        {
            get { return _setCellLock; }
        }

        public bool CheckCellLock
        {
            get { return _cell != null && _cell.CheckCellLock; }
            set
            {
                if (_cell != null)
                {
                    _cell.CheckCellLock = value;
                    RaisePropertyChanged("CheckCellLock");
                }
            }
        }

        /// <summary>
        /// Passes the command parameter straight to the cell. CheckCellLock reads the cell, so the
        /// ribbon shows the new state once a change for that name is raised.
        /// </summary>
        private void DoSetCellLock(bool bSet)
        {
            if (_cell != null)
            {
                _cell.SetSelectedCellLock(bSet);
            }
        }

        private ICommand _setCellDate;

        public bool CheckDataSet  
        {
            get { return _cell != null && _cell.CheckDataSet; }
            set
            {
                if (_cell != null)
                {
                    _cell.CheckDataSet = value;
                    RaisePropertyChanged("CheckDataSet");
                }
            }
        }

        public ICommand SetCellDate
        {
            get { return _setCellDate; }
        }

        private void DoSetCellDate(bool bSet)
        {
            if (_cell != null)
            {
                // true applies the plain Date style; false clears the date setting of the
                // selection.
                if (bSet)
                {
                    _cell.SetCellDate(DateStyle.Date);
                    return;
                }
                _cell.SetCellDateClear();
            }
        }

        private ICommand _setFormula;

        private ICommand _deleteFormula;

        public ICommand SetFormulaWizard
        {
            get { return _setFormula; }
        }

        public ICommand DeleteFormula
        {
            get { return _deleteFormula; }
        }

        private void DoSetFormula()
        {
            if (_cell != null)
            {
                _cell.SetSelectedFormula();
            }
        }

        private void DoDeleteFormula()
        {
            if (_cell != null)
            {
                _cell.DeleteSelectedFormula();
            }
        }

        /// <summary>
        /// 插图
        /// </summary>

        private ICommand _setCellPicture;

        private ICommand _setCellPictureInCell;

        public ICommand SetCellPicture
        {
            get { return _setCellPicture; }
        }

        public ICommand SetCellPictureInCell
        {
            get { return _setCellPictureInCell; }
        }

        /// <summary>
        /// CreateCommands assigns both of these. Their public setters allow replacing them without
        /// raising a change.
        /// </summary>
        public ICommand SetCellPictureCAD { get; set; }
        public ICommand SetCellDrawer { get; set; }


        private void DoSetCellPicture()
        {
            // The action label and key go to SoftService.SensorsFuncCommand before the file dialog
            // opens, so the report is made even if the user cancels.
            SoftService.SensorsFuncCommand("选择文件插图(不置于表格内)", "webtj_action_select_file_image");
            string fileName = FileHelper.GetFileByExt("插图文件(*.bmp)|*.bmp", "选择插图文件");
            // A cancelled dialog yields no existing file, so nothing is inserted. This differs
            // from DoSetCellPictureInCell only in the false passed to InsertPic, and a false
            // return from InsertPic shows a warning.
            if (_cell != null && System.IO.File.Exists(fileName))
            {
                if (!_cell.InsertPic(fileName, false))
                {
                    PmShowBox.ShowConfirmBox(MessageBoxType.Warn, "插入文件错误");
                }
            }
        }

        private void DoSetCellPictureInCell()
        {
            SoftService.SensorsFuncCommand("选择文件插图(置于表格内)", "webtj_action_select_file_image_inside_table");
            string fileName = FileHelper.GetFileByExt("插图文件(*.bmp)|*.bmp", "选择插图文件");
            if (_cell != null && System.IO.File.Exists(fileName))
            {
                if (!_cell.InsertPic(fileName, true))
                {
                    PmShowBox.ShowConfirmBox(MessageBoxType.Warn, "插入文件错误");
                }
            }
        }

        private void OnSetCellPictureCAD()
        {
            SoftService.SensorsFuncCommand("AutoCAD图纸生成器", "webtj_action_autocad_drawing_generator");
            Messenger.Default.Send(new OpenAutoCADMessage(), Constant.MessageTokens.OpenAutoCADMessageToken);
        }

        private void OnSetCellDrawer()
        {
            SoftService.SensorsFuncCommand("第三方绘图软件", "webtj_action_other_drawing_generator");
            // The message carries no payload; a null string is sent on the drawer token.
            Messenger.Default.Send<string>(null, Constant.MessageTokens.DramwerCellImageMessageToken);
        }

        /// <summary>
        /// 特殊符号
        /// </summary>

        private ICommand _setSpecialChar;

        public ICommand SetSpecialChar
        {
            get { return _setSpecialChar; }
        }

        private void DoSetSpecialChar()
        {
            if (_cell != null)
            {
                // The window comes from SpecialCharView.Instance for the main window, is
                // initialised, and is shown modelessly. Characters are inserted later, through
                // DoInsertSpecialChar, as the user picks them.
                var specialCharView = SpecialCharView.Instance(Application.Current.MainWindow);
                specialCharView.Init();
                var specialCharViewModel = (SpecialCharViewModel)specialCharView.DataContext;
                specialCharViewModel.DoSetSpecialChar += DoInsertSpecialChar;

                specialCharView.Show();
            }
        }

        /// <summary>
        /// Inserts into whichever cell is current when the character is picked, which may differ
        /// from the cell that was active when the window opened.
        /// </summary>
        private void DoInsertSpecialChar(string specialChar)
        {
            if (_cell != null)
            {
                _cell.SetCellStringInsert(specialChar);
            }
        }

        /// <summary>
        /// 单元格背景
        /// </summary>

        private ICommand _insertImages;

        public ICommand InsertImages
        {
            get { return _insertImages; }
        }

        /// <summary>
        /// Maps the four enum members to background image indexes 0 to 3; any other value is
        /// ignored.
        /// </summary>
        private void DoInsertImages(InsertImage obj)
        {
            switch (obj)
            {
                case InsertImage.First:
                    InsertBackgroundImage(0);
                    break;

                case InsertImage.Second:
                    InsertBackgroundImage(1);
                    break;

                case InsertImage.Thrid:
                    InsertBackgroundImage(2);
                    break;

                case InsertImage.Fourth:
                    InsertBackgroundImage(3);
                    break;
            }
        }

        private void InsertBackgroundImage(int imageIndex)
        {
            if (_cell != null)
            {
                _cell.InsertBackgroundImage(imageIndex);
            }
        }

        private ICommand _previewCurrentSheet;

        public ICommand PreviewCurrentSheet
        {
            get { return _previewCurrentSheet; }
        }

        public ICommand CommentLibrary
        {
            get { return _commentLibraryCommand; }
        }

        public ICommand ConcreteJudgeCommand
        {
            get { return _concreteJudgeCommand; }
        }
        #region Methods

        public void ShotCutDisplayExplain()
        {
            SoftService.SensorsFuncCommand("文本说明", "webtj_action_note_panel");
            // Going through the property instead of the field runs the whole setter, including
            // closing the window, sending widths and keeping the toggles exclusive.
            ExplainChecked = !ExplainChecked;
        }

        public void ShotCutDisplayExamle()
        {
            SoftService.SensorsFuncCommand("文本示例", "webtj_action_sample_panel");
            ExampleChecked = !ExampleChecked;
        }

        private void ShotCutAssess()
        {
            // Reports the action, then sends the same null message on JudgeCellToken that
            // JudgeCell sends.
            SoftService.SensorsFuncCommand("工程评定", "webtj_action_GARTEREL_assess");
            Messenger.Default.Send<string>(null, Constant.MessageTokens.JudgeCellToken);
        }

        /// <summary>
        /// Reports the action first and then stops if there is no cell; CreateStudyData sends the
        /// same message without the report.
        /// </summary>
        private void ShotCutExampleData()
        {
            SoftService.SensorsFuncCommand("生成示例数据", "webtj_action_sample_data");
            if (_cell == null)
            {
                return;
            }
            // The message carries the cell's PmPack with IsDelayedLoad set to false.
            Messenger.Default.Send(new CreateLearningDataMessage
            {
                IsDelayedLoad = false,
                PMCellPack = this.Cell.PmPack
            }, Constant.MessageTokens.LearningDataToken);
        }

        /// <summary>
        /// 打印预览
        /// </summary>

        private void DoPreviewCurrentSheet()
        {
            // Preview runs only when the cell's PmCell implements IPrint and a PrintSet can be
            // obtained from it.
            if (_cell != null)
            {
                var printObject = _cell.PmCell as IPrint;

                PrintSet ps = GetEffectivePrintSet(printObject);
                if (ps != null && printObject != null)
                {
                    printObject.Preview(ps);
                }
            }
        }

        private PrintSet GetEffectivePrintSet(IPrint printObject)
        {
            // Starts from the print set the object returns and resets it to one copy, no TD and
            // the default printer before any stored options are applied.
            PrintSet printSet = GetActivePrintSet(printObject);
            if (printSet == null)
            {
                return null;
            }
            printSet.IsTD = false;
            printSet.Printer = Printer.GetDefaultPrinter();
            printSet.PrintCount = 1;
            //写死 不打印TD
            var basePrintSet = SystemDbContextFactory.UserInstance.PrintOptions.FirstOrDefault();

            // Only the first stored print option is used; when there is none, the defaults set
            // above are returned unchanged.
            if (basePrintSet != null && printSet != null)
            {
                printSet.Printer = Printer.GetEffectivePrinter(basePrintSet.Printer);
                printSet.HeaderAndFooterValid = basePrintSet.ActivateHeaderAndFooter;
                printSet.MarginValid = basePrintSet.ActivateMargin;
                // Margins, header and footer text and the header/footer font are copied only when
                // their activate flags are set; otherwise the cell's own values stay.
                if (printSet.MarginValid)
                {
                    printSet.Margin.Bottom = basePrintSet.MarginBottom;
                    printSet.Margin.Left = basePrintSet.MarginLeft;
                    printSet.Margin.Right = basePrintSet.MarginRight;
                    printSet.Margin.Top = basePrintSet.MarginTop;
                }
                if (printSet.HeaderAndFooterValid)
                {
                    printSet.LeftFooter = basePrintSet.LeftFooter;
                    printSet.RightFooter = basePrintSet.RightFooter;
                    printSet.MiddleFooter = basePrintSet.MiddleFooter;

                    printSet.LeftHeader = basePrintSet.LeftHeader;
                    printSet.MiddleHeader = basePrintSet.MiddleHeader;
                    printSet.RightHeader = basePrintSet.RightHeader;
                    printSet.Font = new PrintHeaderAndFooterFont
                    {
                        FontName = basePrintSet.FontName,
                        FontSize = basePrintSet.FontSize,
                        FontStyle = basePrintSet.FontStyle
                    };
                }
                // An Unknown orientation in the stored option keeps the cell's orientation, and a
                // stored paper of "A4" keeps the cell's paper instead of forcing A4.
                if (basePrintSet.PageOrient != (int)PrintPageOrient.Unknown)
                {
                    printSet.PageOrient = (PrintPageOrient)basePrintSet.PageOrient;
                }
                if (basePrintSet.PrintPaper != "A4")
                {
                    printSet.PrintPaper = basePrintSet.PrintPaper;
                }
                // Print order, IsTD and PrintEleSign are always taken from the stored option, so
                // the IsTD reset above only survives when no option is stored.
                printSet.PrintOrder = (PrintOrder)basePrintSet.PrintOrder;
                printSet.IsTD = basePrintSet.IsTD;
                printSet.PrintEleSign = basePrintSet.PrintEleSign;
            }

            return printSet;
        }

        /// <summary>
        /// 打印参数配置
        /// </summary>
        private PrintSet GetActivePrintSet(IPrint printObject)
        {
            if (printObject == null)
            {
                return null;
            }
            // Also returns null when GetPrintSet yields an object that is not a PrintSet.
            return printObject.GetPrintSet() as PrintSet;
        }

        private void PrintSet()
        {
            // Opens the global print settings dialog modally after it loads its current values;
            // the dialog result is not read here.
            var lCarrier = WindowsLoadManager.CreateWindow<PrintSetView>();
            lCarrier.LoadPrintSet();
            lCarrier.ShowDialog();
        }

        /// <summary>
        /// 打印设置
        /// </summary>
        private void PrintCellSet()
        {
            if (_cell != null)
            {
                var lCarrier = WindowsLoadManager.CreateWindow<PrintPageSetView>();
                var viewModel = (PrintPageSetViewModel)lCarrier.DataContext;
                var printObject = _cell.PmCell as IPrint;
                viewModel.PrintObject = printObject;
                viewModel.LoadPrintSet();
                bool? sets = lCarrier.ShowDialog();

                if (sets == true)
                {
                    // Modifies the dialog's active-sheet print set in place and hands it back to
                    // the print object. Margins are multiplied by 10, so 2.5 in the dialog is
                    // stored as 25, and MarginValid is forced on.
                    PrintSet printSet = viewModel.ActiveSheetPS;
                    printSet.PrintPaper = viewModel.Paper;
                    printSet.Margin = new PrintMargin { Right = viewModel.MarginRight * 10, Bottom = viewModel.MarginBottom * 10, Left = viewModel.MarginLeft * 10, Top = viewModel.MarginTop * 10 };
                    printSet.PageOrient = viewModel.PrintOrientation; 
                    printSet.MarginValid = true;

                    // printObject is the same PmCell that was given to the dialog as its
                    // PrintObject.
                    printObject.SetCellPaperPrintSet(printSet);
                }
            }
        }
       
        /// <summary>
        /// 格式刷
        /// </summary>

        private void DoCellFormatBrush()
        {
            if (_cell != null)
            {
                _cell.CellFormatBrush();
            }
        }


        private void ShotCutOrigCell()
        {
            SoftService.SensorsFuncCommand("构件原位", "webtj_action_file_original_table");
            Messenger.Default.Send(string.Empty, Constant.MessageTokens.BuildOriginalMessageToken);
        }

        #endregion

        /// <summary>
        /// 加载示例和说明信息
        /// </summary>
        /// <param name="msg"></param>

        public void LoadExampleOrExplain(ChangeDocumentLoadExampleMessage msg)
        {
            // Template preview mode needs a template node with a TemplateMge and the TemplateEdit
            // mode; only in that mode is the node forwarded with the request.
            bool isDemPreviewMode = msg.CurrentTemplateNode != null && msg.CurrentTemplateNode.TemplateMge != null &&
                                     msg.Mode == DocumentEditMode.TemplateEdit;
            // Explain is checked first. Because the setters keep the toggles exclusive, at most
            // one branch applies, and with neither checked the message is ignored.
            if (ExplainChecked)
            {
                if (!isDemPreviewMode)
                {
                    FormExplain(new LoadExplainMessage());
                }
                else
                {
                    FormExplain(new LoadExplainMessage() { CurrentTemplateNode = msg.CurrentTemplateNode, Mode = msg.Mode });
                }
            }
            else if (ExampleChecked)
            {
                //模板预览模式下  读取示例之前先查询下存储库
                if (isDemPreviewMode)
                {
                    // In preview mode, the example paths are looked up by the node's user template
                    // and id before sending. The preview flag passed is always true here, because
                    // isDemPreviewMode already requires TemplateEdit.
                    TemplateOperation template = new TemplateOperation(msg.CurrentTemplateNode.TemplateMge);
                    var exampleList = template.GetExamplePath(msg.CurrentTemplateNode.UserTemplateMge, msg.CurrentTemplateNode.Id.ToString());
                     FormExample(exampleList, msg.Mode == DocumentEditMode.TemplateEdit, msg.CurrentTemplateNode);
                }
                else
                {
                    FormExample();
                }
            }
        }

        /// <summary>
        /// 打开单例窗体
        /// </summary>
        public void DisplayExampleWin()
        {
            // GetInstance returns the single example window. CloseExampleOrExplain is attached as
            // its close handler on each call, and Show opens it modelessly.
            var example = SingleExampleListWin.GetInstance();
            example.Title = "示例";
            example.CloseExampleOrExplainHandler += CloseExampleOrExplain;
            example.Show();
        }

        /// <summary>
        /// 关闭单例窗体
        /// </summary>
        public void CloseExampleOrExplainWin()
        {
            // Called from the toggle setters only while _isCloseExampleOrExplain is true.
            SingleExampleListWin.GetInstance().Close();
        }

        /// <summary>
        /// 组装数据发送消息体至说明页签
        /// </summary>
        private void FormExplain(LoadExplainMessage loadExplain)
        {
            Messenger.Default.Send(loadExplain, Constant.MessageTokens.LoadExplainMessageToken);
        }

        /// <summary>
        /// 组装数据发送消息体至示例页签
        /// </summary>
        private void FormExample()
        {
            // Sends an empty LoadExampleMessage; the overload below fills in the example list, the
            // preview flag and the node.
            Messenger.Default.Send(new LoadExampleMessage(), Constant.MessageTokens.LoadExampleMessageToken);

        }

        private void FormExample(List<DbTemplateExample> exampleList, bool isDemPreviewMode, Service.TreeListOper.TemplateTreeNode currentTemplateNode)
        {
            Messenger.Default.Send(new LoadExampleMessage() { ExampleList = exampleList, IsDemPreviewMode = isDemPreviewMode, CurrentTemplateNode = currentTemplateNode }, Constant.MessageTokens.LoadExampleMessageToken);
        }

        /// <summary>
        /// 关闭说明或者示例消息
        /// </summary>
        /// <param name="obj"></param>
        private void CloseExampleOrExplain(string obj)
        {
            // Clearing the flag makes the ExampleChecked setter skip CloseExampleOrExplainWin
            // while still updating state and sending the narrow width. Restoring it right after
            // lets ribbon toggles close the window again. Only the example toggle is cleared here.
            _isCloseExampleOrExplain = false;
            ExampleChecked = false;
            _isCloseExampleOrExplain = true;
        }
        /// <summary>
        /// 校验构件
        /// </summary>
        private void JudgeCell()
        {
            // Sends a null string on JudgeCellToken without checking for a cell.
            Messenger.Default.Send<string>(null, Constant.MessageTokens.JudgeCellToken);
        }

        private void VarSet()
        {
            // VarSet and DoConcreteJudge likewise send only a null string on their own tokens.
            Messenger.Default.Send<string>(null, Constant.MessageTokens.VarSetToken);
        }

        /// <summary>
        /// 砼校核
        /// </summary>
        private void DoConcreteJudge()
        {
            Messenger.Default.Send<string>(null, Constant.MessageTokens.ConcreteJudgeOperToken);
        }

        /// <summary>
        /// 生成示例数据
        /// </summary>
        private void CreateStudyData()
        {
            // Without a cell nothing is sent.
            if (_cell == null)
            {
                return;
            }
            Messenger.Default.Send(new CreateLearningDataMessage
            {
                IsDelayedLoad = false,
                PMCellPack = this.Cell.PmPack
            }, Constant.MessageTokens.LearningDataToken);
        }


        /// <summary>
        /// 构件批注库
        /// </summary>

        private void DoCommentLibrary()
        {
            CommentLibraryView lCarrier = WindowsLoadManager.CreateWindow<CommentLibraryView>();
            bool? sets = lCarrier.ShowDialog();

            // The comment is applied only when the dialog is confirmed, a comment was chosen and a
            // cell is assigned.
            if (sets == true && lCarrier.CurrentComment != null && _cell != null)
            {
                SetComment(lCarrier.CurrentComment);
            }
        }

        private void SetComment(CommentInfo commentInfo)
        {
            if (_cell == null)
            {
                return;
            }

            // Each selected position gets the comment text unless the PmCell reports it locked, so
            // a mixed selection is filled only in its unlocked cells.
            List<CellSign> selectedPositions = _cell.GetSelectedPositions();
            foreach (CellSign cellSign in selectedPositions)
            {
                if (!_cell.PmCell.IsLocked(cellSign))
                {
                    _cell.SetCellString(cellSign, commentInfo.Comment);
                }
            }
        }

        /// <summary>
        /// Forwards property names raised by the cell, so bindings to properties here with the same
        /// name, such as the Check properties, read the cell again.
        /// </summary>
        private void OnPropertyChanged(object sender, string propertyname)
        {
            RaisePropertyChanged(propertyname);
        }

        /// <summary>
        /// 文字大小
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="size"></param>
        /// <param name="propertyname"></param>

        private void OnFontSizeChanged(object sender, float size, string propertyname)
        {
            // Maps the numeric size back to list text. If a list entry converts to the same value,
            // that entry is shown; otherwise the number's own string is, so 13.5 becomes "13.5".
            // The field is written directly so the size is not sent back to the cell.
            bool bExistSize = false;
            foreach (var item in _fontSizes)
            {
                // Exact float comparison: only an entry whose converted value equals the reported
                // size matches.
                if (FontSizesModalFactory.GetFontSize(item) == size)
                {
                    bExistSize = true;
                    _fontSize = item;
                    break;
                }
            }
            if (!bExistSize)
            {
                _fontSize = size.ToString();
            }
            RaisePropertyChanged(propertyname);
        }



        /// <summary>
        /// 日期或天气
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnSetCellDate(object sender, PmSetCellDateEventArgs e)
        {
            if (e != null)
            {
                // The dialog is created with the event's date style. On confirmation, the chosen
                // text is written at the event's position, and the fixed text "请选择" is written
                // instead when ReturnText is the empty string.
                var dateWindow = WindowsLoadManager.CreateWindow<DateSetView>(new object[] { e.Datestyle });
                dateWindow.ViewModel.DateEdit = dateWindow.DateEdit;
                bool? sets = dateWindow.ShowDialog();

                // The text goes to the cell assigned when the dialog closes, at the position from
                // the original event.
                if (sets == true && _cell != null)
                {
                    if (!string.IsNullOrEmpty(dateWindow.ViewModel.ReturnText) ||
                        dateWindow.ViewModel.ReturnText?.Trim() != "")
                    {
                        _cell.SetCellString(e.DatePosition, dateWindow.ViewModel.ReturnText);
                    }
                    else
                    {
                        _cell.SetCellString(e.DatePosition, "请选择");
                    }
                }
            }
        }

        /// <summary>
        /// 设置依据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnSetBuildBasis(object sender, CellCheckClickEventArgs e)
        {
            // Nothing opens without a node. LoadData receives the node, the cell and the clicked
            // position, and when it returns false no dialog is shown and nothing is saved.
            if (CurNode != null)
            {
                var window = WindowsLoadManager.CreateWindow<BuildBasisView>();
                window.ViewModel.View = window;
                window.ViewModel.DataListView = window.BuildBasisTableView;
                if (window.ViewModel.LoadData(CurNode, _cell, e.Pos))
                {
                    window.ShowDialog();
                    // SaveEdit runs after the dialog closes, whatever the dialog result was.
                    _cell.SaveEdit();
                }
                else
                {
                    window = null;
                }
            }
        }
    }

}
