/*
 * Builds extra original-record sheets inside the open cell document and loads documents into the
 * shared content control. Once the user accepts a dialog, a background task turns the chosen rows
 * into a queue with GetOriginalData and appends template sheets through BuildOriginalSheet. It
 * then reads back what those sheets hold with GetExistsOriginInfo, overlays it with
 * IntegrationOriginalDtos and writes up to ten queue entries per page. ShowBuildOriginalView picks
 * one of two variants by the node's trait id; they differ in where the rows and header values come
 * from. LoadCell routes a file to a document browser with cell event wiring or to a generic
 * viewer.
 */
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using VeldeVo.ZL.Entity.Enum;
using VeldeVo.ZL.GARTEREL.Bussiness;
using VeldeVo.ZL.GARTEREL.Bussiness.CellDataOper;
using VeldeVo.ZL.Bussiness.Message;
using VeldeVo.ZL.GARTEREL.Document;
using VeldeVo.ZL.GARTEREL.Pack;
using VeldeVo.ZL.GARTEREL.Views;
using VeldeVo.ZL.Service;
using VeldeVo.ZL.Service.Configuration;
using VeldeVo.ZL.Service.Configuration.ConfigModel;
using VeldeVo.ZL.Service.Configuration.UserConfigService;
using VeldeVo.ZL.Service.Model;
using VeldeVo.ZL.Service.TreeListOper;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using System.Windows;
using VeldeVo.ZL.Bussiness.ConfigOper;
using VeldeVo.ZL.Bussiness.CellDataOper;
using VeldeVo.ZL.Core.Log;
using VeldeVo.ZL.Core;
using VeldeVo.ZL.Cell.WinCell.Base;
using VeldeVo.ZL.Library.IO;
using VeldeVo.ZL.GARTEREL.Controls.CommonControls.DXSplashScreen;
using System.Data.OleDb;
using VeldeVo.ZL.Library.CommonParam;
using VeldeVo.ZL.Cell.WinCell;
using VeldeVo.ZL.Bussiness;
using VeldeVo.ZL.Objects.Convert;
using VeldeVo.ZL.DBSqlite.DbContexts.Project;
using System.IO;
using DeepCopier;
using DevExpress.Xpf.Ribbon;
using DevExpress.Xpf.Layout;
using UserConfigService = VeldeVo.ZL.Service.Configuration.UserConfigService;

namespace VeldeVo.ZL.GARTEREL.ViewModels
{
    /// <summary>
    /// 文档视图模型
    /// </summary>
    public partial class DocumentViewModel : ViewModelBase, IMessageRegistor
    {
        #region 修改续接表报审表功能所需新增代码

