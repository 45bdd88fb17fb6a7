/*
 * Runs a find-next search over the ProjectPart rows and keeps the catalogue tree in step with the
 * grid. Each call of DoSearchCatalog does one of three things: it resets the search when the text
 * is empty, starts a new search when SearchText differs from the stored _searchValue, or continues
 * the previous search. In each case it moves the grid selection and current column to the next
 * cell that holds the text. Progress lives in fields shared between calls: the start row and
 * column, the _isLoop wrap flag, per-row lists of strings already shown, and per-level id lists
 * that stop a shared project, CldPro, section or other level from being shown twice. SearchFocus
 * selects a row and focuses its node in TreeListControl. GetCurRowCellPath and GetCellConfig look
 * up a row's template cell path and open its configuration.
 */
using DevExpress.Xpf.Grid;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using VeldeVo.ZL.Architecture.Common;
using VeldeVo.ZL.Architecture.Function;
using VeldeVo.ZL.Architecture.Model;
using VeldeVo.ZL.DBSqlite.DbContexts.Project;
using VeldeVo.ZL.DBSqlite.DbContexts.Template;
using VeldeVo.ZL.Entity;
using VeldeVo.ZL.Entity.Entities.Project;
using VeldeVo.ZL.Entity.Entities.Template;
using VeldeVo.ZL.Entity.Enum;
using VeldeVo.ZL.GARTEREL.Controls;
using VeldeVo.ZL.GARTEREL.Pack.TreeListOper;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Threading;

namespace VeldeVo.ZL.Architecture.ViewModels
{
    public partial class ArchitetureCatalogViewModel : ViewModelBase
    {
        #region 搜索相关

