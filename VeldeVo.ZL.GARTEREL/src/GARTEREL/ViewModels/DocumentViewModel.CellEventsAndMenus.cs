/*
 * Handles the document's spreadsheet cell events. It covers text typed into capacity cells and
 * object cells, the capacity-selection dialog, and right-click and double-click menus in cloud
 * edit mode, and it sends Messenger notifications. Capacity checks and writes go through the
 * shared fields _configOperation and cellOper. The dialog reads and rewrites a cell's note as a
 * JSON list of FormulaNoteDto, so the note keeps the dialog's last choices between openings.
 * Right-click handling picks one of two PmCellViewer popup menus, or a tab-sheet context menu, by
 * the clicked sheet area. CloseAllPopupMenu runs on every mouse press and before the tab menu
 * opens.
 */
using DevExpress.Xpf.Bars;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using VeldeVo.ZL.Bussiness;
using VeldeVo.ZL.Bussiness.CellDataOper;
using VeldeVo.ZL.Bussiness.Message;
using VeldeVo.ZL.Cell.WinCell;
using VeldeVo.ZL.Cell.WinCell.Base;
using VeldeVo.ZL.Cell.WinCell.Events;
using VeldeVo.ZL.Core;
using VeldeVo.ZL.Entity.Constant;
using VeldeVo.ZL.Entity.Enum;
using VeldeVo.ZL.Entity.Models;
using VeldeVo.ZL.IModule;
using VeldeVo.ZL.Objects.Convert;
using VeldeVo.ZL.GARTEREL.Controls.CommonWindow.Model;
using VeldeVo.ZL.GARTEREL.Controls.CommonWindow.Views;
using VeldeVo.ZL.GARTEREL.Document;
using VeldeVo.ZL.GARTEREL.Pack;
using VeldeVo.ZL.Service.Model;
using VeldeVo.ZL.Service.TreeListOper;
using System.Collections.Generic;
using System.Linq;
using System;
using AssFormulaListModel = VeldeVo.ZL.GARTEREL.Controls.CommonWindow.Model.AssFormulaListModel;

namespace VeldeVo.ZL.GARTEREL.ViewModels
{
    public partial class DocumentViewModel : ViewModelBase, IMessageRegistor
    {
        #region 方法

        #region 单元格操作（对象化特殊单元格）

        /// <summary>
        /// 手动输入值 非公式
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <returns></returns>
        private string OnEditModeOff(object sender, CapacityButtonClickEventArgs e)
        {
            // tpString starts as the typed content, or null when e is null. CapacitySamplingOper
            // takes it by ref and may rewrite it, and both the object-cell step and the return
            // value then use the rewritten text.
            string tpString = e?.CapacityContent;
            // Both checks look at the current active cell, not at a position taken from e. A null
            // operation object counts as false, so its step is skipped.
            var value = _configOperation?.CheckCellIsCapacity(cellOper.GetCurActiveCellSign()) ?? false;
            if (value)
            {
                CapacitySamplingOper(ref tpString, null, false);
                //进行容量测算
            }
            // This test is independent of the capacity test, so a cell that is both gets the
            // capacity processing first and then the object handling with its result.
            value = _cellDataOperation?.CheckCellIsAssObject(cellOper.GetCurActiveCellSign()) ?? false;
            if (value)
            {
                //取得项目模版
                var assObject = (_curNode as ProjectTreeNode);
                //对象化数据处理
                if (assObject != null)
                    _configOperation?.HandelAssObject(tpString, assObject.TemplatePackGuid);
            }
            return tpString;
        }


        /// <summary>
        /// 检测单元格是否是容量表
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <returns></returns>
        private bool CheckCellClickHandler(object sender, CellCheckClickEventArgs e)
        {
            // Returns false when e is null or _configOperation is null.
            bool isStatus = false;
            if (e != null)
            {
                isStatus = _configOperation?.CheckCellIsCapacity(e.Pos) ?? false;
                // The check uses e.Pos, but the text cached in _capacityContent comes from the
                // active cell.
                if (isStatus)
                    _capacityContent = cellOper.GetCellString(cellOper.GetCurActiveCellSign());
            }
            return isStatus;
        }