        #region 获取续接表或者报审表存在的数据
        /// <summary>
        /// 获取续接表或者报审表存在的数据
        /// </summary>
        /// <param name="startSheet"></param>
        /// <param name="pageCount"></param>
        /// <param name="startRow"></param>
        /// <param name="endRow"></param>
        /// <param name="originalColNum"></param>
        /// <param name="originalColCheckPro"></param>
        /// <param name="originalColCheckPosition"></param>
        /// <param name="originalColRecord"></param>
        /// <param name="originalColRemarks"></param>
        /// <returns></returns>
        private List<BuildOriginalViewDto> GetExistsOriginInfo(
            int startSheet, int pageCount, int startRow, int endRow, 
            int originalColNum, int originalColCheckPro, 
            int originalColCheckPosition, int originalColRecord, int originalColRemarks)
        {
            // The result holds one entry per scanned row whose record cell passes IsRangeCellCol,
            // plus ten entries for each row that fails it. For example, two pages of rows 5..9
            // with one failing row give 9 + 10 = 19 entries. Rows are visited page by page and top
            // to bottom, so entries keep sheet order, which IntegrationOriginalDtos relies on when
            // it pairs entries by position.
            List<BuildOriginalViewDto> list = new List<BuildOriginalViewDto>();
            // Pages are consecutive sheets counted from startSheet: with startSheet 2 and
            // pageCount 3 the sheets read are 2, 3 and 4, each from startRow to endRow inclusive.
            // A pageCount of zero or less returns an empty list, and so does a startRow greater
            // than endRow.
            for (int p = 0; p < pageCount; p++)
            {
                for (int i = startRow; i <= endRow; i++)
                {
                    // Each CellSign takes column, row and sheet in that order, the same order used
                    // when the record column is shifted by j below. The five signs address the
                    // same row in five columns of the current page's sheet.
                    CellSign orignalCriteron = new CellSign(originalColNum, i, startSheet + p);
                    CellSign orignalProName = new CellSign(originalColCheckPro, i, startSheet + p);
                    CellSign orignalPos = new CellSign(originalColCheckPosition, i, startSheet + p);
                    CellSign orignalRecord = new CellSign(originalColRecord, i, startSheet + p);
                    CellSign orignalRemarks = new CellSign(originalColRemarks, i, startSheet + p);
                    // The decision looks only at the record column of this row. When
                    // IsRangeCellCol holds, the row becomes one entry; otherwise it is expanded
                    // into ten entries read from ten adjacent record columns.
                    if (cellOper.IsRangeCellCol(new CellSign(originalColRecord, i, startSheet + p)))
                    {
                        // OriginalMarkCriterion comes from the note attached to the criterion
                        // cell, while OriginalCriterion is that cell's text.
                        // IntegrationOriginalDtos later groups and matches entries by the note
                        // value.
                        BuildOriginalViewDto dto = new BuildOriginalViewDto
                        {
                            OriginalMarkCriterion = cellOper.GetCellNote(orignalCriteron),
                            OriginalCriterion = cellOper.GetCellString(orignalCriteron),
                            OriginalColRecord = cellOper.GetCellString(orignalRecord),
                            OriginalColRemarks = cellOper.GetCellString(orignalRemarks),
                            OriginalProName = cellOper.GetCellString(orignalProName),
                            OriginalSelectPositionContents = cellOper.GetCellString(orignalPos),
                        };
                        list.Add(dto);

                    }
                    else  //代表本行为多记录,需要拆分
                    {
                        // The position cell text is split on commas so that each expanded entry
                        // can take one piece. An empty cell splits into a single empty piece, so
                        // only the first expanded entry receives it.
                        string[] records = cellOper.GetCellString(orignalPos).Split(',');
                        string criterion = cellOper.GetCellString(orignalCriteron);
                        string judgeModel = cellOper.GetCellNote(orignalCriteron);
                        string proName = cellOper.GetCellString(orignalProName);
                        string remarks = cellOper.GetCellString(orignalRemarks);
                        // Exactly ten entries are produced however many comma pieces exist. With
                        // position text "a,b,c", entries 0..2 get a, b and c as
                        // OriginalSelectPositionContents, entries 3..9 keep the dto default, and
                        // pieces past the tenth are dropped. Record names are read from columns
                        // record+0 through record+9 of the same row and sheet, while criterion,
                        // note, project name and remarks are shared by all ten.
                        for (int j = 0; j < 10; j++)
                        {
                            string recordName = cellOper.GetCellString(new CellSign(orignalRecord.Col + j, orignalRecord.Row,
                             orignalRecord.Sheet));
                            BuildOriginalViewDto dto = new BuildOriginalViewDto
                            {
                                OriginalMarkCriterion = judgeModel,
                                OriginalProName = proName,
                                OriginalColRemarks = remarks,
                                OriginalCriterion = criterion,
                                OriginalColRecord = recordName,
                            };
                            if (j < records.Length)
                            {
                                dto.OriginalSelectPositionContents = records[j];
                            }
                            list.Add(dto);
                        }
                    }
                    
                }

            }
            return list;
        }
        #endregion
        #region 整合报审表或者续接表数据
        /// <summary>
        /// 整合报审表或者续接表数据
        /// </summary>
        /// <param name="list"></param>
        /// <param name="oldlist"></param>
        private void IntegrationOriginalDtos(List<BuildOriginalViewDto> list, List<BuildOriginalViewDto> oldlist)
        {
            // Old entries are grouped by OriginalMarkCriterion in their original order, so the
            // i-th old entry of a key is paired with the i-th new entry of that key. A null
            // OriginalMarkCriterion in oldlist makes the key lookup throw, because Dictionary keys
            // cannot be null.
            Dictionary<string, List<BuildOriginalViewDto>> oDic = new Dictionary<string, List<BuildOriginalViewDto>>();
            foreach (var item in oldlist)
            {
                if (oDic.Keys.Contains(item.OriginalMarkCriterion))
                {
                    oDic[item.OriginalMarkCriterion].Add(item);
                }
                else
                {
                    oDic.Add(item.OriginalMarkCriterion, new List<BuildOriginalViewDto>() { item });
                }
            }

            // Only keys that appear in oldlist are visited, so new entries whose key has no old
            // counterpart keep their values. The copy count is the smaller of the two group sizes.
            // With 3 new and 5 old entries under key K, old 0..2 are copied onto new 0..2 and old
            // 3 and 4 are ignored; with 5 new and 3 old, new 3 and 4 stay unchanged.
            foreach (var key in oDic.Keys)
            {
                // FindAll keeps the order of list, so pairing follows the order in which the
                // callers built their entries.
                List<BuildOriginalViewDto> filterItems = list.FindAll(o => o.OriginalMarkCriterion == key);
                int count = filterItems.Count;
                if (count > oDic[key].Count)
                {
                    count = oDic[key].Count;
                }
                for (int i = 0; i < count; i++)
                {
                    // The five text fields are overwritten in place on the objects held by list,
                    // so every reference to those objects sees the new values; nothing is
                    // returned. OriginalMarkCriterion is not copied because it already matches.
                    // Fields such as GBExpress, AssConfigId or IsCountProjecs keep their values.
                    filterItems[i].OriginalColRecord = oDic[key][i].OriginalColRecord;
                    filterItems[i].OriginalColRemarks = oDic[key][i].OriginalColRemarks;
                    filterItems[i].OriginalCriterion = oDic[key][i].OriginalCriterion;
                    filterItems[i].OriginalProName = oDic[key][i].OriginalProName;
                    filterItems[i].OriginalSelectPositionContents = oDic[key][i].OriginalSelectPositionContents;
                }
            }
        }
        #endregion
        #region 新建续接表模板信息
        /// <summary>
        /// 新建续接表模板信息 
        /// </summary>
        /// <param name="tCellOper">模板Cell实例</param>
        /// <param name="dbFile">临时工程</param>
        /// <param name="pageCount">原始记录表页数</param>
        /// <param name="multipleAcceptItem">合并方式 1为是，0为否</param>
        /// <param name="cellPosition">批准人名单</param>
        /// <param name="startRow">起始行</param>
        /// <param name="endRow">结束行</param>
        /// <returns>返回是否成功</returns>
        private bool BuildOriginalSheet(ICellOper tCellOper, string dbFile, 
            int pageCount, int multipleAcceptItem, CellSign cellPosition, int startRow, int endRow)
        {
            // The sheet-0 label and the optional splits are applied to the template before
            // SaveAsFile, because the saved temp file is what AddOriginalSheet receives; any
            // change made to tCellOper after saving would not reach the document.
            tCellOper.DoSetSheetLabel(0, "(续页用)");
            bool result = false;
            string newFileTempPath = Functions.CreateTempCellPath(dbFile);
            // Cells are split only when multipleAcceptItem is 1. The splits happen in column
            // cellPosition.Col on sheet 0, once for each row from startRow to endRow inclusive;
            // startRow 5 and endRow 14 give ten CellSplitCell calls.
            if (multipleAcceptItem == 1)
            {
                //合并
                for (int i = startRow; i <= endRow; i++)
                {
                    tCellOper.CellSplitCell(cellPosition.Col, i, 0);
                }
            }
            tCellOper.SaveAsFile(newFileTempPath);
            // The document's own cellOper receives the saved template path together with
            // pageCount, and its boolean result becomes the return value. The template is then
            // closed and the temp file deleted whichever way the call went.
            if (cellOper.AddOriginalSheet(newFileTempPath, pageCount))
            {
                result = true;
            }
            else
            {
                result = false;
            }
            tCellOper.CloseFile();
            Functions.DeleteTempFile(newFileTempPath);
            return result;
        }
        #endregion
        #region 获取公标判据式
        /// <summary>
        /// 获取公标判据式
        /// </summary>
        /// <param name="express"></param>
        /// <returns></returns>
        private string GetGBExpress(string express)
        {
            // Returns the text before the first semicolon, or the whole string when there is none:
            // "a;b" gives "a", "a" gives "a" and ";b" gives an empty string. Null or empty input
            // returns string.Empty without calling Split. GetOriginalData treats an empty result
            // as marking a word item.
            string result = string.Empty;
            if (!string.IsNullOrEmpty(express))
            {
                result = express.Split(';')[0];
            }
            return result;
        }
        #endregion
        #region 获取用于显示的原始记录数据
        /// <summary>
        /// 获取用于显示的原始记录数据
        /// </summary>
        /// <param name="listNewsOriginal"></param>
        /// <param name="multipleAcceptItem">是否合并</param>
        /// <returns></returns>
        public Queue<BuildOriginalViewDto> GetOriginalData(List<BuildOriginalViewDto> listNewsOriginal, int multipleAcceptItem)
        {
            // The page writers dequeue entries in order, up to ten per page, so queue order
            // becomes row order on the sheets. With any multipleAcceptItem other than 1, the input
            // items themselves are queued in order, without copying or grouping.
            Queue<BuildOriginalViewDto> result = new Queue<BuildOriginalViewDto>();
            if (multipleAcceptItem == 1)
            {
                // dtoTemp is the group being built, contens collects its non-blank position texts,
                // and curRow counts the items taken into the group. indexRow counts the items seen
                // so far and is used to detect the last item.
                BuildOriginalViewDto dtoTemp = null;
                List<string> contens = new List<string>();
                int curRow = 0;
                int indexRow = 0;
                // Example with multipleAcceptItem 1 and four items whose AssConfigId is A, A, A,
                // B, all with GBExpress "g;h". The first three form one non-word group with three
                // records, closed with CurRowCount 3 when the B item arrives. B opens a second
                // group, which the last-item check queues with CurRowCount 1, so the queue holds
                // two entries.
                foreach (var item in listNewsOriginal)
                {
                    indexRow++;
                    //处理特殊情况，必有项集合项均为大项身份，需要整合成一条记录
                    if (dtoTemp != null)
                    {
                        // The open group is closed before the current item is handled when the
                        // item carries a different AssConfigId. It is also closed when the group
                        // has IsCountProjecs false and a null or empty GBExpress. By that second
                        // rule each such item becomes its own entry with CurRowCount 1.
                        if (dtoTemp.AssConfigId != item.AssConfigId)
                        {
                            //走进这里面的是编制了多个集合项
                            dtoTemp.SelectPositionContents = contens.ExpandAndToString(";");
                            dtoTemp.CurRowCount = curRow;
                            result.Enqueue(dtoTemp);
                            dtoTemp = null;
                            curRow = 0;
                            contens = new List<string>();
                        }
                        else if (!dtoTemp.IsCountProjecs && string.IsNullOrEmpty(dtoTemp.GBExpress))
                        {
                            // Closing a group joins contens with ExpandAndToString using ";" into
                            // SelectPositionContents and records the number of items taken as
                            // CurRowCount. It then resets dtoTemp, curRow and contens so the
                            // current item opens a fresh group.
                            dtoTemp.SelectPositionContents = contens.ExpandAndToString(";");
                            dtoTemp.CurRowCount = curRow;
                            result.Enqueue(dtoTemp);
                            dtoTemp = null;
                            curRow = 0;
                            contens = new List<string>();
                        }

                    }
                    #region 计算，构建记录信息和是否合并行
                    if (dtoTemp == null)
                    {
                        // The group head is a deep copy made with Copier.Copy, so later changes to
                        // OriginalRecords, SelectPositionContents, IsWordItem or CurRowCount do
                        // not touch the input item. Later items in the group add only their
                        // position text and, for non-word groups, their record.
                        dtoTemp = Copier.Copy<BuildOriginalViewDto>(item);
                        // Trim is called before the emptiness test, so every item must have a
                        // non-null SelectPositionContents. Blank or whitespace-only texts are left
                        // out of contens and so do not appear in the joined result.
                        if (!string.IsNullOrEmpty(item.SelectPositionContents.Trim()))
                        {
                            contens.Add(item.SelectPositionContents);
                        }
                        dtoTemp.OriginalRecords = new List<string>();
                        // IsWordItem is true when GBExpress is null, empty or begins with a
                        // semicolon. Word groups keep only the head's record and are never split
                        // at ten items; non-word groups collect one record per item.
                        if (!string.IsNullOrEmpty(GetGBExpress(dtoTemp.GBExpress)))
                        {
                            //变量分公标排序、集合排序、必有项序号3种模式排序
                            dtoTemp.IsWordItem = false;
                        }
                        else
                        {
                            //分词项
                            dtoTemp.IsWordItem = true;
                        }
                        dtoTemp.OriginalRecords.Add(item.OriginalColRecord);
                    }
                    else
                    {
                        //填充值
                        if (!string.IsNullOrEmpty(item.SelectPositionContents.Trim()))
                        {
                            contens.Add(item.SelectPositionContents);
                        }
                        // A word group that stays open, because its head is a count project, still
                        // gathers position text from later items but does not take their records.
                        if (!dtoTemp.IsWordItem)
                        {
                            dtoTemp.OriginalRecords.Add(item.OriginalColRecord);
                        }
                    }
                    // curRow counts items in the group, not sheet rows. A non-word group is closed
                    // as soon as it holds ten items, with CurRowCount 10. For example, 23 non-word
                    // items of one AssConfigId give groups of 10, 10 and 3, because the item after
                    // a close always opens a new group.
                    curRow++;
                    //超出10行
                    if (!dtoTemp.IsWordItem && curRow >= 10)
                    {
                        dtoTemp.SelectPositionContents = contens.ExpandAndToString(";");
                        dtoTemp.CurRowCount = 10;
                        result.Enqueue(dtoTemp);
                        dtoTemp = null;
                        curRow = 0;
                        contens = new List<string>();
                    }
                    // After the last item, any open group is queued. When the ten-item close above
                    // already handled the last item, dtoTemp is null and nothing is queued twice.
                    // An empty input list leaves the queue empty.
                    if ((indexRow) == listNewsOriginal.Count && dtoTemp != null)
                    {
                        dtoTemp.SelectPositionContents = contens.ExpandAndToString(";");
                        dtoTemp.CurRowCount = curRow;
                        result.Enqueue(dtoTemp);
                    }
                    #endregion
                }
            }
            else
            {
                //直接合并原始记录数据
                foreach (var item in listNewsOriginal)
                {
                    // Without merging, the same objects from listNewsOriginal are queued, so their
                    // IsWordItem and CurRowCount stay as the caller set them.
                    result.Enqueue(item);
                }
            }
            return result;
        }
        #endregion
        #region 显示续接表添加界面
        /// <summary>
        /// 显示续接表添加界面
        /// </summary>
        /// <param name="msg"></param>
        private void ShowBuildOriginalView(OriginalMessage msg)
        {
            // PmPack receives the ProjectMge of the message's node before either variant runs, so
            // both variants start with it in place.
            int traitId = _curNode.TraitId;
            cellOper.PmPack.ProjectMge = msg.CurNode.ProjectMge;
            // A trait id of 5 sends the message to ShowAerationBuildOriginalView and returns;
            // every other value uses ShowOriginalBuildOriginalView.
            if (traitId == 5)  //通风遵循不同的构建数据
            {
                ShowAerationBuildOriginalView(msg);
                return;
            }
            ShowOriginalBuildOriginalView(msg);
        }
        #endregion
        #region 显示通风续接表{#修改报审表续接表功能}
        /// <summary>
        /// 显示通风续接表{#修改报审表续接表功能}
        /// </summary>
        /// <param name="msg"></param>
        private void ShowAerationBuildOriginalView(OriginalMessage msg)
        {
            var frm = WindowsLoadManager.CreateWindow<BuildOriginalView>();
            int showJudegeStatue = 0;
            int multipleAcceptItem = 0;
            // multipleAcceptItem is 1 only when InspectPartRow is Normal. showJudegeStatue is 0
            // only for the Mark display, and the data call receives it as the boolean
            // showJudegeStatue == 0.
            multipleAcceptItem = UserConfigService.TableConfigService.Current.Config.InspectPartRow == QualityInspect.Normal ? 1 : 0;
            showJudegeStatue = UserConfigService.TableConfigService.Current.Config.ProjectInspectDisplay == QualityInspect.Mark ? 0 : 1;
            var currentNode = _curNode as ProjectTreeNode;
            // The node's own PackGuid is used when present; otherwise the TemplatePackGuid of the
            // node seen as a ProjectTreeNode is used. A node with an empty PackGuid must therefore
            // be a ProjectTreeNode, or currentNode is null at this point.
            string packGuid = string.IsNullOrEmpty(_curNode.PackGuid) ? currentNode.TemplatePackGuid : _curNode.PackGuid;
            var vDtos = _cellDataOperation.GetAerationBuildInfos(packGuid, showJudegeStatue == 0);
            List<BuildOriginalViewDto> viewDtos = new List<BuildOriginalViewDto>();
            // If reading buildOriginalViewDtos throws, the exception is logged as fatal, a confirm
            // box is shown and the method returns before the dialog is shown.
            try
            {
                viewDtos = vDtos.buildOriginalViewDtos;
            }
            catch (Exception ex)
            {
                PmLogFactory.Instance.Fatal(ex.Message, ex);
                PmShowBox.ShowConfirmBox(VeldeVo.ZL.Entity.Enum.MessageBoxType.ConfirmBox,"验证原表中单元格数据失败,有些功能将失效!");
                return;
            }
            var projectOperation = new ProjectOperation(msg.CurNode.ProjectMge);
            // Position types are looked up by the node's DataId as a string and handed to the
            // dialog together with the row list.
            var positionTypes = projectOperation.GetPositionTypes(msg.CurNode.DataId.ToString());
            ObservableCollection<BuildOriginalViewDto> objs = new ObservableCollection<BuildOriginalViewDto>();
            // The dialog receives new dto objects that carry only the fields listed here, so
            // changes made to OriginalList items do not reach the objects in viewDtos. The
            // Original* fields are not carried into these copies.
            foreach (var item in viewDtos)
            {
                objs.Add(new BuildOriginalViewDto()
                {
                    ActCellColoum = item.ActCellColoum,
                    ActOffset = item.ActOffset,
                    ActCellRow = item.ActCellRow,
                    ActSheet = item.ActSheet,
                    AssConfigId = item.AssConfigId,
                    AllowOffset = item.AllowOffset,
                    IsAllowModify = item.IsAllowModify,
                    Criterion = item.Criterion,
                    GBExpress = item.GBExpress,
                    IsSelected = item.IsSelected,
                    MinOffset = item.MinOffset,
                    IsCountProjecs = item.IsCountProjecs,
                    PositionContents = item.PositionContents,
                    ProjectName = item.ProjectName,
                    SelectPositionContents = item.SelectPositionContents,
                    TypeName = item.TypeName,
                    JudgeModel = item.JudgeModel
                });
            }
            // All view-model inputs and the View back-reference are set before InitValidate, and
            // InitValidate runs before ShowDialog. Only a true dialog result goes on to the build;
            // cancel or close ends the method.
            var posDatas = _cellDataOperation.GetPositionCellSign();
            frm.ViewModel.PositionInfo = posDatas;
            frm.ViewModel.OriginalList = objs;
            frm.ViewModel.PositionTypes = positionTypes;
            frm.ViewModel.View = frm;
            frm.InitValidate();
            if (frm.ShowDialog() == true)
            {
                // The build runs on a thread-pool task, so this method returns before any sheet is
                // written. The message boxes and WaitingView calls further down are made from
                // inside that task.
                System.Threading.Tasks.Task.Factory.StartNew(() =>
                {
                    // Only multipleAcceptItem 1 does any work; with the other setting the task
                    // ends at once and the document is left as it was.
                    if (multipleAcceptItem == 1)
                    {
                        //需要合并评定项，最坏情况也是以每10个分行显示，也是最麻烦的情况。
                        //创建续接表，返回续接表Sheet

                        var listNewsOriginal = GetOriginalData(vDtos.buildOriginalViewDtos, multipleAcceptItem);
                        //模板数据
                        var tempPacket = cellOper.PmPack;
                        //构建单位名称、密封区域、页码 执行单位，建设单位等
                        var newOriginal = tempPacket.ViewData(vDtos.originalViewDto, -1);
                        //构建基本信息（表名/构件编号等等）
                        string buildBaseInfoPath = Functions.CreateTempCellPath(msg.CurNode.DbFile);
                        // The current document is saved to a temp path derived from the node's
                        // DbFile, and that file is passed to AddOriginalSheet with a count of 1.
                        // Base-info integration and all page building run only when that call
                        // succeeds. The queue was already built from buildOriginalViewDtos before
                        // this point.
                        cellOper.SaveAsFile(buildBaseInfoPath);
                        if (cellOper.AddOriginalSheet(buildBaseInfoPath, 1))
                        {
                            // The info start sheet is made active before
                            // IntegrationBuildBaseInfo(true) runs; a false result skips to the
                            // failure box at the end of this block.
                            var buildInfoStartSheet = cellOper.PmPack.InfoStartSheet;
                            cellOper.PmPack.SetActiveSheet(buildInfoStartSheet);
                            bool result = newOriginal.IntegrationBuildBaseInfo(true);                            
                            if (result)
                            {
                                //获取模板的信息并得到原始记录sheet数量
                                cellOper.PmPack.UpdataCellPack();
                                var pageCount = 0;
                                // UpdataCellPack runs before OriginalRecordPage is read. With
                                // OriginalRecordPage 0 one page is used; otherwise pages =
                                // ceil(items / (OriginalRecordPage × 10)). So 23 items give 3
                                // pages when OriginalRecordPage is 1 and 2 pages when it is 2, and
                                // the 10.0 keeps the division in floating point so Ceiling can
                                // round up.
                                if (cellOper.PmPack.OriginalRecordPage == 0)
                                {
                                    pageCount = 1;
                                }
                                else
                                {
                                    int opage = (int)Math.Ceiling(vDtos.buildOriginalViewDtos.Count / (cellOper.PmPack.OriginalRecordPage * 10.0));
                                    pageCount = opage;
                                }
                                // newOriginal is the template handed to BuildOriginalSheet with
                                // the page count. The split column comes from the document
                                // PmPack's hand-in sign position, and the row range from its start
                                // and end row indexes.
                                bool r = BuildOriginalSheet(newOriginal,
                                   msg.CurNode.DbFile, pageCount, multipleAcceptItem, cellOper.PmPack.COriginCellPositionHandinPeopleSign, cellOper.PmPack.COriginCellPositionStartRowIndex,
                                   cellOper.PmPack.COriginCellPositionEndRowIndex);
                                if (!r)
                                {
                                    PmShowBox.ShowConfirmBox(VeldeVo.ZL.Entity.Enum.MessageBoxType.ConfirmBox,"构建报验单失败,请联系作者解决!");
                                    return;
                                }
                                else
                                {
                                    // Pages are written from sheet 2, and GetExistsOriginInfo
                                    // reads back those same sheets, so page p is sheet 2 + p in
                                    // both places. IntegrationOriginalDtos then overlays what was
                                    // found onto buildOriginalViewDtos by OriginalMarkCriterion.
                                    int startSheet = 2;
                                    var existsList = GetExistsOriginInfo(startSheet, pageCount,
                                        newOriginal.COriginCellPositionStartRowIndex, newOriginal.COriginCellPositionEndRowIndex,
                                        newOriginal.COriginCellNumColumn, newOriginal.COriginCellProColumn,
                                        newOriginal.COriginCellPositionColumn, newOriginal.COriginCellRecordColumn,
                                        newOriginal.COriginCellRemarksColumn);
                                    IntegrationOriginalDtos(vDtos.buildOriginalViewDtos, existsList);
                                    //插入原始记录数据
                                    for (int p = 0; p < pageCount; p++)
                                    {
                                        #region 写入数据
                                        // SheetIndex is set before any row of the page is written,
                                        // so page 0 lands on sheet 2 and page 1 on sheet 3. rowEnd
                                        // starts at 0 and changes only when an entry is dequeued.
                                        newOriginal.PmPack.SheetIndex = startSheet + p;
                                        int rowStart = newOriginal.COriginCellPositionStartRowIndex;
                                        int rowEnd = 0;
                                        for (int i = 0; i < 10; i++)
                                        {
                                            // Each page dequeues up to 10 entries and stops early
                                            // once the queue from GetOriginalData is empty. The
                                            // count of merged groups can be smaller than the raw
                                            // item count that pageCount was computed from.
                                            if (listNewsOriginal.Count == 0)
                                            {
                                                break;
                                            }
                                            // Each dequeued entry is one group from
                                            // GetOriginalData and fills one sheet row: entry i
                                            // goes to the start row plus i.
                                            var item = listNewsOriginal.Dequeue();
                                            rowEnd = newOriginal.COriginCellPositionStartRowIndex + i;
                                            // Word items go through all six writers, including
                                            // InsertIsEvaluateInfo. Non-word items write mark,
                                            // subitem, criterion, position and remark only on a
                                            // page's first row. Every non-word row also adds its
                                            // record through InsertContinueOriginalMarkInfo.
                                            if (item.IsWordItem) //直接写入数据
                                            {

                                                newOriginal.InsertOriginalMarkInfo(newOriginal.COriginCellNumColumn, rowEnd, item.OriginalMarkCriterion);
                                                newOriginal.InsertDataSubitem(newOriginal.COriginCellProColumn, rowEnd, item.OriginalProName);
                                                newOriginal.InsertOriginalCriteriaInfo(newOriginal.COriginCellPositionColumn, rowEnd, item.OriginalCriterion);
                                                newOriginal.InsertPositionInfo(newOriginal.COriginCellPositionColumn, newOriginal.COriginCellRecordColumn, rowEnd, item.OriginalSelectPositionContents, item.OriginalColRecord, true);
                                                newOriginal.InsertIsEvaluateInfo(newOriginal.COriginCellPositionColumn, rowEnd, item.IsCountProjecs, item.GBExpress, item.CurValue, (TreeNode)msg.CurNode);
                                                newOriginal.InsertRemarkInfo(newOriginal.COriginCellRemarksColumn, rowEnd, item.OriginalColRemarks);

                                            }
                                            else
                                            {

                                                if (i == 0)  //当为第n张数据的时候，续接表的一行合并需要赋值
                                                {
                                                    newOriginal.InsertOriginalMarkInfo(newOriginal.COriginCellNumColumn, rowEnd, item.OriginalMarkCriterion);                                                   
                                                    newOriginal.InsertDataSubitem(newOriginal.COriginCellProColumn, rowEnd, item.OriginalProName);
                                                    newOriginal.InsertOriginalCriteriaInfo(newOriginal.COriginCellPositionColumn, rowEnd, item.OriginalCriterion);
                                                    newOriginal.InsertPositionInfo(newOriginal.COriginCellPositionColumn, newOriginal.COriginCellRecordColumn, rowEnd, item.OriginalSelectPositionContents, item.OriginalColRecord, true);
                                                    newOriginal.InsertRemarkInfo(newOriginal.COriginCellRemarksColumn, rowEnd, item.OriginalColRemarks);
                                                }
                                                if (!item.IsWordItem)  //派生项添加创
                                                {
                                                    newOriginal.InsertContinueOriginalMarkInfo(newOriginal.COriginCellNumColumn, newOriginal.COriginCellProColumn, rowEnd, item.OriginalColRecord);
                                                }
                                                
                                            }
                                        }
                                        //合并项的时候，合并的行数
                                        int t = rowEnd - rowStart;
                                        // t counts the filled rows after the first. With four
                                        // entries on a page, rows start..start+3 are merged in
                                        // both the number column and the project column. A single
                                        // entry gives t = 0, and a page reached with an empty
                                        // queue leaves rowEnd at 0 so t is negative; in neither
                                        // case is anything merged.
                                        if (t > 0)
                                        {
                                            //合并表号
                                            newOriginal.MergeCell(newOriginal.COriginCellNumColumn, rowStart, newOriginal.COriginCellNumColumn, rowEnd);
                                            //合并条款名称
                                            newOriginal.MergeCell(newOriginal.COriginCellProColumn, rowStart, newOriginal.COriginCellProColumn, rowEnd);
                                        }
                                        #endregion
                                    }

                                    // When the hand-in sign position is set, it is parsed into a
                                    // cell position and filled with the second name returned by
                                    // GetProjectMemberName for the node's project. Fewer than two
                                    // names leave that cell as it is.
                                    if (!string.IsNullOrEmpty(newOriginal.COriginCellPositionHandinPeopleSign))
                                    {
                                        CellSign cellSign = CellHelper.GetCellPos(newOriginal.COriginCellPositionHandinPeopleSign);
                                        var names = newOriginal.PmPack.GetProjectMemberName(15, msg.CurNode.ProjectId.ToString());
                                        if (names.Count >= 2)
                                        {
                                            string unitName = names[1];
                                            newOriginal.CellSetString(cellSign.Col, cellSign.Row, unitName);
                                        }
                                    }
                                    // After the pages are written, SheetIndex moves to the sheet
                                    // after OriginStartSheet, and the header writes below run with
                                    // that index in place.
                                    newOriginal.PmPack.SheetIndex = newOriginal.PmPack.OriginStartSheet + 1;
                                    CellSign orignalPos = new CellSign(newOriginal.COriginCellPositionColumn, newOriginal.COriginCellPositionStartRowIndex, newOriginal.PmPack.SheetIndex);
                                    CellSign orignalRecord = new CellSign(newOriginal.COriginCellRecordColumn, newOriginal.COriginCellPositionStartRowIndex, newOriginal.PmPack.SheetIndex);
                                    CellSign orignalRemarks = new CellSign(newOriginal.COriginCellRemarksColumn, newOriginal.COriginCellPositionStartRowIndex, newOriginal.PmPack.SheetIndex);
                                    if (multipleAcceptItem == 1)
                                    {
                                        //第二张记录表
                                        orignalPos = new CellSign(newOriginal.COriginCellPositionColumn, newOriginal.COriginCellPositionStartRowIndex, newOriginal.PmPack.SheetIndex + 1);
                                        orignalRecord = new CellSign(newOriginal.COriginCellRecordColumn, newOriginal.COriginCellPositionStartRowIndex, newOriginal.PmPack.SheetIndex + 1);
                                        orignalRemarks = new CellSign(newOriginal.COriginCellRemarksColumn, newOriginal.COriginCellPositionStartRowIndex, newOriginal.PmPack.SheetIndex + 1);
                                    }

                                    //工程名称
                                    newOriginal.PmPack.CellSetValue(vDtos.originalViewDto.SheetColIndex, vDtos.originalViewDto.ProjectRow, vDtos.originalViewDto.ProjectName);
                                    //委托文号
                                    newOriginal.PmPack.CellSetValue(vDtos.originalViewDto.SheetColIndex, vDtos.originalViewDto.ConsignNumRow, vDtos.originalViewDto.ConsignNum);
                                    //混凝土强度
                                    newOriginal.PmPack.CellSetValue(vDtos.originalViewDto.SheetColIndex, vDtos.originalViewDto.ConcreteRow, vDtos.originalViewDto.ConcreteStrength);
                                    //工程部位
                                    newOriginal.PmPack.CellSetValue(vDtos.originalViewDto.SheetColIndex, vDtos.originalViewDto.ProjectPartRow, vDtos.originalViewDto.ProjectPart);
                                    //检验批容量
                                    newOriginal.PmPack.CellSetValue(vDtos.originalViewDto.SheetColIndex, vDtos.originalViewDto.ProjectInspectRow, vDtos.originalViewDto.ProjectInspect);
                                    //使用仪器
                                    newOriginal.PmPack.CellSetValue(vDtos.originalViewDto.SheetColIndex, vDtos.originalViewDto.UsingInstrumentRow, vDtos.originalViewDto.UsingInstrument);
                                    //检测时间
                                    newOriginal.PmPack.CellSetValue(vDtos.originalViewDto.SheetColIndex, vDtos.originalViewDto.InspectionTimeRow, vDtos.originalViewDto.InspectionTime);
                                    //检验日期
                                    newOriginal.PmPack.CellSetValue(vDtos.originalViewDto.SheetColIndex, vDtos.originalViewDto.InspectionDateRow, vDtos.originalViewDto.InspectionDate);
                                    //天气状况
                                    newOriginal.PmPack.CellSetValue(vDtos.originalViewDto.SheetColIndex, vDtos.originalViewDto.WeatherConditionRow, vDtos.originalViewDto.WeatherCondition);
                                    //检测依据 - 生产期
                                    newOriginal.PmPack.CellSetValue(vDtos.originalViewDto.SheetColIndex, vDtos.originalViewDto.DetectionBasisRow, vDtos.originalViewDto.DetectionBasis);
                                    //施工期
                                    newOriginal.PmPack.CellSetValue(vDtos.originalViewDto.SheetColIndex, vDtos.originalViewDto.ConstructionPeriodRow, vDtos.originalViewDto.ConstructionPeriod);
                                    //监理期
                                    newOriginal.PmPack.CellSetValue(vDtos.originalViewDto.SheetColIndex, vDtos.originalViewDto.SupervisorPeriodRow, vDtos.originalViewDto.SupervisorPeriod);
                                    //备注
                                    newOriginal.PmPack.CellSetValue(vDtos.originalViewDto.SheetColIndex, vDtos.originalViewDto.NoteRow, vDtos.originalViewDto.Note);

                                    // Each header value is written in column SheetColIndex of
                                    // originalViewDto, at the row the dto pairs with it. When
                                    // OriginalRecordPage is non-zero, the *RowNew rows are used
                                    // and the key-people rows are shifted by RowDifferenceNew;
                                    // otherwise the base rows are used. The project fields above
                                    // go through newOriginal.PmPack, while this block writes
                                    // through the document's PmPack.
                                    if (cellOper.PmPack.OriginalRecordPage != 0) //按原始记录单个数或者检验项个数分表修改了批复单名单
                                    {
                                        //3/4
                                        cellOper.PmPack.CellSetValue(vDtos.originalViewDto.SheetColIndex, vDtos.originalViewDto.ReportLetterAuthKeyPeopleRow + cellOper.PmPack.RowDifferenceNew, vDtos.originalViewDto.ReportLetterAuthKeyPeople);
                                        // 5
                                        cellOper.PmPack.CellSetValue(vDtos.originalViewDto.SheetColIndex, vDtos.originalViewDto.ReportLetterUnitPeopleRowNew, vDtos.originalViewDto.ReportLetterUnitPeople);
                                        // 6
                                        cellOper.PmPack.CellSetValue(vDtos.originalViewDto.SheetColIndex, vDtos.originalViewDto.ApplicstionUnitRowNew, vDtos.originalViewDto.ApplicstionUnit);
                                        // 7
                                        cellOper.PmPack.CellSetValue(vDtos.originalViewDto.SheetColIndex, vDtos.originalViewDto.ApplicationPositionRowNew, vDtos.originalViewDto.ApplicationPosition);
                                        // 8
                                        cellOper.PmPack.CellSetValue(vDtos.originalViewDto.SheetColIndex, vDtos.originalViewDto.ApplicationStartTimeRowNew, vDtos.originalViewDto.ApplicationStartTime);
                                        cellOper.PmPack.CellSetValue(vDtos.originalViewDto.SheetColIndex, vDtos.originalViewDto.ApplicationEndTimeRowNew, vDtos.originalViewDto.ApplicationEndTime);
                                        // 9
                                        cellOper.PmPack.CellSetValue(vDtos.originalViewDto.SheetColIndex, vDtos.originalViewDto.FillUnitRowNew, vDtos.originalViewDto.FillUnit);
                                        // 10
                                        cellOper.PmPack.CellSetValue(vDtos.originalViewDto.SheetColIndex, vDtos.originalViewDto.FillPositionRowNew, vDtos.originalViewDto.FillPosition);
                                        // 11
                                        cellOper.PmPack.CellSetValue(vDtos.originalViewDto.SheetColIndex, vDtos.originalViewDto.FillPeopleRowNew, vDtos.originalViewDto.FillPeople);
                                        // 13/13/14 
                                        cellOper.PmPack.CellSetValue(vDtos.originalViewDto.SheetColIndex, vDtos.originalViewDto.ReportLetterAuthKeyPeopleRowIndex + cellOper.PmPack.RowDifferenceNew, vDtos.originalViewDto.ReportLetterAuthKeyPeople);
                                        // 15
                                        cellOper.PmPack.CellSetValue(vDtos.originalViewDto.SheetColIndex, vDtos.originalViewDto.ReportLetterUnitPeopleRowNew, vDtos.originalViewDto.ReportLetterUnitPeople);
                                        // 16
                                        cellOper.PmPack.CellSetValue(vDtos.originalViewDto.SheetColIndex, vDtos.originalViewDto.ApplicstionUnitRowNew, vDtos.originalViewDto.ApplicstionUnit);
                                        // 17
                                        cellOper.PmPack.CellSetValue(vDtos.originalViewDto.SheetColIndex, vDtos.originalViewDto.ApplicationPositionRowNew, vDtos.originalViewDto.ApplicationPosition);
                                        // 18
                                        cellOper.PmPack.CellSetValue(vDtos.originalViewDto.SheetColIndex, vDtos.originalViewDto.ApplicationStartTimeRowNew, vDtos.originalViewDto.ApplicationStartTime);
                                        cellOper.PmPack.CellSetValue(vDtos.originalViewDto.SheetColIndex, vDtos.originalViewDto.ApplicationEndTimeRowNew, vDtos.originalViewDto.ApplicationEndTime);
                                        // 19
                                        cellOper.PmPack.CellSetValue(vDtos.originalViewDto.SheetColIndex, vDtos.originalViewDto.FillUnitRowNew, vDtos.originalViewDto.FillUnit);
                                        // 20
                                        cellOper.PmPack.CellSetValue(vDtos.originalViewDto.SheetColIndex, vDtos.originalViewDto.FillPositionRowNew, vDtos.originalViewDto.FillPosition);
                                        // 21
                                        cellOper.PmPack.CellSetValue(vDtos.originalViewDto.SheetColIndex, vDtos.originalViewDto.FillPeopleRowNew, vDtos.originalViewDto.FillPeople);

                                    }
                                    else
                                    {
                                        //3/4
                                        cellOper.PmPack.CellSetValue(vDtos.originalViewDto.SheetColIndex, vDtos.originalViewDto.ReportLetterAuthKeyPeopleRowIndex, vDtos.originalViewDto.ReportLetterAuthKeyPeople);
                                        // 5
                                        cellOper.PmPack.CellSetValue(vDtos.originalViewDto.SheetColIndex, vDtos.originalViewDto.ReportLetterUnitPeopleRow, vDtos.originalViewDto.ReportLetterUnitPeople);
                                        // 6
                                        cellOper.PmPack.CellSetValue(vDtos.originalViewDto.SheetColIndex, vDtos.originalViewDto.ApplicstionUnitRow, vDtos.originalViewDto.ApplicstionUnit);
                                        // 7
                                        cellOper.PmPack.CellSetValue(vDtos.originalViewDto.SheetColIndex, vDtos.originalViewDto.ApplicationPositionRow, vDtos.originalViewDto.ApplicationPosition);
                                        // 8
                                        cellOper.PmPack.CellSetValue(vDtos.originalViewDto.SheetColIndex, vDtos.originalViewDto.ApplicationStartTimeRow, vDtos.originalViewDto.ApplicationStartTime);
                                        cellOper.PmPack.CellSetValue(vDtos.originalViewDto.SheetColIndex, vDtos.originalViewDto.ApplicationEndTimeRow, vDtos.originalViewDto.ApplicationEndTime);
                                        // 9
                                        cellOper.PmPack.CellSetValue(vDtos.originalViewDto.SheetColIndex, vDtos.originalViewDto.FillUnitRow, vDtos.originalViewDto.FillUnit);
                                        // 10
                                        cellOper.PmPack.CellSetValue(vDtos.originalViewDto.SheetColIndex, vDtos.originalViewDto.FillPositionRow, vDtos.originalViewDto.FillPosition);
                                        // 11
                                        cellOper.PmPack.CellSetValue(vDtos.originalViewDto.SheetColIndex, vDtos.originalViewDto.FillPeopleRow, vDtos.originalViewDto.FillPeople);
                                        // 13/13/14 
                                        cellOper.PmPack.CellSetValue(vDtos.originalViewDto.SheetColIndex, vDtos.originalViewDto.ReportLetterAuthKeyPeopleRowIndex, vDtos.originalViewDto.ReportLetterAuthKeyPeople);
                                        // 15
                                        cellOper.PmPack.CellSetValue(vDtos.originalViewDto.SheetColIndex, vDtos.originalViewDto.ReportLetterUnitPeopleRow, vDtos.originalViewDto.ReportLetterUnitPeople);
                                        // 16
                                        cellOper.PmPack.CellSetValue(vDtos.originalViewDto.SheetColIndex, vDtos.originalViewDto.ApplicstionUnitRow, vDtos.originalViewDto.ApplicstionUnit);
                                        // 17
                                        cellOper.PmPack.CellSetValue(vDtos.originalViewDto.SheetColIndex, vDtos.originalViewDto.ApplicationPositionRow, vDtos.originalViewDto.ApplicationPosition);
                                        // 18
                                        cellOper.PmPack.CellSetValue(vDtos.originalViewDto.SheetColIndex, vDtos.originalViewDto.ApplicationStartTimeRow, vDtos.originalViewDto.ApplicationStartTime);
                                        cellOper.PmPack.CellSetValue(vDtos.originalViewDto.SheetColIndex, vDtos.originalViewDto.ApplicationEndTimeRow, vDtos.originalViewDto.ApplicationEndTime);
                                        // 19
                                        cellOper.PmPack.CellSetValue(vDtos.originalViewDto.SheetColIndex, vDtos.originalViewDto.FillUnitRow, vDtos.originalViewDto.FillUnit);
                                        // 20
                                        cellOper.PmPack.CellSetValue(vDtos.originalViewDto.SheetColIndex, vDtos.originalViewDto.FillPositionRow, vDtos.originalViewDto.FillPosition);
                                        // 21
                                        cellOper.PmPack.CellSetValue(vDtos.originalViewDto.SheetColIndex, vDtos.originalViewDto.FillPeopleRow, vDtos.originalViewDto.FillPeople);

                                    }                                    

                                    // The PageRow cell is cleared with an empty string after all
                                    // the header values are in place.
                                    newOriginal.PmPack.CellSetValue(vDtos.originalViewDto.SheetColIndex, vDtos.originalViewDto.PageRow, "");

                                    // The variable-configuration view opens only when electronic
                                    // signatures are enabled for original records. The waiting
                                    // view is shown afterwards, and both calls come from inside
                                    // the background task.
                                    if (UserConfigService.GraphicSignetConfigService.Current.Config.OriginalEnableElectronicSignatures)
                                    {
                                        _cellLearningDataOper.ShowSetVarconfigView();
                                    }
                                    WaitingView.Show("请等待...");
                                }
                            }
                            else
                            {
                                // Reached when IntegrationBuildBaseInfo returns false; no pages
                                // are added or written.
                                PmShowBox.ShowConfirmBox(VeldeVo.ZL.Entity.Enum.MessageBoxType.ConfirmBox,"构建报验单失败,请联系作者解决!");
                            }
                        }
                        else
                        {
                            // Reached when the first AddOriginalSheet call fails, before any base
                            // information is integrated.
                            PmShowBox.ShowConfirmBox(VeldeVo.ZL.Entity.Enum.MessageBoxType.ConfirmBox,"构建报验单失败,请联系作者解决!");
                        }
                    }
                });
            }

        }
        #endregion
        #region 显示普通续接表{#修改报审表续接表功能}
        /// <summary>
        /// 显示普通续接表{#修改报审表续接表功能}
        /// </summary>
        /// <param name="msg"></param>
        private void ShowOriginalBuildOriginalView(OriginalMessage msg)
        {
            var frm = WindowsLoadManager.CreateWindow<BuildOriginalView>();
            int showJudegeStatue = 0;
            int multipleAcceptItem = 0;
            // The same two settings as in the aeration variant decide merging and the judgement
            // flag passed to the data call.
            multipleAcceptItem = UserConfigService.TableConfigService.Current.Config.InspectPartRow == QualityInspect.Normal ? 1 : 0;
            showJudegeStatue = UserConfigService.TableConfigService.Current.Config.ProjectInspectDisplay == QualityInspect.Mark ? 0 : 1;
            var currentNode = _curNode as ProjectTreeNode;
            string packGuid = string.IsNullOrEmpty(_curNode.PackGuid) ? currentNode.TemplatePackGuid : _curNode.PackGuid;
            var listFormula = new List<BuildOriginalViewDto>();
            try
            {
                // The data call itself sits inside the try here, so any exception from
                // GetOriginalBuildInfos is logged and reported, and the method returns before the
                // dialog opens.
                listFormula = _cellDataOperation.GetOriginalBuildInfos(packGuid, showJudegeStatue == 0);
            }
            catch (Exception ex)
            {
                PmLogFactory.Instance.Fatal(ex.Message, ex);
                PmShowBox.ShowConfirmBox(VeldeVo.ZL.Entity.Enum.MessageBoxType.ConfirmBox,"验证原表中单元格数据失败,有些功能将失效!");
                return;
            }
            var projectOperation = new ProjectOperation(msg.CurNode.ProjectMge);
            var positionTypes = projectOperation.GetPositionTypes(msg.CurNode.DataId.ToString());
            ObservableCollection<BuildOriginalViewDto> objs = new ObservableCollection<BuildOriginalViewDto>();
            // The dialog gets copies with the listed fields only. listFormula keeps the original
            // objects, and those are what GetOriginalData and IntegrationOriginalDtos use later.
            foreach (var item in listFormula)
            {
                objs.Add(new BuildOriginalViewDto()
                {
                    ActCellColoum = item.ActCellColoum,
                    ActOffset = item.ActOffset,
                    ActCellRow = item.ActCellRow,
                    ActSheet = item.ActSheet,
                    AssConfigId = item.AssConfigId,
                    AllowOffset = item.AllowOffset,
                    IsAllowModify = item.IsAllowModify,
                    Criterion = item.Criterion,
                    GBExpress = item.GBExpress,
                    IsSelected = item.IsSelected,
                    MinOffset = item.MinOffset,
                    IsCountProjecs = item.IsCountProjecs,
                    PositionContents = item.PositionContents,
                    ProjectName = item.ProjectName,
                    SelectPositionContents = item.SelectPositionContents,
                    TypeName = item.TypeName,
                    JudgeModel = item.JudgeModel
                });
            }
            var posDatas = _cellDataOperation.GetPositionCellSign();
            frm.ViewModel.PositionInfo = posDatas;
            frm.ViewModel.OriginalList = objs;
            frm.ViewModel.PositionTypes = positionTypes;
            frm.ViewModel.View = frm;
            frm.InitValidate();
            // In this variant the variable-configuration view and the waiting view run on the UI
            // thread right after the dialog is accepted. They run before the task starts and
            // whatever multipleAcceptItem is.
            if (frm.ShowDialog() == true)
            {
                _cellLearningDataOper.ShowSetVarconfigView();
                WaitingView.Show("请等待...");
                System.Threading.Tasks.Task.Factory.StartNew(() =>
                {
                    if (multipleAcceptItem == 1)
                    {
                        //需要合并评定项，最坏情况也是以每10个分行显示，也是最麻烦的情况。
                        //创建续接表，返回续接表Sheet

                        var listNewsOriginal = GetOriginalData(listFormula, multipleAcceptItem);

                        //模板数据
                        var tempPacket = cellOper.PmPack;
                        //构建单位名称、密封区域、页码 执行单位，建设单位等
                        var newOriginal = tempPacket.ViewData(null, -1);
                        //构建基本信息（表名/构件编号等等）
                        string buildBaseInfoPath = Functions.CreateTempCellPath(msg.CurNode.DbFile);
                        // ViewData receives null instead of an originalViewDto, and
                        // IntegrationBuildBaseInfo is called without an argument. The save, add
                        // and integrate sequence otherwise matches the aeration variant.
                        cellOper.SaveAsFile(buildBaseInfoPath);
                        if (cellOper.AddOriginalSheet(buildBaseInfoPath, 1))
                        {
                            var buildInfoStartSheet = cellOper.PmPack.InfoStartSheet;
                            cellOper.PmPack.SetActiveSheet(buildInfoStartSheet);
                            bool result = newOriginal.IntegrationBuildBaseInfo();
                            if (result)
                            {
                                //获取模板的信息并得到原始记录sheet数量
                                cellOper.PmPack.UpdataCellPack();
                                var pageCount = 0;
                                // Pages are counted from listFormula.Count: with
                                // OriginalRecordPage 1, 7 items give ceil(7/10) = 1 page and 31
                                // items give 4.
                                if (cellOper.PmPack.OriginalRecordPage == 0)
                                {
                                    pageCount = 1;
                                }
                                else
                                {
                                    int opage = (int)Math.Ceiling(listFormula.Count / (cellOper.PmPack.OriginalRecordPage * 10.0));
                                    pageCount = opage;
                                }
                                bool r = BuildOriginalSheet(newOriginal,
                                    msg.CurNode.DbFile, pageCount, multipleAcceptItem, cellOper.PmPack.COriginCellPositionHandinPeopleSign, cellOper.PmPack.COriginCellPositionStartRowIndex,
                                    cellOper.PmPack.COriginCellPositionEndRowIndex);

                                r = cellOper.DeleteOriginalSheet();
                                // On this failure path the waiting view opened before the task is
                                // closed before returning.
                                if (!r)
                                {
                                    PmShowBox.ShowConfirmBox(VeldeVo.ZL.Entity.Enum.MessageBoxType.ConfirmBox,"构建报验单失败,请联系作者解决!");
                                    WaitingView.Close();
                                    return;
                                }
                                else
                                {
                                    // Sheet numbering, read-back and overlay follow the same
                                    // scheme as the aeration variant: page p is sheet 2 + p, and
                                    // existing sheet content is overlaid onto listFormula.
                                    int startSheet = 2;
                                    var existsList = GetExistsOriginInfo(startSheet, pageCount,
                                        newOriginal.COriginCellPositionStartRowIndex, newOriginal.COriginCellPositionEndRowIndex,
                                        newOriginal.COriginCellNumColumn, newOriginal.COriginCellProColumn,
                                        newOriginal.COriginCellPositionColumn, newOriginal.COriginCellRecordColumn,
                                        newOriginal.COriginCellRemarksColumn);
                                    IntegrationOriginalDtos(listFormula, existsList);
                                    //插入原始记录数据
                                    for (int p = 0; p < pageCount; p++)
                                    {
                                        #region 写入数据
                                        newOriginal.PmPack.SheetIndex = startSheet + p;
                                        int rowStart = newOriginal.COriginCellPositionStartRowIndex;
                                        int rowEnd = 0;
                                        for (int i = 0; i < 10; i++)
                                        {
                                            // Pulls up to 10 entries per page and stops early once
                                            // the queue is empty. Because this runs inside a
                                            // background task, an exception here is not seen on
                                            // the UI thread.
                                            if (listNewsOriginal.Count == 0)
                                            {
                                                break;
                                            }
                                            var item = listNewsOriginal.Dequeue();
                                            rowEnd = newOriginal.COriginCellPositionStartRowIndex + i;
                                            // Row writing matches the aeration variant. There is
                                            // one dequeued group per row; word items are fully
                                            // written, and non-word items fill the shared columns
                                            // only on a page's first row.
                                            if (item.IsWordItem) //直接写入数据
                                            {

                                                newOriginal.InsertOriginalMarkInfo(newOriginal.COriginCellNumColumn, rowEnd, item.OriginalMarkCriterion);
                                                newOriginal.InsertDataSubitem(newOriginal.COriginCellProColumn, rowEnd, item.OriginalProName);
                                                newOriginal.InsertOriginalCriteriaInfo(newOriginal.COriginCellPositionColumn, rowEnd, item.OriginalCriterion);
                                                newOriginal.InsertPositionInfo(newOriginal.COriginCellPositionColumn, newOriginal.COriginCellRecordColumn, rowEnd, item.OriginalSelectPositionContents, item.OriginalColRecord, true);
                                                newOriginal.InsertIsEvaluateInfo(newOriginal.COriginCellPositionColumn, rowEnd, item.IsCountProjecs, item.GBExpress, item.CurValue, (TreeNode)msg.CurNode);
                                                newOriginal.InsertRemarkInfo(newOriginal.COriginCellRemarksColumn, rowEnd, item.OriginalColRemarks);

                                            }
                                            else
                                            {

                                                if (i == 0)  //当为第n张数据的时候，续接表的一行合并需要赋值
                                                {
                                                    newOriginal.InsertOriginalMarkInfo(newOriginal.COriginCellNumColumn, rowEnd, item.OriginalMarkCriterion);
                                                    newOriginal.InsertDataSubitem(newOriginal.COriginCellProColumn, rowEnd, item.OriginalProName);
                                                    newOriginal.InsertOriginalCriteriaInfo(newOriginal.COriginCellPositionColumn, rowEnd, item.OriginalCriterion);
                                                    newOriginal.InsertPositionInfo(newOriginal.COriginCellPositionColumn, newOriginal.COriginCellRecordColumn, rowEnd, item.OriginalSelectPositionContents, item.OriginalColRecord, true);
                                                    newOriginal.InsertRemarkInfo(newOriginal.COriginCellRemarksColumn, rowEnd, item.OriginalColRemarks);
                                                }
                                                if (!item.IsWordItem)  //派生项添加创
                                                {
                                                    newOriginal.InsertContinueOriginalMarkInfo(newOriginal.COriginCellNumColumn, newOriginal.COriginCellProColumn, rowEnd, item.OriginalColRecord);
                                                }

                                            }
                                        }
                                        //合并项的时候，合并的行数
                                        int t = rowEnd - rowStart;
                                        // The number and project columns are merged from the
                                        // page's start row to its last filled row only when more
                                        // than one row received an entry.
                                        if (t > 0)
                                        {
                                            //合并表号
                                            newOriginal.MergeCell(newOriginal.COriginCellNumColumn, rowStart, newOriginal.COriginCellNumColumn, rowEnd);
                                            //合并条款名称
                                            newOriginal.MergeCell(newOriginal.COriginCellProColumn, rowStart, newOriginal.COriginCellProColumn, rowEnd);
                                        }
                                        #endregion
                                    }

                                    // As in the aeration variant, the hand-in sign cell receives
                                    // names[1] only when GetProjectMemberName returns two or more
                                    // names.
                                    if (!string.IsNullOrEmpty(newOriginal.COriginCellPositionHandinPeopleSign))
                                    {
                                        CellSign cellSign = CellHelper.GetCellPos(newOriginal.COriginCellPositionHandinPeopleSign);
                                        var names = newOriginal.PmPack.GetProjectMemberName(15, msg.CurNode.ProjectId.ToString());
                                        if (names.Count >= 2)
                                        {
                                            string unitName = names[1];
                                            newOriginal.CellSetString(cellSign.Col, cellSign.Row, unitName);
                                        }
                                    }
                                    newOriginal.PmPack.SheetIndex = newOriginal.PmPack.OriginStartSheet + 1;
                                    CellSign orignalPos = new CellSign(newOriginal.COriginCellPositionColumn, newOriginal.COriginCellPositionStartRowIndex, newOriginal.PmPack.SheetIndex);
                                    CellSign orignalRecord = new CellSign(newOriginal.COriginCellRecordColumn, newOriginal.COriginCellPositionStartRowIndex, newOriginal.PmPack.SheetIndex);
                                    CellSign orignalRemarks = new CellSign(newOriginal.COriginCellRemarksColumn, newOriginal.COriginCellPositionStartRowIndex, newOriginal.PmPack.SheetIndex);
                                    if (multipleAcceptItem == 1)
                                    {
                                        //第二张记录表
                                        orignalPos = new CellSign(newOriginal.COriginCellPositionColumn, newOriginal.COriginCellPositionStartRowIndex, newOriginal.PmPack.SheetIndex + 1);
                                        orignalRecord = new CellSign(newOriginal.COriginCellRecordColumn, newOriginal.COriginCellPositionStartRowIndex, newOriginal.PmPack.SheetIndex + 1);
                                        orignalRemarks = new CellSign(newOriginal.COriginCellRemarksColumn, newOriginal.COriginCellPositionStartRowIndex, newOriginal.PmPack.SheetIndex + 1);
                                    }
                       
                                    // Names from EditAcceptNames go to column 0 at rows 3, 5–12
                                    // and 14–22, each shifted by RowDifferenceNew when
                                    // OriginalRecordPage is non-zero. Indexes up to 21 are read,
                                    // so the collection needs at least 22 entries; indexes 1, 7,
                                    // 12 and 18 are not written. With RowDifferenceNew 2, index 0
                                    // lands in row 5 and index 21 in row 24.
                                    if (cellOper.PmPack.OriginalRecordPage != 0) //按原始记录单个数或者检验项个数分表修改了批复单名单
                                    {
                                        //3/4
                                        cellOper.PmPack.CellSetValue(0, 3 + cellOper.PmPack.RowDifferenceNew, cellOper.EditAcceptNames[0]);

                                        // 5
                                        cellOper.PmPack.CellSetValue(0, 5 + cellOper.PmPack.RowDifferenceNew, cellOper.EditAcceptNames[2]);

                                        // 6
                                        cellOper.PmPack.CellSetValue(0, 6 + cellOper.PmPack.RowDifferenceNew, cellOper.EditAcceptNames[3]);
                                        // 7
                                        cellOper.PmPack.CellSetValue(0, 7 + cellOper.PmPack.RowDifferenceNew, cellOper.EditAcceptNames[4]);
                                        // 8
                                        cellOper.PmPack.CellSetValue(0, 8 + cellOper.PmPack.RowDifferenceNew, cellOper.EditAcceptNames[5]);
                                        cellOper.PmPack.CellSetValue(0, 9 + cellOper.PmPack.RowDifferenceNew, cellOper.EditAcceptNames[6]);

                                        //9
                                        cellOper.PmPack.CellSetValue(0, 10 + cellOper.PmPack.RowDifferenceNew,cellOper.EditAcceptNames[8]);

                                        // 10
                                        cellOper.PmPack.CellSetValue(0, 11 + cellOper.PmPack.RowDifferenceNew, cellOper.EditAcceptNames[9]);

                                        // 11
                                        cellOper.PmPack.CellSetValue(0, 12 + cellOper.PmPack.RowDifferenceNew, cellOper.EditAcceptNames[10]);

                                        // 13/13/14 

                                        cellOper.PmPack.CellSetValue(0, 14 + cellOper.PmPack.RowDifferenceNew, cellOper.EditAcceptNames[11]);

                                        // 15
                                        cellOper.PmPack.CellSetValue(0, 15 + cellOper.PmPack.RowDifferenceNew, cellOper.EditAcceptNames[13]);

                                        // 16
                                        cellOper.PmPack.CellSetValue(0, 16 + cellOper.PmPack.RowDifferenceNew, cellOper.EditAcceptNames[14]);
                                        
                                        // 17
                                        cellOper.PmPack.CellSetValue(0, 17 + cellOper.PmPack.RowDifferenceNew, cellOper.EditAcceptNames[15]);

                                        // 18
                                        cellOper.PmPack.CellSetValue(0, 18 + cellOper.PmPack.RowDifferenceNew, cellOper.EditAcceptNames[16]);
                                        cellOper.PmPack.CellSetValue(0, 19 + cellOper.PmPack.RowDifferenceNew, cellOper.EditAcceptNames[17]);

                                        // 19
                                        cellOper.PmPack.CellSetValue(0, 20 + cellOper.PmPack.RowDifferenceNew, cellOper.EditAcceptNames[19]);

                                        // 20
                                        cellOper.PmPack.CellSetValue(0, 21 + cellOper.PmPack.RowDifferenceNew, cellOper.EditAcceptNames[20]);

                                        // 21
                                        cellOper.PmPack.CellSetValue(0, 22 + cellOper.PmPack.RowDifferenceNew, cellOper.EditAcceptNames[21]);

                                    }
                                    else
                                    {
                                        //3/4
                                        cellOper.PmPack.CellSetValue(0, 3, cellOper.EditAcceptNames[0]);

                                        // 5
                                        cellOper.PmPack.CellSetValue(0, 5, cellOper.EditAcceptNames[2]);

                                        // 6
                                        cellOper.PmPack.CellSetValue(0, 6, cellOper.EditAcceptNames[3]);
                                        // 7
                                        cellOper.PmPack.CellSetValue(0, 7, cellOper.EditAcceptNames[4]);
                                        // 8
                                        cellOper.PmPack.CellSetValue(0, 8, cellOper.EditAcceptNames[5]);
                                        // Without the offset the same index-to-row mapping applies
                                        // directly: index 0 to row 3, index 6 to row 9, index 8 to
                                        // row 10 and index 21 to row 22.
                                        cellOper.PmPack.CellSetValue(0, 9, cellOper.EditAcceptNames[6]);

                                        //9
                                        cellOper.PmPack.CellSetValue(0, 10, cellOper.EditAcceptNames[8]);

                                        // 10
                                        cellOper.PmPack.CellSetValue(0, 11, cellOper.EditAcceptNames[9]);

                                        // 11
                                        cellOper.PmPack.CellSetValue(0, 12, cellOper.EditAcceptNames[10]);

                                        // 13/13/14 

                                        cellOper.PmPack.CellSetValue(0, 14, cellOper.EditAcceptNames[11]);

                                        // 15
                                        cellOper.PmPack.CellSetValue(0, 15, cellOper.EditAcceptNames[13]);

                                        // 16
                                        cellOper.PmPack.CellSetValue(0, 16, cellOper.EditAcceptNames[14]);
                                        
                                        // 17
                                        cellOper.PmPack.CellSetValue(0, 17, cellOper.EditAcceptNames[15]);

                                        // 18
                                        cellOper.PmPack.CellSetValue(0, 18, cellOper.EditAcceptNames[16]);
                                        cellOper.PmPack.CellSetValue(0, 19, cellOper.EditAcceptNames[17]);

                                        // 19
                                        cellOper.PmPack.CellSetValue(0, 20, cellOper.EditAcceptNames[19]);

                                        // 20
                                        cellOper.PmPack.CellSetValue(0, 21, cellOper.EditAcceptNames[20]);

                                        // 21
                                        cellOper.PmPack.CellSetValue(0, 22, cellOper.EditAcceptNames[21]);

                                    }
                                   

                                    // The page position cell is cleared with an empty string,
                                    // using the document PmPack's ActiveCellPackPosition as the
                                    // column and COriginCellPagePosition as the row.
                                    newOriginal.PmPack.CellSetValue(cellOper.PmPack.ActiveCellPackPosition, cellOper.PmPack.COriginCellPagePosition, "");
                                }
                            }
                            else
                            {
                                // Shown when IntegrationBuildBaseInfo returns false; no pages are
                                // added or written.
                                PmShowBox.ShowConfirmBox(VeldeVo.ZL.Entity.Enum.MessageBoxType.ConfirmBox, "构建报验单失败,请联系作者解决!");
                            }
                        }
                        else
                        {
                            // Shown when the first AddOriginalSheet call fails, before base
                            // information is integrated.
                            PmShowBox.ShowConfirmBox(VeldeVo.ZL.Entity.Enum.MessageBoxType.ConfirmBox, "构建续接表失败,本单元!");
                        }
                    }
                });
            }

        }
        #endregion