        #region 搜索事件
        /// <summary>
        /// Moves to the next match for SearchText and is called once per search request. It
        /// recurses to step over rows that hold nothing new and to wrap back to the first row once,
        /// so each outer call ends with a cell focused or a message shown. Matching uses
        /// string.Contains on the seven name fields, so those names are expected to be non-null and
        /// matching is case-sensitive.
        /// </summary>
        private void DoSearchCatalog()
        {
            // An empty or null SearchText clears the stored text and the search state, so the next
            // non-empty text is treated as a new search.
            if (string.IsNullOrEmpty(SearchText))
            {
                _searchValue = string.Empty;
                _listProSearched = new List<Guid>();
                _searchValues = new Dictionary<Guid, List<string>>();
                // _isLoop records that the search has already wrapped once from past the last row
                // back to the first row.
                _isLoop = false;
                _startIndex = 0;
                _startColoum = string.Empty;
                InitSearch();
            }
            else
            {
                // _searchValue is set only once a first match has been found. A new text that
                // finds nothing leaves it unchanged, so the next call with that text starts afresh
                // again instead of continuing.
                if (_searchValue != SearchText)  //第一次搜索
                {
                    InitSearch();
                    //开始搜索初始化
                    _listProSearched = new List<Guid>();
                    _searchValues = new Dictionary<Guid, List<string>>();
                    // With no selection the start index is -1, so the first row (Index 0) can
                    // match too. _startIndex and _startColoum record where the search began, so
                    // the selection can be put back once the whole catalogue has been passed.
                    int index = CurSelectItem == null ? -1 : CurSelectItem.Index;
                    _startIndex = index;
                    _startColoum = GridControl.CurrentColumn == null ? string.Empty : GridControl.CurrentColumn.FieldName;
                    // This takes the next row after the current one that contains the text in
                    // any column. The else-if chain below decides which column is focused on
                    // it.
                    Part searchPart = ProjectPart.Where(p => p.Index > index
                        && (p.ProjectName.Contains(SearchText)
                            || p.CldProName.Contains(SearchText)
                            || p.SectionName.Contains(SearchText)
                            || p.SubSectionName.Contains(SearchText)
                            || p.SubentryName.Contains(SearchText)
                            || p.SubentryPartName.Contains(SearchText)
                            || p.PartName.Contains(SearchText))).FirstOrDefault();
                    // From here the found row is selected and scrolled into view directly;
                    // SearchFocus, which also moves the tree, is used only by the repeat branch
                    // below.
                    if (searchPart != null)
                    {
                        _isLoop = false;
                        _searchValue = SearchText;
                        CurSelectItem = searchPart;
                        GridControl.View.ScrollIntoView(GridControl.View.FocusedRowHandle);
                        GridControl.Focus();
                        // The row's SearchId is added here and removed again below when a later
                        // column of the same row also holds the text. It therefore stays listed
                        // only when the focused column is the row's last match.
                        _listProSearched.Add(searchPart.SearchId);
                        // The per-row list of shown strings is created on the row's first visit.
                        // Repeat calls test it so the same text is never focused twice on one row.
                        if (!_searchValues.Keys.Contains(searchPart.SearchId))
                        {
                            _searchValues.Add(searchPart.SearchId, new List<string>());
                        }
                        // Columns are tested in a fixed order: ProjectName, CldProName,
                        // SectionName, SubSectionName, SubentryName, SubentryPartName, PartName.
                        // Only the first one that matches is focused. For example, if the text
                        // occurs in both SectionName and PartName, the section column is focused,
                        // SectionName is recorded, SectionId goes into _listSection, and the
                        // SearchId is removed again because PartName matches too.
                        if (searchPart.ProjectName.Contains(SearchText))  //搜索项目名称
                        {
                            GridControl.CurrentColumn = GridControl.Columns[UIString.U1283_ProjectNameColumn];
                            _searchValues[searchPart.SearchId].Add(searchPart.ProjectName);
                            if (searchPart.ProjectId != null)
                            {
                                // Recording the ProjectId marks this project as shown, so repeat
                                // calls skip the project column on every other row that carries
                                // the same id.
                                _listPro.Add(searchPart.ProjectId);
                            }
                            if (searchPart.CldProName.Contains(SearchText)
                                || searchPart.SectionName.Contains(SearchText)
                                || searchPart.SubSectionName.Contains(SearchText)
                                || searchPart.SubentryName.Contains(SearchText)
                                || searchPart.SubentryPartName.Contains(SearchText)
                                || searchPart.PartName.Contains(SearchText))
                            {
                                _listProSearched.Remove(searchPart.SearchId);
                            }
                        }
                        else if (searchPart.CldProName.Contains(SearchText))  //搜索楼栋名称
                        {
                            GridControl.CurrentColumn = GridControl.Columns[UIString.U1285_ModuleNameColumn];
                            _searchValues[searchPart.SearchId].Add(searchPart.CldProName);
                            if (searchPart.CldProId != null)
                            {
                                // Same pattern per level: the matched level's id is recorded so
                                // later rows sharing it fall through to their next column.
                                _listCldPro.Add(searchPart.CldProId);
                            }
                            if (searchPart.SectionName.Contains(SearchText)
                                || searchPart.SubSectionName.Contains(SearchText)
                                || searchPart.SubentryName.Contains(SearchText)
                                || searchPart.SubentryPartName.Contains(SearchText)
                                || searchPart.PartName.Contains(SearchText))
                            {
                                _listProSearched.Remove(searchPart.SearchId);
                            }
                        }
                        else if (searchPart.SectionName.Contains(SearchText))  //搜索单元名称
                        {
                            GridControl.CurrentColumn = GridControl.Columns[UIString.U1284_SectionNameColumn];
                            _searchValues[searchPart.SearchId].Add(searchPart.SectionName);
                            if (searchPart.SectionId != null)
                            {
                                _listSection.Add(searchPart.SectionId);
                            }
                            if (searchPart.SubSectionName.Contains(SearchText)
                                || searchPart.SubentryName.Contains(SearchText)
                                || searchPart.SubentryPartName.Contains(SearchText)
                                || searchPart.PartName.Contains(SearchText))
                            {
                                _listProSearched.Remove(searchPart.SearchId);
                            }
                        }
                        else if (searchPart.SubSectionName.Contains(SearchText))  //搜索子单元名称
                        {
                            GridControl.CurrentColumn = GridControl.Columns[UIString.U1286_SubSectionNameColumn];
                            _searchValues[searchPart.SearchId].Add(searchPart.SubSectionName);
                            if (searchPart.SubSectionId != null)
                            {
                                _listSubSec.Add(searchPart.SubSectionId);
                            }
                            if (searchPart.SubentryName.Contains(SearchText)
                                || searchPart.SubentryPartName.Contains(SearchText)
                                || searchPart.PartName.Contains(SearchText))
                            {
                                _listProSearched.Remove(searchPart.SearchId);
                            }
                        }
                        else if (searchPart.SubentryName.Contains(SearchText))  //搜索子目名称
                        {
                            GridControl.CurrentColumn = GridControl.Columns[UIString.U1287_SubentryNameColumn];
                            _searchValues[searchPart.SearchId].Add(searchPart.SubentryName);
                            if (searchPart.SubentryId != null)
                            {
                                _listSubentry.Add(searchPart.SubentryId);
                            }
                            if (searchPart.SubentryPartName.Contains(SearchText)
                                || searchPart.PartName.Contains(SearchText))
                            {
                                _listProSearched.Remove(searchPart.SearchId);
                            }
                        }
                        else if (searchPart.SubentryPartName.Contains(SearchText))  //搜索子目构件名称
                        {
                            GridControl.CurrentColumn = GridControl.Columns[UIString.U1288_SubentryPartNameColumn];
                            _searchValues[searchPart.SearchId].Add(searchPart.SubentryPartName);
                            if (searchPart.SubentryPartId != null)
                            {
                                _listSubprat.Add(searchPart.SubentryPartId);
                            }
                            if (searchPart.PartName.Contains(SearchText))
                            {
                                _listProSearched.Remove(searchPart.SearchId);
                            }
                        }
                        else if (searchPart.PartName.Contains(SearchText))  //搜索构件名称
                        {
                            // PartName is the last column tested, so no later column can match and
                            // the SearchId is never removed in this branch.
                            if (searchPart.PartId != null)
                            {
                                _listpart.Add(searchPart.PartId);
                            }
                            GridControl.CurrentColumn = GridControl.Columns[UIString.U1289_PartNameColumn];
                            _searchValues[searchPart.SearchId].Add(searchPart.PartName);
                        }
                    }
                    else
                    {
                        // Nothing follows the selection. The first time, the selection is cleared
                        // so the search runs again from the first row; _isLoop keeps this restart
                        // to a single pass.
                        if (!_isLoop)  //往后搜索找不到且没有循环过
                        {
                            _isLoop = true;
                            CurSelectItem = null;
                            // The recursive call enters the new-search branch again because
                            // _searchValue was not updated. With no selection it records
                            // _startIndex as -1 and searches from the first row.
                            DoSearchCatalog();
                        }
                        else //往后搜索找不到，且搜索过一次循环了
                        {
                            // Reached when the restart from the first row also finds nothing.
                            // _isLoop stays true, so a later call that again finds nothing after
                            // the selection shows this message without another restart.
                            CommonHelp.ShowConfirmBox(MessageBoxType.Warning, UIString.U1599_SearchNotResult);
                        }
                    }
                }
                else  //搜索字符串相同
                {
                    // In repeat mode the search continues after the row chosen by the previous
                    // call, or from the first row when there is none.
                    int index = CurSelectItem == null ? -1 : CurSelectItem.Index;
                    // Unlike a new search, this takes the very next row whether or not it holds
                    // the text. Rows with no new match are passed over below by selecting them and
                    // recursing, one row per level of recursion.
                    Part searchPart = ProjectPart.Where(p => p.Index > index).FirstOrDefault();
                    if (searchPart != null)  //往后有搜索内容
                    {
                        // Every visited row's SearchId is added, including rows where no column
                        // turns out to be new.
                        _listProSearched.Add(searchPart.SearchId);
                        if (!_searchValues.Keys.Contains(searchPart.SearchId))
                        {
                            _searchValues.Add(searchPart.SearchId, new List<string>());
                        }
                        // A column is shown only if three things hold: it contains the text, its
                        // level id has not been shown on any row, and its string was not already
                        // shown for this row. For example, if rows 4 and 5 share ProjectId P whose
                        // name holds the text, row 4's project column is shown. On row 5 the
                        // project test then fails and the later columns are tried instead.
                        if (searchPart.ProjectName.Contains(SearchText)
                            && !_listPro.Contains(searchPart.ProjectId)
                            && (_searchValues[searchPart.SearchId].Count <= 0 || !_searchValues[searchPart.SearchId].Contains(searchPart.ProjectName)))
                        {
                            // The column is set before SearchFocus runs, since SearchFocus reads
                            // the current column to find the tree item.
                            GridControl.CurrentColumn = GridControl.Columns[UIString.U1283_ProjectNameColumn];
                            _searchValues[searchPart.SearchId].Add(searchPart.ProjectName);
                            SearchFocus(searchPart);
                            if (searchPart.CldProName.Contains(SearchText)
                                || searchPart.SectionName.Contains(SearchText)
                                || searchPart.SubSectionName.Contains(SearchText)
                                || searchPart.SubentryName.Contains(SearchText)
                                || searchPart.SubentryPartName.Contains(SearchText)
                                || searchPart.PartName.Contains(SearchText))
                            {
                                _listProSearched.Remove(searchPart.SearchId);
                            }
                            if (searchPart.ProjectId != null)
                            {
                                // Recorded after focusing; a null ProjectId is never added, so
                                // rows without one are not skipped by this test.
                                _listPro.Add(searchPart.ProjectId);
                            }
                        }
                        else if (searchPart.CldProName.Contains(SearchText)
                            && !_listCldPro.Contains(searchPart.CldProId)
                            && (_searchValues[searchPart.SearchId].Count <= 0 || !_searchValues[searchPart.SearchId].Contains(searchPart.CldProName)))
                        {
                            GridControl.CurrentColumn = GridControl.Columns[UIString.U1285_ModuleNameColumn];
                            _searchValues[searchPart.SearchId].Add(searchPart.CldProName);
                            SearchFocus(searchPart);
                            if (searchPart.SectionName.Contains(SearchText)
                                || searchPart.SubSectionName.Contains(SearchText)
                                || searchPart.SubentryName.Contains(SearchText)
                                || searchPart.SubentryPartName.Contains(SearchText)
                                || searchPart.PartName.Contains(SearchText))
                            {
                                _listProSearched.Remove(searchPart.SearchId);
                            }
                            if (searchPart.CldProId != null)
                            {
                                _listCldPro.Add(searchPart.CldProId);
                            }
                        }
                        else if (searchPart.SectionName.Contains(SearchText)
                            && !_listSection.Contains(searchPart.SectionId)
                            && (_searchValues[searchPart.SearchId].Count <= 0 || !_searchValues[searchPart.SearchId].Contains(searchPart.SectionName)))
                        {
                            GridControl.CurrentColumn = GridControl.Columns[UIString.U1284_SectionNameColumn];
                            _searchValues[searchPart.SearchId].Add(searchPart.SectionName);
                            SearchFocus(searchPart);
                            if (searchPart.SubSectionName.Contains(SearchText)
                                || searchPart.SubentryName.Contains(SearchText)
                                || searchPart.SubentryPartName.Contains(SearchText)
                                || searchPart.PartName.Contains(SearchText))
                            {
                                _listProSearched.Remove(searchPart.SearchId);
                            }
                            if (searchPart.SectionId != null)
                            {
                                _listSection.Add(searchPart.SectionId);
                            }
                        }
                        else if (searchPart.SubSectionName.Contains(SearchText)
                            && !_listSubSec.Contains(searchPart.SubSectionId)
                            && (_searchValues[searchPart.SearchId].Count <= 0 || !_searchValues[searchPart.SearchId].Contains(searchPart.SubSectionName)))
                        {
                            GridControl.CurrentColumn = GridControl.Columns[UIString.U1286_SubSectionNameColumn];
                            _searchValues[searchPart.SearchId].Add(searchPart.SubSectionName);
                            SearchFocus(searchPart);
                            if (searchPart.SubentryName.Contains(SearchText)
                                || searchPart.SubentryPartName.Contains(SearchText)
                                || searchPart.PartName.Contains(SearchText))
                            {
                                _listProSearched.Remove(searchPart.SearchId);
                            }
                            if (searchPart.SubSectionId != null)
                            {
                                _listSubSec.Add(searchPart.SubSectionId);
                            }
                        }
                        else if (searchPart.SubentryName.Contains(SearchText)
                            && !_listSubentry.Contains(searchPart.SubentryId)
                            && (_searchValues[searchPart.SearchId].Count <= 0 || !_searchValues[searchPart.SearchId].Contains(searchPart.SubentryName)))
                        {
                            GridControl.CurrentColumn = GridControl.Columns[UIString.U1287_SubentryNameColumn];
                            _searchValues[searchPart.SearchId].Add(searchPart.SubentryName);
                            SearchFocus(searchPart);
                            if (searchPart.SubentryPartName.Contains(SearchText)
                                || searchPart.PartName.Contains(SearchText))
                            {
                                _listProSearched.Remove(searchPart.SearchId);
                            }
                            if (searchPart.SubentryId != null)
                            {
                                _listSubentry.Add(searchPart.SubentryId);
                            }
                        }
                        else if (searchPart.SubentryPartName.Contains(SearchText)
                            && !_listSubprat.Contains(searchPart.SubentryPartId)
                            && (_searchValues[searchPart.SearchId].Count <= 0 || !_searchValues[searchPart.SearchId].Contains(searchPart.SubentryPartName)))
                        {
                            GridControl.CurrentColumn = GridControl.Columns[UIString.U1288_SubentryPartNameColumn];
                            _searchValues[searchPart.SearchId].Add(searchPart.SubentryPartName);
                            SearchFocus(searchPart);
                            if (searchPart.PartName.Contains(SearchText))
                            {
                                _listProSearched.Remove(searchPart.SearchId);
                            }
                            if (searchPart.SubentryPartId != null)
                            {
                                _listSubprat.Add(searchPart.SubentryPartId);
                            }
                        }
                        else if (searchPart.PartName.Contains(SearchText)
                            && !_listpart.Contains(searchPart.PartId)
                            && (_searchValues[searchPart.SearchId].Count <= 0 || !_searchValues[searchPart.SearchId].Contains(searchPart.PartName)))
                        {
                            GridControl.CurrentColumn = GridControl.Columns[UIString.U1289_PartNameColumn];
                            _searchValues[searchPart.SearchId].Add(searchPart.PartName);
                            SearchFocus(searchPart);
                            if (searchPart.PartId != null)
                            {
                                _listpart.Add(searchPart.PartId);
                            }
                        }
                        else  //没有搜索到内容
                        {
                            if (searchPart == CurSelectItem)  //再次查询
                            {
                                DoSearchCatalog();
                                return;
                            }

                            // A row with nothing new that is not the start row becomes the
                            // selection, and the recursion tries the row after it. For example,
                            // after a match on row 3, if rows 4 to 6 hold nothing new and row 7
                            // does, one repeat call selects rows 4, 5 and 6 in turn and then
                            // focuses row 7.
                            if (searchPart != CurSelectItem && searchPart.Index != _startIndex)
                            {
                                CurSelectItem = searchPart;
                                DoSearchCatalog();
                                return;
                            }
                            else if (searchPart.Index > _startIndex)
                            {
                                if (!_isLoop)  //第一次搜索循环
                                {
                                    _isLoop = true;
                                    CurSelectItem = null;
                                    DoSearchCatalog();
                                    return;
                                }
                                else  //第二次搜索循环
                                {
                                    CurSelectItem = ProjectPart.Where(p => p.Index <= _startIndex).FirstOrDefault();
                                    SearchFocus(CurSelectItem);
                                    if (!string.IsNullOrEmpty(_startColoum))
                                    {
                                        GridControl.CurrentColumn = GridControl.Columns[_startColoum];
                                    }
                                    InitSearch();
                                    _isLoop = false;
                                    CommonHelp.ShowConfirmBox(MessageBoxType.Warning, UIString.U1600_SearchAllCatlogComplete);
                                }
                            }
                            else if (searchPart.Index == _startIndex)
                            {
                                // Arriving back at the start row with nothing new means every row
                                // has been passed. The search state is reset, the wrap flag
                                // cleared, and the completion message shown.
                                InitSearch();
                                _isLoop = false;
                                CommonHelp.ShowConfirmBox(MessageBoxType.Warning, UIString.U1600_SearchAllCatlogComplete);
                            }
                        }
                    }
                    else  //往后搜索没有内容
                    {
                        // Passing the last row wraps once: clearing the selection makes the
                        // recursive call continue from the first row, still in repeat mode because
                        // _searchValue is unchanged. Passing the end a second time ends the
                        // search, which happens when no row's Index equals _startIndex.
                        if (!_isLoop)
                        {
                            _isLoop = true;
                            CurSelectItem = null;
                            DoSearchCatalog();
                        }
                        else
                        {
                            InitSearch();
                            _isLoop = false;
                            CommonHelp.ShowConfirmBox(MessageBoxType.Warning, UIString.U1600_SearchAllCatlogComplete);
                        }
                    }

                }
            }
        }