        /// <summary>
        /// 容量测算
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ShowCapacityDialog(object sender, CapacityButtonClickEventArgs e)
        {
            if (e != null)
            {
                var capacityContent = e.CapacityContent;
                var cell = e.Pos;
                var capacityselectView = WindowsLoadManager.CreateWindow<CapacitySelectView>();
                var assObject = _curNode as ProjectTreeNode;
                // Needs either the node's own PackGuid or, for a ProjectTreeNode, its
                // TemplatePackGuid. With neither, the method returns without showing the window
                // created above.
                if (string.IsNullOrEmpty(_curNode.PackGuid) && assObject == null)
                    return;
                // The node's PackGuid wins when it is set; TemplatePackGuid is only the fallback.
                var packGuid = string.IsNullOrEmpty(_curNode.PackGuid) ? assObject.TemplatePackGuid : _curNode.PackGuid;
                var formulaList = _configOperation.GetCapacityGroupFormulas(packGuid);
                var FormulaList = new List<AssFormulaListModel>();
                // The cell note is where earlier dialog choices were stored by
                // SetCapacityCellAndNote below.
                var cellSignJson = cellOper.GetCellNote(cell);
                //判断当前单元格的备注信息是否是json格式
                if (!string.IsNullOrEmpty(cellSignJson))
                {
                    // This parse is only a validity test. If the note cannot be deserialized into
                    // List<FormulaNoteDto>, the note is erased from the cell and treated as empty,
                    // so the second parse below never sees that text.
                    try
                    {
                        Converter<List<FormulaNoteDto>>.JsonDeserialize(cellSignJson); //强制转成List<FormulaNoteDto>)
                    }
                    catch
                    {
                        cellOper.SetCellNote(cell, string.Empty);
                        cellSignJson = string.Empty;
                    }
                }
                // Every formula of the pack's capacity group starts unselected with no count;
                // saved choices are applied afterwards.
                foreach (var formuladto in formulaList)
                {
                    var assFormulaListModel = new AssFormulaListModel()
                    {
                        IsSelected = false,
                        Count = null,
                        FormulaName = formuladto.FormulaName,
                        Tag = formuladto.Tag,
                        TypeId = formuladto.TypeId
                    };
                    FormulaList.Add(assFormulaListModel);
                }
                if (!string.IsNullOrEmpty(cellSignJson))
                {
                    var cellSignFormulaList = Converter<List<FormulaNoteDto>>.JsonDeserialize(cellSignJson);
                    if (cellSignFormulaList != null && cellSignFormulaList.Count > 0)
                    {
                        foreach (var fdto in cellSignFormulaList)
                        {
                            // Saved entries are matched by Name to FormulaName, taking the first
                            // match. Entries with no matching formula are dropped, and a saved
                            // Count of 0 shows as an empty count.
                            var fm =
                                FormulaList.Where(p => p.FormulaName.Equals(fdto.Name)).FirstOrDefault();
                            if (fm != null)
                            {
                                fm.Count = fdto.Count == 0 ? null : (double?)fdto.Count;
                                fm.IsSelected = fdto.IsSelect;
                            }
                        }
                    }
                }
                capacityselectView.FormulaList = FormulaList;
                var checkResult = capacityselectView.ShowDialog();
                // Only a true dialog result writes anything; cancelling or closing leaves the
                // cell, the note and the sampling data untouched.
                if (checkResult == true)
                {
                    var checkSelectList =
                        capacityselectView.FormulaList.Where(p => p.IsSelected == true).ToList();
                    List<string> selectList = new List<string>();
                    List<FormulaNoteDto> jsonFormula = new List<FormulaNoteDto>();
                    // With one selected formula the display text leaves out the name: Count 2, Tag
                    // T gives "2栋，T". With several, each one with Count > 0 adds name, count and
                    // tag, so A (3, X) and B (0) give "A3栋，X" and B is skipped. The pieces are
                    // joined with "；" below.
                    if (checkSelectList.Count == 1)
                    {
                        //只选中一项
                        if (checkSelectList[0].Count > 0)
                            selectList.Add(string.Format("{0}栋，{1}", checkSelectList[0].Count,
                                checkSelectList[0].Tag));
                    }
                    else
                    {
                        foreach (var selectDto in checkSelectList)
                        {
                            if (selectDto.Count > 0)
                                selectList.Add(string.Format("{0}{1}栋，{2}", selectDto.FormulaName,
                                    selectDto.Count,
                                    selectDto.Tag));
                        }
                    }
                    // hasSelect is taken before the loop below deselects entries, so an item
                    // selected with a count of zero still makes it true.
                    var hasSelect = capacityselectView.FormulaList.Exists((m) => m.IsSelected);
                    foreach (var formulaListModel in capacityselectView.FormulaList)
                    {
                        // A non-null Count of zero or less clears IsSelected. A null Count
                        // compares false here, so that item keeps its selection state.
                        if (formulaListModel.Count <= 0)
                        {
                            formulaListModel.IsSelected = false;
                        }

                        //如果未选中，仍保存Count,然后组装数据
                        if (hasSelect)
                        {
                            // When anything was selected, every formula is written to the note,
                            // selected or not, so counts typed for unselected formulas come back
                            // next time. With nothing selected the list stays empty and the note
                            // becomes an empty string.
                            jsonFormula.Add(new FormulaNoteDto()
                            {
                                IsSelect = formulaListModel.IsSelected,
                                Count = formulaListModel.Count,
                                Name = formulaListModel.FormulaName,
                                Tag = formulaListModel.Tag,
                                TypeId = formulaListModel.TypeId
                            });
                        }
                    }

                    // Only selected formulas with a positive count feed the main-data or sampling
                    // fill below.
                    var S_jsonFormula =
                        capacityselectView.FormulaList.Where(p => p.IsSelected && p.Count > 0).Select(p =>
                               new FormulaNoteDto(){IsSelect = p.IsSelected,Count = p.Count,Name = p.FormulaName, Tag = p.Tag,TypeId = p.TypeId})
                            .ToList();

                    // Writes the display text into the cell and the JSON into its note in one
                    // call; the next opening of the dialog reads this note back.
                    SetCapacityCellAndNote(string.Join("；", selectList.ToArray()),
                        jsonFormula.Count <= 0 ? "" : Converter<List<FormulaNoteDto>>.JsonSerialize(jsonFormula),
                        cell);
                    // TraitId 5 fills main data through AerationConfigOper on the pack and
                    // returns; every other trait fills sampling data through _configOperation.
                    if (_curNode.TraitId == 5)
                    {
                        //农村集体
                        var op = new AerationConfigOper(cellOper.PmPack);
                        op.FillMainData(packGuid,S_jsonFormula,true);
                        return;
                    }
                    else
                    {
                        // The sampling list is stored only for a ProjectTreeNode. The sample types
                        // of the current node's DataId are deleted first and the new ones are
                        // added, so saving again replaces them instead of adding duplicates.
                        var sampList = _configOperation.FillSampling(packGuid, S_jsonFormula, true);
                        if (_curNode is ProjectTreeNode projectNode)
                        {
                            var op = new ProjectOperation(projectNode.ProjectMge);
                            op.DeleteDataSimpTypes(_curNode.DataId.ToString()); //只把当前节点的材料类型删掉
                            projectNode.ProjectMge.ProjectDataSampTypeMge.AddRange(sampList.ToArray());
                        }
                    }
                }
            }
        }
        #endregion