        #region 获取工程项指标式概要显示

        /// <summary>
        /// 获取工程项指标式概要显示
        /// </summary>
        /// <param name="model"></param>
        /// <param name="cellDatas"></param>
        /// <param name="cellSigns"></param>
        /// <returns></returns>
        private string GetItemName(BuildingStructNodeNameModel model, string cellDatas, string cellSigns)
        {
            // Both strings must be non-empty; otherwise string.Empty is returned. cellSigns is
            // JSON for a list of CellSignExt, and only its first element is used. A null or empty
            // list passes null on to GetNameItem.
            if (!string.IsNullOrEmpty(cellDatas) && !string.IsNullOrEmpty(cellSigns))
            {
                var cellSignextItems = Converter<List<CellSignExt>>.JsonDeserialize(cellSigns);
                var cellSignextItem = cellSignextItems?.FirstOrDefault();
                // The name is read for the ProjectPosition data type and then passed with the
                // model to GetConfigAttributeByTypeOneAndThree, whose result is returned
                // unchanged.
                var cellName = DelayedLoad.GetNameItem(cellDatas, cellSignextItem, CellDataExtType.ProjectPosition);
                return DelayedLoad.GetConfigAttributeByTypeOneAndThree(cellName, model);
            }
            return String.Empty;
        }

