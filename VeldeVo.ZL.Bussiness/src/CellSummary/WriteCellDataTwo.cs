/*
 * Fills in summary spreadsheets at three levels of the project tree: subentry, sub-section and
 * section. For each level it opens that level's cell file and reads its preset configuration to
 * find anchor cells. It then writes an overall check result, counts and a name, and pages a detail
 * list across copies of the anchor sheet. SubentryCalculate collects inspection-lot children, and
 * SubSectionCalculate collects subentry nodes and appends their models to
 * SummarySubentryAllModels. SectionCalculate flattens every list gathered so far, so on one
 * instance the sub-section calls have to run before the section call. Each path that reaches a
 * file path saves the pack and, for cloud projects, queues a sync update.
 */
using VeldeVo.ZL.Bussiness.ConfigOper;
using VeldeVo.ZL.Bussiness.TreeListOper;
using VeldeVo.ZL.Cell.WinCell.Base;
using VeldeVo.ZL.Core.Log;
using VeldeVo.ZL.DBSqlite.DbContexts.Project;
using VeldeVo.ZL.Entity.Entities.CellConfig;
using VeldeVo.ZL.Entity.Entities.Project;
using VeldeVo.ZL.Entity.Entities.Template;
using VeldeVo.ZL.Entity.Enum;
using VeldeVo.ZL.Library.CommonParam;
using VeldeVo.ZL.Objects.Convert;
using VeldeVo.ZL.GARTEREL.Pack;
using VeldeVo.ZL.GARTEREL.Pack.ConfigOper;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace VeldeVo.ZL.Bussiness.CellSummary
{
    /// <summary>
    /// One instance carries state between calls. The building-structure table is loaded once in the
    /// constructor, and SummarySubentryAllModels keeps growing across SubSectionCalculate calls.
    /// Nothing in this class clears that list, so each instance should cover one section pass.
    /// </summary>
    public class WriteCellDataTwo
    {
        /// <summary>
        /// Building-structure entries for the pack. Node ids in Section, SubSection, Subentry and
        /// InspectionLot are matched against Id.ToString() here to get display names. An id with no
        /// match gives a null name.
        /// </summary>
        private DbTemplateBuildingStruct[] list;

        /// <summary>
        /// 点击汇总后，给xls赋值的地方index：0：分部；1：子分部；2：分项
        /// </summary>
        public List<List<SummarySubentryModel>> SummarySubentryAllModels { get; set; }

        /// <summary>
        /// The pack id decides which building-structure table is used for all name lookups made by
        /// this instance.
        /// </summary>
        public WriteCellDataTwo(string packId)
        {
            // Starts empty. Only SubSectionCalculate adds to it, one list per call that reaches
            // the model-building step.
            this.SummarySubentryAllModels = new List<List<SummarySubentryModel>>();

            // A null result from the manager is replaced by an empty array. The later lookups then
            // just return null names instead of needing their own null branches.
            list = TreeListOper.TemplateBuildingStructManager.GetTemplateBuildingStructByPackId(packId) ?? new List<DbTemplateBuildingStruct>().ToArray();
        }

        #region 分项汇总

        /// <summary>
        /// Builds the subentry summary. It finds the file under the collect node, works out pass or
        /// problem text from the inspection-lot children, writes the header cells and the JSON cell
        /// data, then pages the lot children into the detail area. subSectionAllCldNodes is the
        /// pool the lot nodes and their children are filtered from.
        /// </summary>
        public void SubentryCalculate(IProjectMge ProjectMge,
            DbProjectNodes[] subSectionAllCldNodes, DbProjectNodes subentryCollectNode)
        {
            // If any argument is null, the whole method does nothing: no file is opened and
            // nothing is saved.
            if (subSectionAllCldNodes != null && subentryCollectNode != null && ProjectMge != null)
            {
                #region 取出单位，分部，子分部，分项数据
                // The collect node's type is mapped to its child type. The first tree node of that
                // type under the collect node is the one that owns the spreadsheet file.
                int cldSubentryCollectNodeType = Functions.GetCldNodeType((short)subentryCollectNode.TypeId);
                DbProjectTreeNode subentryTreeNode = ProjectMge.GetFirstTreeNodeByTypeAndParentId(subentryCollectNode.NodeId, cldSubentryCollectNodeType);
                // The tree node's CellPath is resolved against the project database file to get
                // the full path of the spreadsheet that is opened and saved below.
                string subentryFilePath = VeldeVo.ZL.Service.ProjectOper.GetDataPath(ProjectMge.DbFile, subentryTreeNode.CellPath);
                #endregion

                // The cell engine is resolved by name from the AOP container, using the Aspose
                // Excel cell class name as the key. The same resolve appears in all three
                // calculations.
                var cell = VeldeVo.ZL.Core.AOP.AopClassBuilder.GetInstance().ResolveNamed<VeldeVo.ZL.Cell.WinCell.Base.IPMCell>(typeof(VeldeVo.ZL.Cell.WinCell.AsposeExcel.PMAsposeExcelCell).Name);

                CellPack cellPack = new CellPack();
                // Everything that reads or writes cells happens only when Open succeeds. The Save
                // further down runs either way.
                if (cellPack.Open(subentryFilePath, cell, true, true))
                {
                    // Called with the tree node's data id and project id before any preset
                    // configuration is read, so the pack's content for that record is in place
                    // first.
                    DelayedLoad.DelayedLoading(ProjectMge, cellPack, subentryTreeNode.DataId.ToString(), subentryTreeNode.ProjectId, false);

                    #region 取出施工现场检查结果和监理检查结果（得到施工，监理时间的位置）
                    // preConfigs is null when the pack has no CellConfig. In that case the whole
                    // fill step is skipped.
                    List<DbPreConfig> preConfigs = cellPack.CellConfig?.GetPreConfigs();

                    if (preConfigs != null)
                    {
                        // Each preset is the first entry whose ItemName equals the given constant,
                        // and a missing one stays null. The two lot presets mark the first and
                        // last rows of the detail area.
                        DbPreConfig inspectionLotInListConfig = preConfigs.FirstOrDefault(m => m.ItemName == CellConfigHelper.PreConfigName.inspectionLot_SubentryList);
                        DbPreConfig inspectionLotListConfig = preConfigs.FirstOrDefault(m => m.ItemName == CellConfigHelper.PreConfigName.inspectionLot_SubentryMiddle);
                        DbPreConfig numConfig = preConfigs.FirstOrDefault(m => m.ItemName == CellConfigHelper.PreConfigName.num);
                        DbPreConfig subSectionConfig = preConfigs.FirstOrDefault(m => m.ItemName == CellConfigHelper.PreConfigName.subSection);
                        DbPreConfig subentryConfig = preConfigs.FirstOrDefault(m => m.ItemName == CellConfigHelper.PreConfigName.subentry);
                        DbPreConfig checkLotConfig = preConfigs.FirstOrDefault(m => m.ItemName == CellConfigHelper.PreConfigName.checkLot);
                        DbPreConfig resultResConfig = preConfigs.FirstOrDefault(m => m.ItemName == CellConfigHelper.PreConfigName.resultRes_SubentryMiddle);
                        DbPreConfig supervisorInspectionResultConfig = preConfigs.FirstOrDefault(m => m.ItemName == CellConfigHelper.PreConfigName.supervisorInspectionResult_SubentryMiddle);
                        // These four look-ups match on CellDataInfo constants rather than
                        // PreConfigName constants. The same keys are written back into the cell
                        // data JSON by GetSubentryCellData.
                        DbPreConfig inspectionResultConfig = preConfigs.FirstOrDefault(m => m.ItemName == CellConfigHelper.CellDataInfo.constructionResult);
                        DbPreConfig supervisorResultConfig = preConfigs.FirstOrDefault(m => m.ItemName == CellConfigHelper.CellDataInfo.supervisorResult);
                        DbPreConfig countConfig = preConfigs.FirstOrDefault(m => m.ItemName == CellConfigHelper.CellDataInfo.num);
                        DbPreConfig subentryNodeConfig = preConfigs.FirstOrDefault(m => m.ItemName == CellConfigHelper.CellDataInfo.subentryNode);
                        DbPreConfig projectNameConfig = preConfigs.FirstOrDefault(m => m.ItemName == CellConfigHelper.CellDataInfo.projectName);

                        //施工检查结果
                        List<string> cellDataValue = GetCellDataValue(inspectionResultConfig);

                        //监理检查结果
                        List<string> supervisorCellDataValue = GetCellDataValue(supervisorResultConfig, true);

                        // First cell of each anchor preset. A null preset passes null CellSigns,
                        // and the result is checked in the guard below.
                        CellSign subentryNameListCellPos = Functions.GetFirstPreCellPos(cell, inspectionLotInListConfig?.CellSigns);
                        CellSign subentryNameMiddleCellPos = Functions.GetFirstPreCellPos(cell, inspectionLotListConfig?.CellSigns);
                        #endregion

                        // The detail area only exists when both anchors are found on the same
                        // sheet. Otherwise no cells are written, but the pack is still saved.
                        if (subentryNameListCellPos != null && subentryNameMiddleCellPos != null && subentryNameListCellPos.Sheet == subentryNameMiddleCellPos.Sheet)
                        {
                            CellSign numCellPos = Functions.GetFirstPreCellPos(cell, numConfig?.CellSigns);
                            CellSign subSectionNameCellPos = Functions.GetFirstPreCellPos(cell, subSectionConfig?.CellSigns);
                            CellSign subentryNameCellPos = Functions.GetFirstPreCellPos(cell, subentryConfig?.CellSigns);
                            CellSign checkLotCellPos = Functions.GetFirstPreCellPos(cell, checkLotConfig?.CellSigns);
                            CellSign resultResultCellPos = Functions.GetFirstPreCellPos(cell, resultResConfig?.CellSigns);
                            CellSign supervisorInspectionResultCellPos = Functions.GetFirstPreCellPos(cell, supervisorInspectionResultConfig?.CellSigns);
                            CellSign inspectionResultCellPos = Functions.GetFirstPreCellPos(cell, inspectionResultConfig?.CellSigns);
                            CellSign supervisorResultCellPos = Functions.GetFirstPreCellPos(cell, supervisorResultConfig?.CellSigns);
                            CellSign countCellPos = Functions.GetFirstPreCellPos(cell, countConfig?.CellSigns);
                            CellSign subentryNodeCellPos = Functions.GetFirstPreCellPos(cell, subentryNodeConfig?.CellSigns);
                            CellSign projectNameCellPos = Functions.GetFirstPreCellPos(cell, projectNameConfig?.CellSigns);

                            // A missing column preset turns into column -1, which is passed
                            // unchanged to the clear and fill helpers.
                            int numCellCol = numCellPos?.Col ?? -1;
                            int subSectionNameCellCol = subSectionNameCellPos?.Col ?? -1;
                            int subentryNameCellCol = subentryNameCellPos?.Col ?? -1;
                            int checkLotCellCol = checkLotCellPos?.Col ?? -1;
                            int constructionResultCellCol = resultResultCellPos?.Col ?? -1;
                            int supervisorInspectionResultCellCol = supervisorInspectionResultCellPos?.Col ?? -1;

                            // The detail area runs from the list anchor's row to the middle
                            // anchor's row, inclusive. For example, rows 12 to 21 give a
                            // cellHeight of 10 rows per sheet.
                            int sheetIndex = subentryNameListCellPos.Sheet;
                            int startRow = subentryNameListCellPos.Row;
                            int endRow = subentryNameMiddleCellPos.Row;
                            int cellHeight = endRow - startRow + 1;

                            // Selects the inspection-lot nodes of this subentry. They must share
                            // Section, Subentry and ProjectId with the collect node, and have
                            // SubSection equal to its SubSection, or empty when the collect node's
                            // is empty. They are ordered by OrderId.
                            var subSectionCldNodes = subSectionAllCldNodes?
                                          .Where(m =>
                                             m.Section == subentryCollectNode.Section &&
                                             (string.IsNullOrEmpty(subentryCollectNode.SubSection) ? string.IsNullOrEmpty(m.SubSection) : m.SubSection == subentryCollectNode.SubSection) &&
                                             m.Subentry == subentryCollectNode.Subentry &&
                                                 m.ProjectId == subentryCollectNode.ProjectId &&
                                             m.TypeId == (int)CldNodeType.InspectionLot_33)?
                                          .OrderBy(m => m.OrderId)?
                                          .ToArray();

                            // Same filter as above, but on the child type of the inspection-lot
                            // type. These are the nodes that hang under the lots selected above.
                            var subSectionCldNodeInspections = subSectionAllCldNodes?.Where(m =>
                                             m.Section == subentryCollectNode.Section &&
                                             (string.IsNullOrEmpty(subentryCollectNode.SubSection) ? string.IsNullOrEmpty(m.SubSection) : m.SubSection == subentryCollectNode.SubSection) &&
                                             m.Subentry == subentryCollectNode.Subentry &&
                                                 m.ProjectId == subentryCollectNode.ProjectId &&
                                             m.TypeId == Functions.GetCldNodeType((short)CldNodeType.InspectionLot_33))?
                                          .OrderBy(m => m.OrderId)
                                          ?.ToArray();

                            var allInspectionLots = subSectionCldNodeInspections;
                            List<DbProjectNodes> allInspectionLotChildren = new List<DbProjectNodes>();
                            // Groups children by lot. The lots are walked in OrderId order and
                            // each lot's children, sorted by OrderId, are appended. A lot value
                            // shared by two lot nodes adds its children once for each such node.
                            foreach (var item in subSectionCldNodes)
                            {
                                var tempItem = allInspectionLots.Where(m => m.InspectionLot == item.InspectionLot)?.OrderBy(m => m.OrderId)?.ToList();
                                allInspectionLotChildren.AddRange(tempItem);
                            }

                            var subentryCldNodes = allInspectionLotChildren.ToArray();
                            // The flattened children are turned into the row models that give the
                            // detail rows and the Inspect/Result texts tested below.
                            var parSubentryModelList = new ReadCellData()?.GetParSubentryModelList(ProjectMge,
                               subentryCldNodes);

                            // The number of collected children is what is written as the
                            // check-point count and what decides how many sheets are needed.
                            int count = subentryCldNodes?.Count() ?? 0;

                            #region 得到施工，监理检查结果的值
                            BuildingStructNodeNameModel model = new BuildingStructNodeNameModel();
                            // Names for the header come from the building-structure table. The
                            // collect node's InspectionLot id supplies SubentryPart.
                            model.Section = list?.FirstOrDefault(m => m.Id.ToString() == subentryCollectNode.Section)?.NodeName;
                            model.SubSection = list?.FirstOrDefault(m => m.Id.ToString() == subentryCollectNode.SubSection)?.NodeName;
                            model.Subentry = list?.FirstOrDefault(m => m.Id.ToString() == subentryCollectNode.Subentry)?.NodeName;
                            model.SubentryPart = list?.FirstOrDefault(m => m.Id.ToString() == subentryCollectNode.InspectionLot)?.NodeName;
                            var section = model.Section;
                            var subSection = model.SubSection;
                            // Joins the section and sub-section names with a full-width full stop.
                            // For example, "A" and "B" give "A。B", and a null sub-section gives
                            // "A。".
                            var subentry = section + "。" + subSection;

                            #region 获取分项工程名称
                            // The subentry name comes from the preset's name item. It falls back
                            // to model.Subentry when that resolves to empty.
                            var projectItemName = GetItemName(model, subentryNodeConfig?.CellDatas, subentryNodeConfig?.CellSigns, SummaryType.SUBENTRY_Internally);
                            #endregion

                            // User setting that chooses which result cells are filled. "1" fills
                            // both, "3" fills only the construction result and "2" fills only the
                            // supervisor result. Any other value fills neither.
                            var lstConfig = VeldeVo.ZL.Service.Configuration.UserConfigService.EvaluateConfigService.Current?.Config?.EvaluateResultRange;
                            if (String.IsNullOrEmpty(lstConfig))
                            {
                                lstConfig = "1";//默认合格和不合格
                            }

                            #region 处理施工检查结果文字
                            string textResult = string.Empty;
                            // The construction result is the pass text (index 0) unless some row
                            // model's Inspect contains the problem marker text or "×". In that
                            // case it is the problem text (index 1).
                            if (lstConfig == "1" || lstConfig == "3")
                            {
                                // The marker text is the same string GetCellDataValue uses as its
                                // default construction problem value. A lower-level summary that
                                // fell back to defaults is therefore detected here.
                                if (parSubentryModelList.FirstOrDefault(m => m.Inspect.Contains("存在问题") || m.Inspect.Contains("×")) != null)
                                {
                                    // GetCellDataValue always returns at least two entries, so
                                    // index 1 exists.
                                    textResult = cellDataValue[1];
                                }
                                else
                                {
                                    textResult = cellDataValue[0];
                                }

                                if (inspectionResultCellPos != null)
                                    cell.SetCellString(inspectionResultCellPos, textResult);
                            }
                            #endregion

                            #region 处理监理检查结果文字
                            string result = string.Empty;
                            // Supervisor result follows the same rule as the construction result,
                            // but tests each model's Result and uses the supervisor defaults.
                            if (lstConfig == "1" || lstConfig == "2")
                            {
                                // For example, if one of five models has Result containing "×",
                                // the supervisor problem text is written. If none do, the
                                // supervisor pass text is written.
                                if (parSubentryModelList.FirstOrDefault(m => m.Result.Contains("存在问题") || m.Result.Contains("×")) != null)
                                {
                                    result = supervisorCellDataValue[1];
                                }
                                else
                                {
                                    result = supervisorCellDataValue[0];
                                }

                                if (supervisorResultCellPos != null)
                                    cell.SetCellString(supervisorResultCellPos, result);
                            }
                            #endregion

                            #region 填写表格内容
                            //检查点个数
                            if (countCellPos != null)
                                cell.SetCellString(countCellPos, count.ToString());

                            // The subentry name is written only when its preset has a position,
                            // but it is stored in the cell data JSON below either way.
                            if (subentryNodeCellPos != null)
                                cell.SetCellString(subentryNodeCellPos, projectItemName);

                            // The joined section/sub-section text fills the project name cell.
                            if (projectNameCellPos != null)
                                cell.SetCellString(projectNameCellPos, subentry);
                            #endregion

                            #endregion

                            #region 更新数据表

                            // The data record is fetched by the tree node's DataId. If the record
                            // is missing, the cell data update is skipped.
                            var data = ProjectMge.DatasMge.Get(subentryTreeNode.DataId.ToString());
                            if (data != null)
                            {
                                // The five summary values are merged into the record's JSON cell
                                // data. Other entries already stored there are kept as they are.
                                data.CellData = GetSubentryCellData(
                                    ProjectMge, data?.CellData, textResult, result, count.ToString(),
                                    projectItemName, subentry);
                                // Persists the merged cell data. This happens before the sheets
                                // are rebuilt, so the record is updated even if the sheet work
                                // that follows fails.
                                ProjectMge.UpdateCellDataByData(data);
                            }

                            #endregion

                            #region 添加扩展表格

                            //删除表格内部复制的sheet，根据数据添加sheet
                            int currentSheetNumber = cell.GetTotalSheets();

                            //删除扩展区的旧数据
                            this.ClearParSubentryModelList(
                                cell,
                                startRow,
                                endRow,
                                numCellCol,
                                subSectionNameCellCol,
                                subentryNameCellCol,
                                checkLotCellCol,
                                constructionResultCellCol,
                                supervisorInspectionResultCellCol
                                );

                            //删除旧的扩展表
                            if (currentSheetNumber > 1)
                            {
                                // Sheet 1 is deleted once for every sheet past the first. For
                                // example, with 4 sheets it runs three times, leaving only sheet
                                // 0, because each delete moves later sheets down one index.
                                for (int i = 1; i < currentSheetNumber; i++)
                                {
                                    // Deleting at the fixed index 1, not at i, is what makes the
                                    // shifting indices line up.
                                    cell.DeleteSheet(1);
                                }
                            }

                            //需要增加的扩展区数量
                            if (cellHeight > 0 && count > 0)
                            {
                                // Ceiling division of rows needed by rows per sheet. For example,
                                // 23 children with cellHeight 10 give (23 + 9) / 10 = 3 sheets.
                                int needSheetCount = (count + cellHeight - 1) / cellHeight;

                                // The anchor sheet already provides the first page, so only
                                // needSheetCount - 1 copies are made. With 3 needed, copies 2 and
                                // 3 are added.
                                for (int i = 1; i < needSheetCount; i++)
                                {
                                    // Copies are named from the fixed prefix followed by i + 1, so
                                    // the names start at 2.
                                    cell.CopySheet(sheetIndex, string.Format("主表格左{0}", i + 1));
                                }

                                //往扩展区添加数据
                                this.SetParSubentryModelList(
                                       cell,
                                       parSubentryModelList,
                                       startRow,
                                        endRow,
                                       needSheetCount,
                                       numCellCol,
                                       subSectionNameCellCol,
                                       subentryNameCellCol,
                                       checkLotCellCol,
                                       constructionResultCellCol,
                                       supervisorInspectionResultCellCol);
                            }
                            #endregion

                        }
                    }
                }

                // Save runs whether or not Open succeeded or anything was written.
                if (cellPack.Save())
                {
                    // The sync key is the file name without its extension, prefixed with
                    // "project_". For example, a file abc.xls gives the key "project_abc".
                    string fileKey = Path.GetFileNameWithoutExtension(subentryFilePath);
                    string syncKey = "project_" + fileKey;
                    // An update is queued only for cloud projects, and only when a data record
                    // exists under the bare file name.
                    if (ProjectMge.PackInfoMge.IsCloudProject() && ProjectMge.DatasMge.RecordExists(fileKey))
                    {
                        ProjectMge.SyncDataMge.SetUpdateOper(syncKey, typeof(DbProjectDatas).Name);
                    }
                }
            }
        }

        /// <summary>
        /// 在汇总文件中添加扩展数据
        /// </summary>
        /// <param name="pmCell"></param>
        private void SetParSubentryModelList(IPMCell pmCell, List<SummaryParSubentryModel> summaryParSubentryModels, int startRow, int endRow,
            int needSheetCount, int numCol, int parSubentryNameCol, int parSubentryCapacityCol, int nameCol,
            int constructionResultCol, int supervisorResultCol)
        {

            // Both counts bound the loops. A null model list counts as 0, so nothing is written.
            int cellHeight = endRow - startRow + 1;
            int modelListCount = summaryParSubentryModels?.Count() ?? 0;

            // Sheet i holds models i * cellHeight through i * cellHeight + cellHeight - 1, placed
            // on rows startRow through endRow.
            for (int i = 0; i < needSheetCount; i++)
            {
                for (int j = 0; j < cellHeight; j++)
                {
                    // Converts the page and row into a model index. With cellHeight 10, model 23
                    // goes to sheet 2, row startRow + 3.
                    var currentAddCount = (i * cellHeight) + j;
                    // Rows past the last model are skipped, so on the last sheet they keep
                    // whatever the copied sheet already held.
                    if (currentAddCount < modelListCount)
                    {
                        var entity = summaryParSubentryModels[currentAddCount];

                        //序号
                        pmCell.SetCellString(new CellSign(numCol, startRow + j, i), entity.Id.ToString());

                        //名称
                        pmCell.SetCellString(new CellSign(parSubentryNameCol, startRow + j, i), entity.InsideName);

                        //容量
                        pmCell.SetCellString(new CellSign(parSubentryCapacityCol, startRow + j, i), entity.Capacity);

                        //部位
                        pmCell.SetCellString(new CellSign(nameCol, startRow + j, i), entity.Region);

                        //施工检查结果
                        pmCell.SetCellString(new CellSign(constructionResultCol, startRow + j, i), entity.Inspect);

                        //监理检查结果
                        pmCell.SetCellString(new CellSign(supervisorResultCol, startRow + j, i), entity.Result);
                    }
                }
            }
        }

        /// <summary>
        /// 清空文件中的扩展区数据
        /// </summary>
        /// <param name="pmCell"></param>
        private void ClearParSubentryModelList(IPMCell pmCell, int startRow, int endRow, int numCol, int parSubentryNameCol, int parSubentryCapacityCol, int nameCol,
            int constructionResultCol, int supervisorResultCol)
        {
            // Blanks each of the six detail columns on sheet 0 only, across the full row span. The
            // copies that are deleted later need no clearing.
            int cellHeight = endRow - startRow + 1;

            for (int j = 0; j < cellHeight; j++)
            {
                //序号
                pmCell.SetCellString(new CellSign(numCol, startRow + j, 0), null);

                //名称
                pmCell.SetCellString(new CellSign(parSubentryNameCol, startRow + j, 0), null);

                //容量
                pmCell.SetCellString(new CellSign(parSubentryCapacityCol, startRow + j, 0), null);

                //部位
                pmCell.SetCellString(new CellSign(nameCol, startRow + j, 0), null);

                //施工检查结果
                pmCell.SetCellString(new CellSign(constructionResultCol, startRow + j, 0), null);

                //监理检查结果
                pmCell.SetCellString(new CellSign(supervisorResultCol, startRow + j, 0), null);
            }
        }

        /// <summary>
        /// 把分项计算得到的数据保存到表格中单元格（考证文件时会把数据存到数据表中）
        /// </summary>
        /// <param name="projectMge"></param>
        /// <param name="cellData"></param>
        /// <param name="constructionResultValue"></param>
        /// <param name="supervisorResultValue"></param>
        /// <param name="count"></param>
        /// <param name="subentryNodeName"></param>
        /// <param name="projectName"></param>
        /// <returns></returns>
        private string GetSubentryCellData(IProjectMge projectMge, string cellData,
            string constructionResultValue, string supervisorResultValue, string count,
            string subentryNodeName, string projectName)
        {
            // A null or undeserializable cellData starts from an empty list, so all five entries
            // are then added fresh.
            var list = cellData == null ? new List<CellDataConfig>() : Converter<List<CellDataConfig>>.JsonDeserialize(cellData) ?? new List<CellDataConfig>();

            //施工检查结果
            var constructionResult = list.FirstOrDefault(m => m.ConfigName == CellConfigHelper.CellDataInfo.constructionResult);
            // Each of the five entries is updated in place when its ConfigName already exists, and
            // appended otherwise. Only the first entry with a given name is touched.
            if (constructionResult == null)
            {
                list.Add(new CellDataConfig() { ConfigName = CellConfigHelper.CellDataInfo.constructionResult, Content = constructionResultValue });
            }
            else
            {
                constructionResult.Content = constructionResultValue;
            }

            //监理检查结果
            var supervisorResult = list.FirstOrDefault(m => m.ConfigName == CellConfigHelper.CellDataInfo.supervisorResult);
            if (supervisorResult == null)
            {
                list.Add(new CellDataConfig() { ConfigName = CellConfigHelper.CellDataInfo.supervisorResult, Content = supervisorResultValue });
            }
            else
            {
                supervisorResult.Content = supervisorResultValue;
            }

            //检查点数
            var numResult = list.FirstOrDefault(m => m.ConfigName == CellConfigHelper.CellDataInfo.num);
            if (numResult == null)
            {
                list.Add(new CellDataConfig() { ConfigName = CellConfigHelper.CellDataInfo.num, Content = count });
            }
            else
            {
                numResult.Content = count;
            }

            //分项工程
            var subentryNode = list.FirstOrDefault(m => m.ConfigName == CellConfigHelper.CellDataInfo.subentryNode);
            if (subentryNode == null)
            {
                list.Add(new CellDataConfig() { ConfigName = CellConfigHelper.CellDataInfo.subentryNode, Content = subentryNodeName });
            }
            else
            {
                subentryNode.Content = subentryNodeName;
            }

            // The project name entry follows the same update-or-append rule as the four entries
            // above it.
            var projectNameResult = list.FirstOrDefault(m => m.ConfigName == CellConfigHelper.CellDataInfo.projectName);
            if (projectNameResult == null)
            {
                list.Add(new CellDataConfig() { ConfigName = CellConfigHelper.CellDataInfo.projectName, Content = projectName });
            }
            else
            {
                projectNameResult.Content = projectName;
            }

            // The whole list, including entries this method did not touch, is serialized back to a
            // JSON string for the record.
            return Converter<List<CellDataConfig>>.JsonSerialize(list);
        }
        #endregion

        #region 子分部汇总
        /// <summary>
        /// Builds the sub-section summary from its subentry nodes. Its row models are also appended
        /// to SummarySubentryAllModels, which is where SectionCalculate later reads them from.
        /// </summary>
        public void SubSectionCalculate(IProjectMge ProjectMge,
            DbProjectNodes[] subentryCollectNodes, DbProjectNodes subSectionCollectNode)
        {
            // Created before the null check. When any argument is null nothing else happens, and
            // in that case nothing is appended to SummarySubentryAllModels.
            ReadCellData readCellData = new ReadCellData();

            if (subentryCollectNodes != null && subSectionCollectNode != null && ProjectMge != null)
            {
                // Display names for the sub-section collect node. They feed the GetItemName
                // fallback and the early-exit path below.
                BuildingStructNodeNameModel model = new BuildingStructNodeNameModel();
                model.Section = list?.FirstOrDefault(m => m.Id.ToString() == subSectionCollectNode.Section)?.NodeName;
                model.SubSection = list?.FirstOrDefault(m => m.Id.ToString() == subSectionCollectNode.SubSection)?.NodeName;
                model.Subentry = list?.FirstOrDefault(m => m.Id.ToString() == subSectionCollectNode.Subentry)?.NodeName;
                model.SubentryPart = list?.FirstOrDefault(m => m.Id.ToString() == subSectionCollectNode.InspectionLot)?.NodeName;

                // All child nodes of the given subentry collect nodes. Only those of type
                // Subentry_512 are used below.
                var subEntryAllCldNodes = ProjectMge.NodesMge.GetAllCldNodesByNodeList(subentryCollectNodes);

                #region 取出单位，分部，子分部，分项数据
                // Same file-locating step as in the subentry summary: the child type under the
                // collect node picks the tree node.
                int cldSubSectionCollectNodeType = Functions.GetCldNodeType((short)subSectionCollectNode.TypeId);
                DbProjectTreeNode subSectionTreeNode = ProjectMge.GetFirstTreeNodeByTypeAndParentId(subSectionCollectNode.NodeId, cldSubSectionCollectNodeType);

                // With no tree node there is no file. Models are still built and appended, so
                // SectionCalculate includes this sub-section, and the method returns without
                // opening or saving anything.
                if (subSectionTreeNode == null)
                {
                    // Only Subentry_512 nodes become rows. The row label is the sub-section's name
                    // from the building-structure table.
                    var subentryNodes = subEntryAllCldNodes?.Where(m => m.TypeId == (int)CldNodeType.Subentry_512)?.ToArray();
                    //列表内的表
                    var tempSummary = list?.FirstOrDefault(m => m.Id.ToString() == subSectionCollectNode.SubSection)?.NodeName;
                    // Built models are appended as one list per sub-section. SectionCalculate
                    // counts these lists as the number of sub-sections.
                    var summarySubentryAllModels = readCellData?.GetSubentryModelList(ProjectMge, subentryNodes, tempSummary);
                    this.SummarySubentryAllModels.Add(summarySubentryAllModels);

                    // Returns before any file handling, so no Save or sync happens on this path.
                    return;
                }

                // Full path of the sub-section file. It is also used for the sync key after Save.
                string subSectionFilePath = VeldeVo.ZL.Service.ProjectOper.GetDataPath(ProjectMge.DbFile, subSectionTreeNode.CellPath);

                #endregion

                var cell = VeldeVo.ZL.Core.AOP.AopClassBuilder.GetInstance().ResolveNamed<VeldeVo.ZL.Cell.WinCell.Base.IPMCell>(typeof(VeldeVo.ZL.Cell.WinCell.AsposeExcel.PMAsposeExcelCell).Name);
                CellPack cellPack = new CellPack();
                if (cellPack.Open(subSectionFilePath, cell, true, true))
                {
                    // The path is logged only after a successful open.
                    PmLogFactory.Instance.Info("打开文件：" + subSectionFilePath);

                    DelayedLoad.DelayedLoading(
                        ProjectMge,
                        cellPack,
                        subSectionTreeNode.DataId.ToString(),
                        subSectionTreeNode.ProjectId,
                        false);

                    #region 取出分部检查结果（得到分部时间的位置）
                    // Without preset configuration nothing is written, but the pack is still saved
                    // further down.
                    List<DbPreConfig> preConfigs = cellPack.CellConfig?.GetPreConfigs();
                    if (preConfigs != null)
                    {
                        DbPreConfig subentryConfigBig = preConfigs.FirstOrDefault(m => m.ItemName == CellConfigHelper.PreConfigName.inspectionLot_SubentryList);
                        DbPreConfig subentryConfigSmall = preConfigs.FirstOrDefault(m => m.ItemName == CellConfigHelper.PreConfigName.inspectionLot_SubentryMiddle);
                        DbPreConfig numConfig = preConfigs.FirstOrDefault(m => m.ItemName == CellConfigHelper.PreConfigName.num);
                        // The sub-section detail columns use different preset names from the
                        // subentry summary: the SubEntryPartMiddle variants plus "subsection".
                        DbPreConfig subSectionConfig = preConfigs.FirstOrDefault(m => m.ItemName == CellConfigHelper.PreConfigName.subSection_SubEntryPartMiddle);
                        DbPreConfig subentryConfig = preConfigs.FirstOrDefault(m => m.ItemName == CellConfigHelper.PreConfigName.subsection);
                        DbPreConfig checkLotConfig = preConfigs.FirstOrDefault(m => m.ItemName == CellConfigHelper.PreConfigName.checkLot_SubEntryPartMiddle);
                        DbPreConfig resultResConfig = preConfigs.FirstOrDefault(m => m.ItemName == CellConfigHelper.PreConfigName.resultRes_SubentryMiddle);
                        DbPreConfig supervisorInspectionResultConfig = preConfigs.FirstOrDefault(m => m.ItemName == CellConfigHelper.PreConfigName.supervisorInspectionResult_SubentryMiddle);
                        DbPreConfig inspectionResultConfig = preConfigs.FirstOrDefault(m => m.ItemName == CellConfigHelper.CellDataInfo.constructionResult);
                        // The count cell here is the num_SubEntryPartMiddle preset, not the plain
                        // num preset, which is used only for the sequence-number column.
                        DbPreConfig countConfig = preConfigs.FirstOrDefault(m => m.ItemName == CellConfigHelper.PreConfigName.num_SubEntryPartMiddle);
                        DbPreConfig subSectionNodeConfig = preConfigs.FirstOrDefault(m => m.ItemName == CellConfigHelper.CellDataInfo.subentryNode);

                        //施工检查结果
                        List<string> cellDataValue = GetCellDataValue(inspectionResultConfig);
                        #endregion

                        CellSign subentryNameListCellPos = Functions.GetFirstPreCellPos(cell, subentryConfigBig?.CellSigns);
                        CellSign subentryNameMiddleCellPos = Functions.GetFirstPreCellPos(cell, subentryConfigSmall?.CellSigns);

                        // The same anchor rule as in the subentry summary: both anchors are
                        // required, and they must be on the same sheet.
                        if (subentryNameListCellPos != null && subentryNameMiddleCellPos != null && subentryNameListCellPos.Sheet == subentryNameMiddleCellPos.Sheet)
                        {
                            #region 分解填写表格左下角的数据
                            //备用表格列不全（位置异常等情况，可不往表格里写数据）
                            CellSign numCellPos = Functions.GetFirstPreCellPos(cell, numConfig?.CellSigns);
                            CellSign subSectionNameCellPos = Functions.GetFirstPreCellPos(cell, subSectionConfig?.CellSigns);
                            CellSign subentryNameCellPos = Functions.GetFirstPreCellPos(cell, subentryConfig?.CellSigns);
                            CellSign checkLotCellPos = Functions.GetFirstPreCellPos(cell, checkLotConfig?.CellSigns);
                            CellSign resultResultCellPos = Functions.GetFirstPreCellPos(cell, resultResConfig?.CellSigns);
                            CellSign supervisorInspectionResultCellPos = Functions.GetFirstPreCellPos(cell, supervisorInspectionResultConfig?.CellSigns);
                            CellSign inspectionResultCellPos = Functions.GetFirstPreCellPos(cell, inspectionResultConfig?.CellSigns);
                            CellSign countCellPos = Functions.GetFirstPreCellPos(cell, countConfig?.CellSigns);
                            CellSign subSectionNodeCellPos = Functions.GetFirstPreCellPos(cell, subSectionNodeConfig?.CellSigns);

                            // Any missing column preset becomes -1, which is handed straight to
                            // the clear and fill helpers.
                            int numCellCol = numCellPos?.Col ?? -1;
                            int subSectionNameCellCol = subSectionNameCellPos?.Col ?? -1;
                            int subentryNameCellCol = subentryNameCellPos?.Col ?? -1;
                            int checkLotCellCol = checkLotCellPos?.Col ?? -1;
                            int resultResultCellCol = resultResultCellPos?.Col ?? -1;
                            int supervisorInspectionResultCellCol = supervisorInspectionResultCellPos?.Col ?? -1;

                            int sheetIndex = subentryNameListCellPos.Sheet;
                            int startRow = subentryNameListCellPos.Row;
                            int endRow = subentryNameMiddleCellPos.Row;
                            int cellHeight = endRow - startRow + 1;
                            #endregion

                            #region 把数据添加到部分
                            // The same Subentry_512 filter as in the early-exit path. Here its
                            // count also decides how many sheets are needed.
                            var subEntryCldNodes = subEntryAllCldNodes?.Where(
                                m => m.TypeId == (int)CldNodeType.Subentry_512)?.ToArray();

                            //子分部工程名称
                            string subSectionNodeName = GetItemName(
                                model,
                                subSectionNodeConfig?.CellDatas,
                                subSectionNodeConfig?.CellSigns,
                                SummaryType.SUBSECTION_Internally);

                            // Unlike the early-exit path, the row label here is the resolved
                            // sub-section name, which falls back to model.SubSection when the
                            // preset gives nothing.
                            var summarySubentryAllModels = readCellData?.GetSubentryModelList(
                                ProjectMge,
                                      subEntryCldNodes,
                                      subSectionNodeName);
                            // Appended before any result cells are written, so SectionCalculate
                            // sees this list even if later steps are skipped.
                            this.SummarySubentryAllModels.Add(summarySubentryAllModels);

                            // Counts nodes rather than models. It is used both as the written
                            // count and for the sheet calculation.
                            var inspectionCount = subEntryCldNodes.Count();
                            #endregion

                            #region 取出施工现场检查结果
                            string result = string.Empty;

                            // Same setting as in the subentry summary. Only "1" or "3" write the
                            // construction result, and there is no supervisor result cell at this
                            // level.
                            var lstConfig = VeldeVo.ZL.Service.Configuration.UserConfigService.EvaluateConfigService.Current?.Config?.EvaluateResultRange;
                            if (String.IsNullOrEmpty(lstConfig))
                            {
                                lstConfig = "1";//默认合格和不合格
                            }
                            if (lstConfig == "1" || lstConfig == "3")
                            {
                                // Any model whose Inspect contains the problem marker text or "×"
                                // switches the result to the problem text (index 1). Otherwise the
                                // pass text (index 0) is used.
                                if (summarySubentryAllModels.FirstOrDefault(m => m.Inspect.Contains("存在问题") || m.Inspect.Contains("×")) != null)
                                {
                                    result = cellDataValue[1];
                                }
                                else
                                {
                                    result = cellDataValue[0];
                                }

                                if (inspectionResultCellPos != null)
                                    cell.SetCellString(inspectionResultCellPos, result);
                            }

                            // The count and the name are written regardless of the result-range
                            // setting.
                            if (countCellPos != null)
                                cell.SetCellString(countCellPos, inspectionCount.ToString());

                            if (subSectionNodeCellPos != null)
                                cell.SetCellString(subSectionNodeCellPos, subSectionNodeName);
                            #endregion

                            #region 更新数据表
                            // The record is looked up by the sub-section tree node's DataId, and a
                            // missing record is simply skipped.
                            var data = ProjectMge.DatasMge.Get(subSectionTreeNode.DataId.ToString());
                            if (data != null)
                            {
                                // Only three entries are merged at this level: the construction
                                // result, the count and the node name.
                                data.CellData = GetSubSectionCellData(
                                    ProjectMge,
                                    data?.CellData,
                                    result, inspectionCount.ToString(),
                                    subSectionNodeName);
                                ProjectMge.UpdateCellDataByData(data);
                            }
                            #endregion

                            #region 填写扩展区数据
                            //删除表格内部复制的sheet，根据数据添加sheet
                            int currentSheetNumber = cell.GetTotalSheets();

                            //删除扩展区的旧数据
                            this.ClearSubentryModelList(
                                cell,
                                startRow,
                                endRow,
                                numCellCol,
                                subSectionNameCellCol,
                                subentryNameCellCol,
                                checkLotCellCol,
                                resultResultCellCol,
                                supervisorInspectionResultCellCol
                                );

                            //删除旧的扩展表
                            if (currentSheetNumber > 1)
                            {
                                // Same shifting delete as in the subentry summary: removing index
                                // 1 repeatedly leaves only sheet 0.
                                for (int i = 1; i < currentSheetNumber; i++)
                                {
                                    cell.DeleteSheet(1);
                                }
                            }

                            //需要增加的扩展区数量
                            if (cellHeight > 0 && inspectionCount > 0)
                            {
                                // Ceiling division. For example, 7 subentries with cellHeight 5
                                // give (7 + 4) / 5 = 2 sheets, so one copy is made.
                                int needSheetCount = (inspectionCount + cellHeight - 1) / cellHeight;

                                for (int i = 1; i < needSheetCount; i++)
                                {
                                    cell.CopySheet(sheetIndex, string.Format("主表格左{0}", i + 1));
                                }

                                //往扩展区添加数据
                                this.SetSubentryModelList(
                                       cell,
                                        summarySubentryAllModels,
                                       startRow,
                                       endRow,
                                       needSheetCount,
                                       numCellCol,
                                       subSectionNameCellCol,
                                       subentryNameCellCol,
                                       checkLotCellCol,
                                       resultResultCellCol,
                                       supervisorInspectionResultCellCol);
                            }
                            #endregion
                        }
                    }
                }

                // Runs even if Open failed. A cloud project with a matching record gets a
                // "project_"-prefixed sync entry.
                if (cellPack.Save())
                {
                    string fileKey = Path.GetFileNameWithoutExtension(subSectionFilePath);
                    string syncKey = "project_" + fileKey;
                    if (ProjectMge.PackInfoMge.IsCloudProject() && ProjectMge.DatasMge.RecordExists(fileKey))
                    {
                        ProjectMge.SyncDataMge.SetUpdateOper(syncKey, typeof(DbProjectDatas).Name);
                    }
                }
            }
        }

        /// <summary>
        /// 清空文件中的扩展区数据
        /// </summary>
        /// <param name="pmCell"></param>
        private void ClearSubentryModelList(IPMCell pmCell, int startRow, int endRow, int numCol, int subSectionNameColIndex, int subentryNameColIndex, int countColIndex,
            int constructionResultCol, int supervisorResultCol)
        {
            // Clears the six sub-section detail columns on sheet 0 over the anchor row span.
            // SectionCalculate reuses it for its own detail area.
            int cellHeight = endRow - startRow + 1;

            for (int j = 0; j < cellHeight; j++)
            {
                //序号
                pmCell.SetCellString(new CellSign(numCol, startRow + j, 0), null);

                //子分部工程
                pmCell.SetCellString(new CellSign(subSectionNameColIndex, startRow + j, 0), null);

                //分项工程
                pmCell.SetCellString(new CellSign(subentryNameColIndex, startRow + j, 0), null);

                //数量
                pmCell.SetCellString(new CellSign(countColIndex, startRow + j, 0), null);

                //施工检查结果
                pmCell.SetCellString(new CellSign(constructionResultCol, startRow + j, 0), null);

                //监理检查结果
                pmCell.SetCellString(new CellSign(supervisorResultCol, startRow + j, 0), null);
            }
        }

        /// <summary>
        /// 在汇总文件中添加扩展数据
        /// </summary>
        /// <param name="pmCell"></param>
        private void SetSubentryModelList(IPMCell pmCell, List<SummarySubentryModel> summarySubentryModels, int startRow, int endRow,
            int needSheetCount, int numCol, int subSectionNameColIndex, int subentryNameColIndex, int countColIndex,
            int constructionResultCol, int supervisorResultCol)
        {

            // Shared by the sub-section and section summaries. The paging and index rule is the
            // same as for the lot rows.
            int cellHeight = endRow - startRow + 1;
            int modelListCount = summarySubentryModels?.Count() ?? 0;

            for (int i = 0; i < needSheetCount; i++)
            {
                for (int j = 0; j < cellHeight; j++)
                {
                    // The model index for sheet i, row j is i * cellHeight + j. For example, with
                    // cellHeight 5, model 6 lands on sheet 1, row startRow + 1.
                    var currentAddCount = (i * cellHeight) + j;
                    if (currentAddCount < modelListCount)
                    {
                        var entity = summarySubentryModels[currentAddCount];

                        //序号
                        pmCell.SetCellString(new CellSign(numCol, startRow + j, i), entity.Id.ToString());

                        //子分部工程
                        pmCell.SetCellString(new CellSign(subSectionNameColIndex, startRow + j, i), entity.SubSectionName);

                        //分项工程
                        pmCell.SetCellString(new CellSign(subentryNameColIndex, startRow + j, i), entity.SubentryName);

                        //数量
                        pmCell.SetCellString(new CellSign(countColIndex, startRow + j, i), entity.ParSubentryCount);

                        //施工检查结果
                        pmCell.SetCellString(new CellSign(constructionResultCol, startRow + j, i), entity.Inspect);

                        //监理检查结果
                        pmCell.SetCellString(new CellSign(supervisorResultCol, startRow + j, i), entity.Result);
                    }
                }
            }
        }

        /// <summary>
        /// Merges the sub-section results into the record's JSON cell data, using the same
        /// update-or-append rule as GetSubentryCellData.
        /// </summary>
        private string GetSubSectionCellData(IProjectMge projectMge, string cellData, string constructionResultValue,
            string count, string subSectionNodeName)
        {
            // A null or undeserializable cellData starts from an empty list.
            var list = cellData == null ? new List<CellDataConfig>() : Converter<List<CellDataConfig>>.JsonDeserialize(cellData) ?? new List<CellDataConfig>();

            //施工检查结果
            var constructionResult = list.FirstOrDefault(m => m.ConfigName == CellConfigHelper.CellDataInfo.constructionResult);
            if (constructionResult == null)
            {
                list.Add(new CellDataConfig() { ConfigName = CellConfigHelper.CellDataInfo.constructionResult, Content = constructionResultValue });
            }
            else
            {
                constructionResult.Content = constructionResultValue;
            }

            //分项个数
            var numResult = list.FirstOrDefault(m => m.ConfigName == CellConfigHelper.CellDataInfo.num);
            if (numResult == null)
            {
                list.Add(new CellDataConfig() { ConfigName = CellConfigHelper.CellDataInfo.num, Content = count });
            }
            else
            {
                numResult.Content = count;
            }

            //分项工程
            var subSectionNode = list.FirstOrDefault(m => m.ConfigName == CellConfigHelper.CellDataInfo.subentryNode);
            // The sub-section name is stored under the subentryNode key, the same key the subentry
            // summary uses for its own name.
            if (subSectionNode == null)
            {
                list.Add(new CellDataConfig() { ConfigName = CellConfigHelper.CellDataInfo.subentryNode, Content = subSectionNodeName });
            }
            else
            {
                subSectionNode.Content = subSectionNodeName;
            }

            return Converter<List<CellDataConfig>>.JsonSerialize(list);
        }
        #endregion

        #region 分部分项汇总

        /// <summary>
        /// Builds the section summary from all lists that earlier SubSectionCalculate calls
        /// appended. This method reads no nodes itself.
        /// </summary>
        public void SectionCalculate(IProjectMge ProjectMge, DbProjectNodes sectionCollectNode)
        {
            // Only sectionCollectNode is checked for null here.
            if (sectionCollectNode != null)
            {
                // Section display names. With UNIT_Internally, GetItemName falls back to
                // model.Section.
                BuildingStructNodeNameModel model = new BuildingStructNodeNameModel();
                model.Section = list?.FirstOrDefault(m => m.Id.ToString() == sectionCollectNode.Section)?.NodeName;
                model.SubSection = list?.FirstOrDefault(m => m.Id.ToString() == sectionCollectNode.SubSection)?.NodeName;
                model.Subentry = list?.FirstOrDefault(m => m.Id.ToString() == sectionCollectNode.Subentry)?.NodeName;
                model.SubentryPart = list?.FirstOrDefault(m => m.Id.ToString() == sectionCollectNode.InspectionLot)?.NodeName;


                int cldSectionCollectNodeType = Functions.GetCldNodeType((short)sectionCollectNode.TypeId);
                // Same child-type lookup as the other summaries. The tree node that is found gives
                // the section file.
                DbProjectTreeNode sectionTreeNode = ProjectMge.GetFirstTreeNodeByTypeAndParentId(sectionCollectNode.NodeId, cldSectionCollectNodeType);

                // Full path of the section file. It is also reused for the sync key after Save.
                string sectionFilePath = VeldeVo.ZL.Service.ProjectOper.GetDataPath(ProjectMge.DbFile, sectionTreeNode.CellPath);
                var cell = VeldeVo.ZL.Core.AOP.AopClassBuilder.GetInstance().ResolveNamed<VeldeVo.ZL.Cell.WinCell.Base.IPMCell>(typeof(VeldeVo.ZL.Cell.WinCell.AsposeExcel.PMAsposeExcelCell).Name);
                CellPack cellPack = new CellPack();

                if (cellPack.Open(sectionFilePath, cell, true, true))
                {
                    PmLogFactory.Instance.Info("打开文件：" + sectionFilePath);

                    DelayedLoad.DelayedLoading(ProjectMge, cellPack, sectionTreeNode.DataId.ToString(), sectionTreeNode.ProjectId, false);

                    #region 取出分部检查结果（得到分部时间的位置）
                    // Without preset configuration nothing is filled, but the pack is still saved.
                    List<DbPreConfig> preConfigs = cellPack.CellConfig?.GetPreConfigs();
                    if (preConfigs != null)
                    {
                        DbPreConfig subentryConfigBig = preConfigs.FirstOrDefault(m => m.ItemName == CellConfigHelper.PreConfigName.inspectionLot_SubentryList);
                        DbPreConfig subentryConfigSmall = preConfigs.FirstOrDefault(m => m.ItemName == CellConfigHelper.PreConfigName.inspectionLot_SubentryMiddle);
                        DbPreConfig numConfig = preConfigs.FirstOrDefault(m => m.ItemName == CellConfigHelper.PreConfigName.num);
                        DbPreConfig subSectionConfig = preConfigs.FirstOrDefault(m => m.ItemName == CellConfigHelper.PreConfigName.subSection_SubEntryPartMiddle);
                        DbPreConfig subentryConfigMiddle = preConfigs.FirstOrDefault(m => m.ItemName == CellConfigHelper.PreConfigName.subsection);
                        DbPreConfig checkLotConfig = preConfigs.FirstOrDefault(m => m.ItemName == CellConfigHelper.PreConfigName.checkLot_SubEntryPartMiddle);
                        DbPreConfig resultResConfig = preConfigs.FirstOrDefault(m => m.ItemName == CellConfigHelper.PreConfigName.resultRes_SubentryMiddle);
                        DbPreConfig supervisorInspectionResultConfig = preConfigs.FirstOrDefault(m => m.ItemName == CellConfigHelper.PreConfigName.supervisorInspectionResult_SubentryMiddle);
                        DbPreConfig inspectionResultConfig = preConfigs.FirstOrDefault(m => m.ItemName == CellConfigHelper.CellDataInfo.constructionResult);
                        DbPreConfig countConfig = preConfigs.FirstOrDefault(m => m.ItemName == CellConfigHelper.PreConfigName.num_SubEntryPartMiddle);
                        // An extra preset receives the number of sub-sections, separately from the
                        // count of subentry rows.
                        DbPreConfig subSectionCountConfig = preConfigs.FirstOrDefault(m => m.ItemName == CellConfigHelper.PreConfigName.num_SubentryMiddle);
                        DbPreConfig sectionNodeConfig = preConfigs.FirstOrDefault(m => m.ItemName == CellConfigHelper.CellDataInfo.subentryNode);


                        //施工检查结果
                        List<string> cellDataValue = GetCellDataValue(inspectionResultConfig);
                        #endregion


                        // Extra guard compared with the other summaries: both anchor presets must
                        // carry CellSigns before any position lookup is tried.
                        if (subentryConfigBig?.CellSigns != null && subentryConfigSmall?.CellSigns != null)
                        {
                            CellSign subentryNameListCellPos = Functions.GetFirstPreCellPos(cell, subentryConfigBig.CellSigns);
                            CellSign subentryNameMiddleCellPos = Functions.GetFirstPreCellPos(cell, subentryConfigSmall.CellSigns);
                            // Both anchors must resolve to a cell, and both must be on the same
                            // sheet.
                            if (subentryNameListCellPos != null && subentryNameMiddleCellPos != null && subentryNameListCellPos.Sheet == subentryNameMiddleCellPos.Sheet)
                            {
                                #region 取出单位，分部，子分部，分项数据

                                CellSign numCellPos = Functions.GetFirstPreCellPos(cell, numConfig?.CellSigns);
                                CellSign subSectionNameCellPos = Functions.GetFirstPreCellPos(cell, subSectionConfig?.CellSigns);
                                CellSign subentryNameCellPos = Functions.GetFirstPreCellPos(cell, subentryConfigMiddle?.CellSigns);
                                CellSign checkLotCellPos = Functions.GetFirstPreCellPos(cell, checkLotConfig?.CellSigns);
                                CellSign resultResultCellPos = Functions.GetFirstPreCellPos(cell, resultResConfig?.CellSigns);
                                CellSign supervisorInspectionResultCellPos = Functions.GetFirstPreCellPos(cell, supervisorInspectionResultConfig?.CellSigns);
                                CellSign inspectionResultCellPos = Functions.GetFirstPreCellPos(cell, inspectionResultConfig?.CellSigns);
                                CellSign countCellPos = Functions.GetFirstPreCellPos(cell, countConfig?.CellSigns);
                                CellSign subSectionCountCellPos = Functions.GetFirstPreCellPos(cell, subSectionCountConfig?.CellSigns);
                                CellSign sectionNodeCellPos = Functions.GetFirstPreCellPos(cell, sectionNodeConfig?.CellSigns);

                                int numCellCol = numCellPos?.Col ?? -1;
                                int subSectionNameCellCol = subSectionNameCellPos?.Col ?? -1;
                                int subentryNameCellCol = subentryNameCellPos?.Col ?? -1;
                                int checkLotCellCol = checkLotCellPos?.Col ?? -1;
                                int resultResultCellCol = resultResultCellPos?.Col ?? -1;
                                int supervisorInspectionResultCellCol = supervisorInspectionResultCellPos?.Col ?? -1;

                                int sheetIndex = subentryNameListCellPos.Sheet;
                                int startRow = subentryNameListCellPos.Row;
                                int endRow = subentryNameMiddleCellPos.Row;
                                int cellHeight = endRow - startRow + 1;


                                // The section name comes from the preset. If it resolves to empty,
                                // model.Section is used instead.
                                string projectItemName = GetItemName(model, sectionNodeConfig?.CellDatas, sectionNodeConfig?.CellSigns, SummaryType.UNIT_Internally);

                                //最终需要显示到表格里面的子分部数据
                                List<SummarySubentryModel> subSectionCldModels = new List<SummarySubentryModel>();

                                // The number of appended lists, which is one for each sub-section
                                // that SubSectionCalculate processed on this instance.
                                int total = SummarySubentryAllModels.Count();
                                int index = 1;
                                // Flattens the lists in the order they were appended. For example,
                                // lists of 3 and 2 models become 5 rows.
                                foreach (var subentryitems in SummarySubentryAllModels)
                                {
                                    foreach (var subentryitem in subentryitems)
                                    {
                                        // Renumbers Id from 1 across all lists, giving 1 to 5 in
                                        // the example. This overwrites the Id on the shared model
                                        // objects themselves.
                                        subentryitem.Id = index;
                                        subSectionCldModels.Add(subentryitem);
                                        index = index + 1;
                                    }
                                }

                                // The number of flattened rows. It decides the sheets needed and
                                // fills the count cell.
                                int parSubentryCountInTable = subSectionCldModels.Count();

                                #endregion

                                #region 取出施工现场检查结果
                                string textResult = string.Empty;
                                var lstConfig = VeldeVo.ZL.Service.Configuration.UserConfigService.EvaluateConfigService.Current?.Config?.EvaluateResultRange;
                                if (String.IsNullOrEmpty(lstConfig))
                                {
                                    lstConfig = "1";//默认合格和不合格
                                }
                                if (lstConfig == "1" || lstConfig == "3")
                                {
                                    // The same problem-marker test as the other levels, run over
                                    // every flattened subentry row.
                                    if (subSectionCldModels.FirstOrDefault(t => t.Inspect.Contains("存在问题") || t.Inspect.Contains("×")) != null)
                                    {
                                        textResult = cellDataValue[1];
                                    }
                                    else
                                    {
                                        textResult = cellDataValue[0];
                                    }

                                    if (inspectionResultCellPos != null)
                                        cell.SetCellString(inspectionResultCellPos, textResult);
                                }


                                // The count cell receives the number of subentry rows, for example
                                // 5.
                                if (countCellPos != null)
                                    cell.SetCellString(countCellPos, parSubentryCountInTable.ToString());


                                // The sub-section count cell receives the number of lists, for
                                // example 2.
                                if (subSectionCountCellPos != null)
                                    cell.SetCellString(subSectionCountCellPos, total.ToString());

                                if (sectionNodeCellPos != null)
                                    cell.SetCellString(sectionNodeCellPos, projectItemName);
                                #endregion

                                #region 往扩展区内填写分项扩展区数据
                                //删除表格内部复制的sheet，根据数据添加sheet
                                int currentSheetNumber = cell.GetTotalSheets();

                                //删除扩展区的旧数据
                                this.ClearSubentryModelList(
                                    cell,
                                    startRow,
                                    endRow,
                                    numCellCol,
                                    subSectionNameCellCol,
                                    subentryNameCellCol,
                                    checkLotCellCol,
                                    resultResultCellCol,
                                    supervisorInspectionResultCellCol
                                    );

                                //删除旧的扩展表
                                if (currentSheetNumber > 1)
                                {
                                    // Leaves only sheet 0 by deleting index 1 repeatedly, as in
                                    // the other summaries.
                                    for (int i = 1; i < currentSheetNumber; i++)
                                    {
                                        cell.DeleteSheet(1);
                                    }
                                }

                                //需要增加的扩展区数量
                                if (cellHeight > 0 && parSubentryCountInTable > 0)
                                {
                                    // Ceiling division. For example, 5 rows with cellHeight 4 give
                                    // 2 sheets.
                                    int needSheetCount = (parSubentryCountInTable + cellHeight - 1) / cellHeight;

                                    for (int i = 1; i < needSheetCount; i++)
                                    {
                                        cell.CopySheet(sheetIndex, string.Format("主表格左{0}", i + 1));
                                    }

                                    //往扩展区添加数据
                                    this.SetSubentryModelList(
                                           cell,
                                           subSectionCldModels,
                                           startRow,
                                           endRow,
                                           needSheetCount,
                                           numCellCol,
                                           subSectionNameCellCol,
                                           subentryNameCellCol,
                                           checkLotCellCol,
                                           resultResultCellCol,
                                           supervisorInspectionResultCellCol);
                                }
                                #endregion
                            }
                        }
                    }
                }


                // Save and sync follow the same rules as in the other two summaries. There is no
                // cell data JSON update at this level.
                if (cellPack.Save())
                {
                    string fileKey = Path.GetFileNameWithoutExtension(sectionFilePath);
                    string syncKey = "project_" + fileKey;
                    if (ProjectMge.PackInfoMge.IsCloudProject() && ProjectMge.DatasMge.RecordExists(fileKey))
                    {
                        ProjectMge.SyncDataMge.SetUpdateOper(syncKey, typeof(DbProjectDatas).Name);
                    }
                }
            }
        }

        #endregion

        #region 私有

        /// <summary>
        /// Returns the pair of texts to write, with the pass text at index 0 and the problem text
        /// at index 1. The values come from the preset's Common cell-data entry when present.
        /// isSupervisor picks which defaults are used.
        /// </summary>
        private List<string> GetCellDataValue(DbPreConfig config, bool isSupervisor = false)
        {
            List<CellDataExt> cellDataExts = new List<CellDataExt>();
            List<string> cellDataValue = new List<string>();

            // A null preset or null CellDatas leaves the list empty, so only defaults are
            // returned.
            if (config?.CellDatas != null)
            {
                cellDataExts = Converter<List<CellDataExt>>.JsonDeserialize(config.CellDatas) ?? new List<CellDataExt>();
            }

            // Only the first entry whose type is Common is used.
            var data = cellDataExts.FirstOrDefault(m => m.TypeId == (int)CellDataExtType.Common);

            if (data != null)
            {
                // The entry's value is split on the separator constant. A value with two parts
                // gives a custom pass and problem text.
                cellDataValue = Functions.SplitString(data.Value, CellConfigHelper.StrSymbol.shuxianyinhao);
            }

            // If nothing was configured, both texts come from the defaults: the construction pair
            // or the supervisor pair.
            if (cellDataValue.Count == 0)
            {
                if (!isSupervisor)
                {
                    cellDataValue.Add("符合要求");
                    cellDataValue.Add("存在问题");
                }
                else
                {
                    cellDataValue.Add("合格");
                    cellDataValue.Add("不合格");
                }

            }
            else if (cellDataValue.Count == 1)
            {
                // If only the pass text was configured, just the default problem text is added, so
                // index 1 always exists.
                if (!isSupervisor)
                {
                    cellDataValue.Add("存在问题");
                }
                else
                {
                    cellDataValue.Add("不合格");
                }
            }

            // When three or more parts are configured, all of them are returned, but callers read
            // only indexes 0 and 1.
            return cellDataValue;
        }

        /// <summary>
        /// Resolves a summary's display name from the preset's name item. If that resolves to
        /// empty, the level's structure name is used, chosen by type.
        /// </summary>
        private string GetItemName(BuildingStructNodeNameModel model, string cellDatas, string cellSigns,
            SummaryType type)
        {
            string itemName = string.Empty;

            // When either string is null, no fallback applies and an empty string is returned.
            if (cellDatas != null && cellSigns != null)
            {
                // Only the first entry of the deserialized signs list is used. A null list gives a
                // null sign.
                var cellSign = Converter<List<CellSignExt>>.JsonDeserialize(cellSigns)?.FirstOrDefault();
                // The name item is taken from the cell datas for that sign and then resolved
                // against the model's structure names.
                itemName = DelayedLoad.GetConfigAttributeByTypeOneAndThree(DelayedLoad.GetNameItem(cellDatas, cellSign, CellDataExtType.Name), model);
                // The fallback applies only when the preset exists but resolves to an empty name.
                if (string.IsNullOrEmpty(itemName))
                {
                    // UNIT_Internally returns the section name and SUBSECTION_Internally returns
                    // the sub-section name. Any other type, including SUBENTRY_Internally, returns
                    // the subentry name.
                    if (type == SummaryType.UNIT_Internally)
                        return model.Section;
                    else if (type == SummaryType.SUBSECTION_Internally)
                        return model.SubSection;
                    else
                        return model.Subentry;
                }
            }

            // Either the resolved name, or an empty string when the preset data was missing.
            return itemName;
        }
        #endregion
    }
}