        #region 右键菜单操作

        /// <summary>
        /// 鼠标按下时关闭所有的弹出菜单
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PmCell_OnMouseDown(object sender, EventArgs e)
        {
            //当鼠标按下时，关闭所有的菜单
            CloseAllPopupMenu();
        }

        /// <summary>
        /// 关闭所有的弹出菜单
        /// </summary>
        private void CloseAllPopupMenu()
        {
            // Both popup menus belong to PmCellViewer, so other browser types close nothing here.
            // The ClosedAllMainSubItemMenu event below still fires in every case.
            if (_cellBrowser is PmCellViewer pmCellViewr)
            {
                pmCellViewr.CellHeaderPopupMenu.IsOpen = false;
                pmCellViewr.CellPopupMenu.IsOpen = false;
            }

            ClosedAllMainSubItemMenu?.Invoke(this, null);
        }


        /// <summary>
        /// 云端编辑模式下根据右键点击区域弹出菜单
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PmCell_OnCellRClickMenu(object sender, CellRClickEventArgs e)
        {
            // Acts only for a PmCellViewer whose ContentControl tag is in CloudEdit mode; other
            // modes and browsers leave the menus alone.
            if (_cellBrowser != null && ContentControl != null)
            {
                if (_cellBrowser is PmCellViewer)
                {
                    var cellView = _cellBrowser as PmCellViewer;
                    if (cellView != null && ContentControl != null && (ContentControl.Tag as ContentControlTag).Mode==DocumentEditMode.CloudEdit)
                    {
                        var contextMenu = cellView.DataContext as CellRightKeyViewModel;
                        // The WPF ContextMenu is cleared on each handled click, so the tab-sheet
                        // menu set in the workbook branch does not show for other areas. This
                        // happens before the null check, so a null e also clears it.
                        ContentControl.ContextMenu = null;
                        if (e == null) return;

                        //获取是正文区域鼠标右键点击
                        if (e.Section == SheetArea.SheetContent)
                        {
                            contextMenu.RowHeightVisible = true;
                            contextMenu.ColWidthVisible = true;
                            // The header-visibility menu entry receives the negation of
                            // GetHeaderVisible(), so it always offers the opposite of the current
                            // state.
                            if (contextMenu.GetHeaderVisible())
                                contextMenu.SetHeaderVisibleInRightMenu(false);
                            else
                            {
                                contextMenu.SetHeaderVisibleInRightMenu(true);
                            }
                            //菜单是否可用
                            var fileNo = cellOper.GetCurSelectedFloatFile();
                            contextMenu.EnableEditCadPic = contextMenu.GetEnableEditCAD(fileNo);
                            PopupMenuChange(cellView.CellPopupMenu);
                        }
                        else if (e.Section == SheetArea.SheetRowHeader)//获取是左侧rowheader区域鼠标右键点击
                        {
                            // Row and column headers share CellHeaderPopupMenu; only the visible
                            // size entry differs between them.
                            contextMenu.RowHeightVisible = true;
                            contextMenu.ColWidthVisible = false;
                            PopupMenuChange(cellView.CellHeaderPopupMenu);
                        }
                        else if (e.Section == SheetArea.SheetColumenHeader)//获取是列头区域鼠标右键点击
                        {
                            contextMenu.ColWidthVisible = true;
                            contextMenu.RowHeightVisible = false;
                            PopupMenuChange(cellView.CellHeaderPopupMenu);
                        }
                        else if (e.Section == SheetArea.SheetWorkBook)//获取是sheet簿区域
                        {
                            // The sheet tab area uses a different menu. Both viewer popups are
                            // closed first, then _contextMenu gets the current cellOper and its
                            // TabSheetPopupMenu is opened as the control's ContextMenu.
                            CloseAllPopupMenu();
                            _contextMenu.MCellOper = cellOper;
                            ContentControl.ContextMenu = _contextMenu.TabSheetPopupMenu;
                            if (ContentControl.ContextMenu != null)
                                ContentControl.ContextMenu.IsOpen = true;
                            return;
                        }
                        else
                        {
                            // Any other sheet area opens no menu.
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 云端编辑模式下双击sheet页签重命名
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnSheetDoubleClick(object sender, EventArgs e)
        {
            if (_cellBrowser != null && ContentControl != null)
            {
                if (_cellBrowser is PmCellViewer)
                {
                    var cellView = _cellBrowser as PmCellViewer;
                    // Renaming is offered only in CloudEdit mode, the same condition as the
                    // right-click menus.
                    if (cellView != null && ContentControl != null && (ContentControl.Tag as ContentControlTag).Mode == DocumentEditMode.CloudEdit)
                    {
                        var contextMenu = cellView.DataContext as CellRightKeyViewModel;
                        contextMenu?.DoRenameSheet();
                    }
                }
            }
        }

        /// <summary>
        /// 菜单执行状态切换
        /// </summary>
        /// <param name="menu"></param>
        private void PopupMenuChange(PopupMenu menu)
        {
            // Closing before reopening lets an already open menu move to the new mouse position
            // instead of staying where it was.
            menu.IsOpen = false;
            menu.Placement = System.Windows.Controls.Primitives.PlacementMode.MousePoint;
            menu.IsOpen = true;
        }

        #endregion

        #region 消息处理

        /// <summary>
        /// 发送编辑选中消息
        /// </summary>
        private void EditSelectedChanged()
        {
            // Only recipients registered with EditSelectedMessageToken receive this, and the
            // message carries no data.
            Messenger.Default.Send(new EditSelectedMessage(),
                Constant.MessageTokens.EditSelectedMessageToken);
        }

        /// <summary>
        /// 编辑禁用或启用
        /// </summary>
        /// <param name="isEnabled"></param>
        private void EditEnabledChanged(bool isEnabled, ICellOper cellOper, ContentControlTag tag)
        {
            // Recipients get the enabled state together with the cell operation and the document's
            // tag in one message.
            Messenger.Default.Send(
                new EditEnabledMessage()
                    {IsEnabled = isEnabled, CellOper = cellOper, Tag = tag},
                Constant.MessageTokens.EditEnabledMessageToken);
        }

        /// <summary>
        /// 禁用或启启用编制，审查，联系人，报告日期
        /// </summary>
        /// <param name="isEnabled"></param>
        private void CellTypeEnabledChanged(bool isEnabled, ContentControlTag tag)
        {
            // Sent on AuthorityBarSplitItemToken, separately from the general edit-enabled message
            // above.
            Messenger.Default.Send(
                new AuthorityBarSplitItemMessage()
                {
                    IsEnabled = isEnabled,
                    Tag = tag
                },
                Constant.MessageTokens.AuthorityBarSplitItemToken);
        }
        /// <summary>
        /// 保存云端节点信息
        /// </summary>
        /// <param name="obj"></param>
        private void SaveProjectNode(EditProjectNodeFileMessage obj)
        {
            // The message content is not read. Saving is deferred through DelayedSave, and nothing
            // happens when cellOper or its pack is null.
            cellOper?.PmPack?.DelayedSave();
        }
        #endregion

        #endregion
    }
}