        #endregion

        #endregion

        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public DocumentViewModel()
        {
   
        }
        #endregion
        #region 方法
        /// <summary>
        /// 根据显示容器获取对应的cell包操作对象
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        private ICellOper GetCellOper(DXContentControl item)
        {
            // Returns null when item is null or its content is not a PmCellViewer, so callers must
            // test the result; LoadCell does so before wiring events and when enabling editing.
            var cpxControl = item?.Content as PmCellViewer;
            return cpxControl?.CellOper;
        }

        /// <summary>
        /// 根据显示容器获取对应的CAD操作对象
        /// </summary>
        /// <param name="item"></param>
        private IPmDocumentBrowser GetDocumentBrowser(DXContentControl item)
        {
            // Returns null for a null item or for content that does not implement
            // IPmDocumentBrowser.
            return item?.Content as IPmDocumentBrowser;
        }

        /// <summary>
        /// 启动视图处理
        /// </summary>
        public void InitializationContentControl()
        {
            string startPageUrl;
            // With a network connection the configured start URL is shown; otherwise a local HTML
            // page under the application path is loaded.
            if (ModuleService.Current.CloudService.HasNet)
            {
                startPageUrl = ConfigurationManager.SoftInfomation.SoftStartUrl;
            }
            else
            {
                startPageUrl = FileHelper.GetAppPath() + @"SoftIntrodution/softintroduction_0818/店店员/start.html";
            }
            var browser = GetWebBrowser(startPageUrl);
            ContentControl.Content = browser;
            // The tag carries no node and mode None, and EditEnabledChanged(false, null, null)
            // turns editing off, so the start page never counts as an editable document.
            ContentControl.Tag = new ContentControlTag()
            {
                Node = null,
                Mode = DocumentEditMode.None
            };
            EditEnabledChanged(false, null, null);
        }

