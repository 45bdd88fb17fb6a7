/*
 * This view model backs a cell view's right-click menu. The constructor binds each command to a
 * handler that does one of three things: calls the ICellOper it was given, opens a modal dialog
 * and applies the result, or posts a message through the MvvmLight Messenger with a token so the
 * receiver registered on that token does the work. Most handlers return without doing anything
 * when the cell operator is null. Header visibility is tracked in the paired DisplayCellHeader and
 * HideCellHeader flags, which SetHeaderVisibleInRightMenu keeps opposite so menu items can bind to
 * either one. Sheet renaming starts on a task and then runs its dialog back on the UI dispatcher.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using VeldeVo.ZL.Bussiness.Message;
using GalaSoft.MvvmLight.Messaging;
using VeldeVo.ZL.Library.StaticModelFactory;
using VeldeVo.ZL.Cell.WinCell.Base;
using VeldeVo.ZL.Library.IO;
using VeldeVo.ZL.GARTEREL.Bussiness;
using VeldeVo.ZL.GARTEREL.Document;
using VeldeVo.ZL.GARTEREL.Pack;
using VeldeVo.ZL.GARTEREL.Views;
using VeldeVo.ZL.Core;
using System.Threading.Tasks;
using VeldeVo.ZL.Bussiness;
using VeldeVo.ZL.Entity.Enum;
using VeldeVo.ZL.GARTEREL.Pack.ConfigOper;
using VeldeVo.ZL.Entity.Constant;

namespace VeldeVo.ZL.GARTEREL.ViewModels
{
    /// <summary>
    /// 点击右键单元格的ViewModel
    /// </summary>
    public class CellRightKeyViewModel:ViewModelBase
    {
        /// <summary>
        /// Cell operations that nearly every handler delegates to; it is stored as given by the
        /// constructor, and the guarded handlers do nothing while it is null.
        /// </summary>
        private ICellOper CellOper;
        /// <summary>
        /// 当前活动的单元格窗口
        /// </summary>
        private PmCellViewer PmCellView;
        #region Command
        /// <summary>
        /// Every command is assigned once in the constructor; the public setters still let other
        /// code replace a binding.
        /// </summary>
        public ICommand SetCellRowHeightCommand { get; set; }
        public ICommand SetCellColWidthCommand { get; set; }
        public ICommand SetCellCut { get; set; }
        public ICommand SetCellCopy { get; set; }
        public ICommand SetCellPaste { get; set; }
        public ICommand DisplayCellHeaderCommand { get; set; }
        public ICommand SetCellLayoutCommand { get; set; }
        public ICommand ClearCellLayoutCommand { get; set; }
        public ICommand SetCellPicture { get; set; }
        public ICommand SetCellPictureInCell { get; set; }
        public ICommand InsertCadPicCommond { get; set; }
        public ICommand BuildLearnDataCommand { get; set; }
        public ICommand CreatedCadPicCommond { get; set; }
        public ICommand EditCadPicCommond { get; set; }
        public ICommand DeleteCellPictureCommand { get; set; }
        public ICommand SetFormulaCommand { get; set; }
        public ICommand DeleteFormula { get; set; }
        public ICommand SetCellLearnData { get; set; }

        public ICommand RenameSheetCommand { get; set; }
        #endregion

        #region 属性
        private decimal _setAlginEdit;
        private List<ListBoxModel> _editUnitList;
        private ListBoxModel _setEditUnit;
        private bool rowHeightVisible;
        public bool RowHeightVisible
        {
            get { return rowHeightVisible; }
            set
            {
                rowHeightVisible = value;
                RaisePropertyChanged("RowHeightVisible");
            }
        }
        private bool colWidthVisible;
        public bool ColWidthVisible
        {
            get { return colWidthVisible; }
            set
            {
                colWidthVisible = value;
                RaisePropertyChanged("ColWidthVisible");
            }
        }

        public decimal SetAlginEdit
        {
            get { return _setAlginEdit; }
            set
            {
                _setAlginEdit = value;
                RaisePropertyChanged("SetAlginEdit");
            }
        }
        /// <summary>
        /// Starts true because the constructor assigns the field directly, which raises no change
        /// notification during construction.
        /// </summary>
        private bool displayHeader;
        public bool DisplayCellHeader
        {
            get { return displayHeader; }
            set
            {
                displayHeader = value;
                RaisePropertyChanged("DisplayCellHeader");
            }
        }
        /// <summary>
        /// Left at its default of false, so at construction the two header flags are already
        /// opposite, matching what SetHeaderVisibleInRightMenu maintains.
        /// </summary>
        private bool hideHeader;
        public bool HideCellHeader
        {
            get { return hideHeader; }
            set
            {
                hideHeader = value;
                RaisePropertyChanged("HideCellHeader");
            }
        }
        private bool enableEditCadPic;
        public bool EnableEditCadPic
        {
            get { return enableEditCadPic; }
            set
            {
                enableEditCadPic = value;
                RaisePropertyChanged("EnableEditCadPic");
            }
        }
        /// <summary>
        /// Starts as SetCellAlginModelFactory.DefaultList, with SetEditUnit starting as
        /// SetCellAlginModelFactory.Default.
        /// </summary>
        public List<ListBoxModel> EditUnitList
        {
            get { return _editUnitList; }
            set
            {
                _editUnitList = value;
                RaisePropertyChanged("EditUnitList");
            }
        }
        public ListBoxModel SetEditUnit
        {
            get { return _setEditUnit; }
            set
            {
                _setEditUnit = value;
                RaisePropertyChanged("SetEditUnit");
            }
        }
        #endregion
        #region 构造函数
        /// <summary>
        /// Stores the cell operator and viewer without null checks, then wires each menu command to
        /// its handler.
        /// </summary>
        public CellRightKeyViewModel(ICellOper cell, PmCellViewer pmView)
        {
            displayHeader = true;
            CellOper = cell;
            PmCellView = pmView;
            SetCellRowHeightCommand = new RelayCommand(DoSetCellRowHeight);
            SetCellColWidthCommand = new RelayCommand(DoSetCellColumnWidth);
            DisplayCellHeaderCommand = new RelayCommand(DoDisplayHeader);
            SetCellCut = new RelayCommand(DoSetCellCut);
            SetCellCopy = new RelayCommand(DoSetCellCopy);
            SetCellPaste = new RelayCommand(DoSetCellPaste);
            SetCellPicture = new RelayCommand(DoSetCellPicture);
            SetCellLearnData = new RelayCommand(DoSetLearnData);
            SetCellPictureInCell = new RelayCommand(DoSetCellPictureInCell);
            DeleteCellPictureCommand = new RelayCommand(DoDeleteCellPicture);
            SetCellLayoutCommand = new RelayCommand(DoSetCellLayout);
            ClearCellLayoutCommand = new RelayCommand(DoClearCellLayout);
            SetFormulaCommand = new RelayCommand(DoSetFormula);
            DeleteFormula = new RelayCommand(DoDeleteFormula);
            InsertCadPicCommond= new RelayCommand(OnInsertCadPic);
            CreatedCadPicCommond= new RelayCommand(OnCreatedCadPic);
            EditCadPicCommond = new RelayCommand(OnEditCadPic);
            RenameSheetCommand = new RelayCommand(OnRenameSheet);
            BuildLearnDataCommand = new RelayCommand(DoBuildLearnData);
            // Fields are set directly rather than through the properties, so no PropertyChanged
            // fires before any view has bound.
            _editUnitList = SetCellAlginModelFactory.DefaultList;
            _setEditUnit = SetCellAlginModelFactory.Default; 
        }
        #endregion

        #region 方法
        /// <summary>
        /// 右键菜单修改单元格高度
        /// </summary>
        public void DoSetCellRowHeight()
        {
            // The dialog receives its title and the unit "cm" as constructor arguments through
            // WindowsLoadManager.
            var view = WindowsLoadManager.CreateWindow<SetCellAlginView>(new object[] { "单元格行高设置", "cm" });

            var model = (SetCellAlginViewModel)view.DataContext;
            // Heights for indices 0 and 1 are read and passed to SetPixelMMValue in reversed order
            // (index 1 first), so that order must match the parameters SetPixelMMValue expects.
            var range0 = CellOper.GetRowHeight(0);
            var range1 = CellOper.GetRowHeight(1);
            model.SetPixelMMValue(range1, range0);
            // ShowDialog returns a nullable bool; only an explicit true applies the change, and
            // cancelling or closing the dialog leaves the row heights untouched.
            var result = view.ShowDialog();
            if (result == true)
            {
                var colRowInfo = model.ColRowInfo;
                // The Type and Value chosen in the dialog are handed unchanged to the cell
                // operator.
                CellOper.SetRowHeight(colRowInfo.Type, colRowInfo.Value);
            }
        }
        /// <summary>
        /// 右键菜单修改单元格宽度
        /// </summary>
        public void DoSetCellColumnWidth()
        {
            // Same flow as the row-height handler, but it reads and writes column widths.
            var view = WindowsLoadManager.CreateWindow<SetCellAlginView>(new object[] { "单元格列宽设置", "cm" });

            var model = (SetCellAlginViewModel)view.DataContext;
            var range0 = CellOper.GetColWidth(0);
            var range1 = CellOper.GetColWidth(1);
            model.SetPixelMMValue(range1, range0);
            var result = view.ShowDialog();
            if (result == true)
            {
                var colRowInfo = model.ColRowInfo;
                CellOper.SetColWidth(colRowInfo.Type, colRowInfo.Value);
            }
        }

        /// <summary>
        /// 显示/隐藏表头
        /// </summary>
        public void DoDisplayHeader()
        {
            // Applies the current DisplayCellHeader value to the cell and then rewrites both menu
            // flags. For example, if DisplayCellHeader is false, the header is hidden and
            // HideCellHeader becomes true.
            if (CellOper == null)
                return;
            var headVisible = DisplayCellHeader;
            if (headVisible)
            {
                SetHeaderVisible(true);
                SetHeaderVisibleInRightMenu(true);
            }
            else
            {
                SetHeaderVisible(false);
                SetHeaderVisibleInRightMenu(false);
            }
        }
        /// <summary>
        /// 右键菜单剪切
        /// </summary>
        private void DoSetCellCut()
        {
            if (CellOper == null)
                return;
            CellOper.SetSelectedCellCut();
        }

        /// <summary>
        /// 右键菜单拷贝
        /// </summary>
        private void DoSetCellCopy()
        {
            if (CellOper == null)
                return;
            CellOper.SetSelectedCellCopy();
        }

        /// <summary>
        /// 右键菜单粘贴
        /// </summary>
        private void DoSetCellPaste()
        {
            if (CellOper == null)
                return;
            CellOper.SetSelectedCellPaste();
        }
        /// <summary>
        /// 设置单元格图片
        /// </summary>
        private void DoSetCellPicture()
        {
            if (CellOper == null) return;
            // File.Exists returns false for a null, empty or missing path, so cancelling the file
            // picker simply ends the handler.
            var picFile = FileHelper.GetFileByExt(@"图片(*.jpg;*.png)|*.jpg;*.png",
                "请选择图片");
            if (File.Exists(picFile) == false)
            {
                return;
            }
            // Passes false as the second argument; that argument is the only difference from
            // DoSetCellPictureInCell. On failure the user is told to delete the existing
            // annotation first.
            var result = CellOper.InsertPic(picFile, false);
            if (result == false)
            {
                PmShowBox.ShowConfirmBox(MessageBoxType.Info, "操作失败，删除原有批注后可插入图片！");
            }
        }
        /// <summary>
        /// 设置单元格学习数据
        /// </summary>
        private void DoSetLearnData()
        {
            // Learning-data creation is requested by message rather than done here. The
            // JudgeCellMessage is flagged as coming from the right-click menu, carries the cell's
            // PmPack, and is handled by whatever is registered on LearningDataOperToken.
            var msg = new JudgeCellMessage { IsCellRightKey = true,Msg = new CreateLearningDataMessage {IsDelayedLoad = false,PMCellPack = CellOper.PmPack } };
            Messenger.Default.Send(msg, Constant.MessageTokens.LearningDataOperToken);
        }

        /// <summary>
        /// 设置单元格图片
        /// </summary>
        private void DoSetCellPictureInCell()
        {
            if (CellOper == null) return;
            var picFile = FileHelper.GetFileByExt(@"图片(*.jpg;*.png)|*.jpg;*.png",
                "请选择图片");
            if (File.Exists(picFile) == false)
            {
                return;
            }
            // Same as DoSetCellPicture except that InsertPic receives true.
            var result = CellOper.InsertPic(picFile, true);
            if (result == false)
            {
                PmShowBox.ShowConfirmBox(MessageBoxType.Info, "操作失败，删除原有批注后可插入图片！");
            }
        }
        /// <summary>
        /// 删除单元格批注图片
        /// </summary>
        private void DoDeleteCellPicture()
        {
            if (CellOper == null) return;
            CellOper.DelPic();
        }

        /// <summary>
        /// 设置单元格属性
        /// </summary>
        public void DoSetCellLayout()
        {
            if (CellOper == null) return;
            CellOper.CellPropertyDlg();
        }

        /// <summary>
        /// 清除单元格
        /// </summary>
        public void DoClearCellLayout()
        {
            if (CellOper == null) return;
            CellOper.Clear(0x08);
        }

        /// <summary>
        /// 编辑单元格公式
        /// </summary>
        public void DoSetFormula()
        {
            if (CellOper == null) return;
            CellOper.SetSelectedFormula();
        }

        /// <summary>
        /// 刪除单元格公式
        /// </summary>
        private void DoDeleteFormula()
        {
            if (CellOper == null)
                return;
            CellOper.DeleteSelectedFormula();
        }

        /// <summary>
        /// 插入CAD图片
        /// </summary>
        private void OnInsertCadPic()
        {
            // Each of the three CAD handlers sends an empty OpenAutoCADMessage; only the token
            // differs, and the token decides which receiver acts.
            Messenger.Default.Send(new OpenAutoCADMessage(), Constant.MessageTokens.OpenAutoCADMessageToken);
        }
        /// <summary>
        /// 创建CAD图片
        /// </summary>
        private void OnCreatedCadPic()
        {
            Messenger.Default.Send(new OpenAutoCADMessage(), Constant.MessageTokens.CreatedAutoCADMessageToken);
        }
        /// <summary>
        /// 编辑CAD图片
        /// </summary>
        private void OnEditCadPic()
        {
            Messenger.Default.Send(new OpenAutoCADMessage(), Constant.MessageTokens.EditAutoCADMessageToken);
        }

        private void DoBuildLearnData()
        {
        }
        /// <summary>
        /// 获取单元格表头是否显示
        /// </summary>
        public bool GetHeaderVisible()
        {
            // Reports false when there is no cell operator, so a missing cell counts as a hidden
            // header.
            return CellOper != null && CellOper.GetHeaderVisible();
        }
        /// <summary>
        /// 设置单元格表头显示/不显示
        /// </summary>
        public void SetHeaderVisible(bool isVisible)
        {
            if (CellOper != null)
                CellOper.SetHeaderVisible(isVisible);
        }
        /// <summary>
        /// 修改右铵菜单中"显示表头"**不显示表头"的文字显示
        /// </summary>
        /// <param name="isVisible"></param>
        public void SetHeaderVisibleInRightMenu(bool isVisible)
        {
            // Sets the two flags to opposite values, so exactly one of the "show header" and "hide
            // header" menu states is active.
            DisplayCellHeader = isVisible;
            HideCellHeader = !isVisible;
        }

        /// <summary>
        /// 检查目录下是否含有编辑过的CAD
        /// </summary>
        public bool GetEnableEditCAD(string fileName)
        {
            // Looks for fileName inside a "Cad" folder next to the project database file. For
            // example, DbFile proj\a.db with fileName x.dwg checks proj\Cad\x.dwg. A null or empty
            // name returns false without touching the disk.
            bool hasEditedCAD = false;
            if (!string.IsNullOrEmpty(fileName) &&
                File.Exists(Path.Combine(@Path.GetDirectoryName(ProjectService.Instance.ProjectOpetation.ProjectMge.DbFile),
                    "Cad",
                    fileName)))
            {
                hasEditedCAD = true;
            }
            return hasEditedCAD;
        }
        /// <summary>
        /// 重命名单元格所在表格名称
        /// </summary>
        private void OnRenameSheet()
        {
            // The task immediately invokes back onto the UI dispatcher and waits there, so all
            // dialog and cell work runs on the UI thread; the task only lets the command return
            // before the dialog appears.
            Task.Factory.StartNew(() => {
                Application.Current.Dispatcher.Invoke(() =>
                {
                    // A null operator is treated like a read-only cell (?? true), so both cases
                    // exit without showing a dialog.
                    if (CellOper?.GetCellReadOnly() ?? true)
                        return;
                    string label = CellOper.DoGetSheetLabel();
                    // GetName edits label in place through ref and returns whether the user
                    // confirmed; after confirmation, label holds the new text.
                    bool nameConfirmed = PmShowBox.GetName(ref label, "名称", "表格名称", true);
                    if (nameConfirmed)
                    {
                        // An empty name is rejected with a message, and the sheet keeps its old
                        // label.
                        if (string.IsNullOrEmpty(label))
                        {
                            PmShowBox.ShowConfirmBox(MessageBoxType.Info, "不能新建空的名称Sheet表");
                            return;
                        }
                        CellOper?.DoSetSheetLabel(label);
                    }
                });
            });

        }
        /// <summary>
        /// Public entry point that lets other code start the same rename flow as the menu command.
        /// </summary>
        public void DoRenameSheet()
        {
            OnRenameSheet();
        }
        #endregion

    }
}