        /// <summary>
        /// Selects a row and mirrors it in the tree. After setting CurSelectItem and bringing the
        /// grid's focused row into view, it asks GetArchitectureModel for the catalogue item behind
        /// that row at CurrColumn's field name. It then focuses that item's node in
        /// TreeListControl. Callers here set GridControl.CurrentColumn just before calling.
        /// </summary>
        private void SearchFocus(Part curPart)
        {
            CurSelectItem = curPart;
            GridControl.View.ScrollIntoView(GridControl.View.FocusedRowHandle);
            GridControl.Focus();
            ArchitectureCatalogModel arcModel = GetArchitectureModel(CurrColumn.FieldName, curPart);
            // When no catalogue item is returned, the tree is left as it was and only the grid
            // selection moves.
            if (arcModel != null)
            {
                OtherTree otherTree = new OtherTree(TreeListControl);
                // The node is found by its bound content object, so arcModel must be the same
                // instance the tree view holds.
                TreeListNode node = TreeListControl.View.GetNodeByContent(arcModel);
                otherTree.FocusNode(node, true);
            }
        }
        #endregion

        #region 搜索方法
        /// <summary>
        /// 获取模板的配置表
        /// </summary>
        private CellConfigOper GetCellConfig(string cellPath)
        {
            // The cell path is resolved against the template database file by
            // CommonHelp.GetDataPath, and each call builds a new CellConfigOper on that path.
            string dataPath = CommonHelp.GetDataPath(TemplateMge.DbFile, cellPath);
            return new CellConfigOper(dataPath);
        }