        /// <summary>
        /// 加载模板
        /// </summary>
        /// <param name="file">cell表格的路径或者文件名</param>
        /// <param name="tag">cell表格的相关信息(包含编号，文件显示名称，编辑模式等</param>
        public void LoadCell(string file, ContentControlTag tag)
        {
            // The tag is stored first so it is in place on every return path; the start-page path
            // then replaces it with an empty tag. A null tag, a null node or a node whose DataId
            // is Guid.Empty all lead to the start page.
            ContentControl.Tag = tag;
            if (tag?.Node == null || tag?.Node?.DataId == Guid.Empty)
            {
                InitializationContentControl();
                return;
            }
            // A missing file puts a plain text message into the control, keeps the tag and
            // disables editing without creating any viewer.
            if (!System.IO.File.Exists(file)) //出现模板文件失败
            {
                ContentControl.Content = "错误文件不存在!";
                ContentControl.Tag = tag;
                EditEnabledChanged(false, null, null);
                return;
            }
            // The when guard belongs only to the CADX label. CAD and CAO always use the document
            // browser, CADX uses it only in ReadOnly mode, and CADX in Edit mode falls to the
            // default viewer together with every other type.
            switch ((FileType)tag.Node.DataType)
            {
                case FileType.CAD:
                case FileType.CAO:
                case FileType.CADX when tag.Mode == DocumentEditMode.ReadOnly:
                    {
                        #region cell文档处理
                        // Content is cleared before the browser for this file type is created and
                        // loaded, and the browser then replaces it. The file is opened read-only
                        // exactly when the mode is ReadOnly.
                        ContentControl.Content = string.Empty;
                        PmLogFactory.Instance.Info("工程管理:获取文档浏览器信息");
                        var browser = GetDocumentBrowser((FileType)tag.Node.DataType);
                        browser.LoadFile(file, tag.Mode == DocumentEditMode.ReadOnly);
                        ContentControl.Content = browser;
                        PmLogFactory.Instance.Info("工程管理:获取文档浏览器信息成功");
                        // A cell operator exists only when the loaded browser is a PmCellViewer.
                        // Other browsers skip all event wiring and reach the enable calls below
                        // with false.
                        var cellOper = GetCellOper(ContentControl);
                        if (!(cellOper is null))
                        {
                            // Delayed loading runs only for project tree nodes opened in Edit
                            // mode. It uses the service's project manager, the cell pack, the
                            // node's DataId string and its ProjectId.
                            if (tag?.Node is ProjectTreeNode cpNode && tag.Mode == DocumentEditMode.Edit)
                            {
                                DelayedLoad.DelayedLoading(ProjectService.Instance?.ProjectOpetation?.ProjectMge,
                                    cellOper.PmPack, cpNode.DataId.ToString(), cpNode.ProjectId, false);
                            }
                            //移除掉事件
                            cellOper.OnMouseDown -= PmCell_OnMouseDown;
                            // Each handler is removed before it is added. Loading the same
                            // operator again therefore leaves exactly one subscription per handler
                            // instead of firing it twice, and removing a handler that was never
                            // attached has no effect.
                            cellOper.PmCell.OnCellCheckClick -= CheckCellClickHandler;
                            //添加事件
                            cellOper.OnMouseDown += PmCell_OnMouseDown;
                            cellOper.PmCell.OnCellCheckClick += CheckCellClickHandler;

                            //添加操作事件
                            if (tag.Mode == DocumentEditMode.Edit)
                            {
                                // The menu, capacity, edit-mode-off and sheet double-click
                                // handlers are attached only in Edit mode, using the same
                                // remove-then-add pattern.
                                cellOper.PmCell.OnCellRClickMenu -= PmCell_OnCellRClickMenu;
                                cellOper.PmCell.OnCapacityButtonClick -= ShowCapacityDialog;
                                cellOper.PmCell.OnEditModeOff -= OnEditModeOff;
                                cellOper.PmCell.OnSheetDoubleClick -= OnSheetDoubleClick;
                                cellOper.PmCell.OnCellRClickMenu += PmCell_OnCellRClickMenu;
                                cellOper.PmCell.OnCapacityButtonClick += ShowCapacityDialog;
                                cellOper.PmCell.OnEditModeOff += OnEditModeOff;
                                cellOper.PmCell.OnSheetDoubleClick += OnSheetDoubleClick;
                            }
                            // EditSelectedChanged runs only when a cell operator was found.
                            EditSelectedChanged();
                        }

                        // Editing and cell-type controls are enabled only when the mode is not
                        // ReadOnly and the content holds a cell operator. The operator and the tag
                        // are passed to EditEnabledChanged.
                        EditEnabledChanged(tag.Mode != DocumentEditMode.ReadOnly && GetCellOper(ContentControl) != null, GetCellOper(ContentControl), tag);
                        CellTypeEnabledChanged(tag.Mode != DocumentEditMode.ReadOnly && GetCellOper(ContentControl) != null, tag);
                        break;
                        #endregion
                    }
                default:
                    {
                        #region 其他文档处理
                        // Other types are read from a file named after the node's DataId with a
                        // .dat extension, in a Bin folder beside the project's DbFile. The file
                        // argument is only checked for existence above. GetFileExtByDataType
                        // supplies the type the viewer is given.
                        var path = Path.GetDirectoryName(_projectOperation.ProjectMge.DbFile);
                        var dir = @"Bin";
                        var fileName = Path.Combine(path, dir,
                            tag.Node.DataId + ".dat");
                        var dataType = Functions.GetFileExtByDataType(tag.Node.DataType);
                        ContentControl.Content = string.Empty;
                        var browser = GetFileViewer(fileName, dataType, tag.Node.NodeName);
                        ContentControl.Content = browser;
                        // The tag is replaced with one that keeps the node but has mode None, and
                        // editing is turned off, so these viewers never enable editing.
                        ContentControl.Tag = new ContentControlTag()
                        {
                            Node = tag.Node,
                            Mode = DocumentEditMode.None
                        };
                        EditEnabledChanged(false, null, null);
                        break;
                        #endregion
                    }
            }
        }
        #endregion
    }
}