        /// <summary>
        /// Maps a catalogue row id to its template cell path in three lookups: the catalogue
        /// entity's TemplateNodeId, that node's default mapping's DataId, then that data entry's
        /// CellPath. It returns string.Empty when the row has no template node id, and it can
        /// return null when no default mapping or data entry matches.
        /// </summary>
        private string GetCurRowCellPath(string pid)
        {
            // SingleOrDefault throws if more than one catalogue entity has this id, so ids are
            // expected to be unique here.
            string tempNodeId = ProjectMge.ArchitectureCatalogMge.Entities.Where(p => p.Id == pid).Select(p => p.TemplateNodeId).SingleOrDefault();
            if (!string.IsNullOrEmpty(tempNodeId))
            {
                // FirstOrDefault takes the first of several default mappings for the node rather
                // than failing, and yields null when none is marked default.
                string dataId = TemplateMge.NodeMappeMge.Entities.Where(n => n.NodeId == tempNodeId && n.IsDefault).Select(n => n.DataId).FirstOrDefault();
                // A null dataId from the step above makes this lookup find no data entry and
                // return null.
                return TemplateMge.DataMge.Entities.Where(a => a.Id == dataId).Select(a => a.CellPath).SingleOrDefault();
            }
            return string.Empty;
        }
        #endregion
        #endregion
    }
}
