/*
 * Generates the raw-data worksheets of a cost template from the items picked in a selection
 * dialog. Each selected item is copied once per measurement into a flat list. That list is merged
 * with data read back from any raw sheets that already exist, then turned into a queue and spread
 * over as many new sheets as the configured row band needs. Project, building-structure and
 * sheet-name details go into their configured cells first. Each queued row then gets its name,
 * criterion, position and record values, and the matching allowed ranges are collected. Finally
 * the ranges can be stored and automatic evaluation run over the same row band and record column.
 */
using DevExpress.Mvvm.POCO;
using DevExpress.Xpf.Grid;
using GalaSoft.MvvmLight;
using VeldeVo.ZL.ComOp;
using VeldeVo.ZL.Bussiness;
using VeldeVo.ZL.Bussiness.CellDataOper;
using VeldeVo.ZL.Bussiness.Message;
using VeldeVo.ZL.Bussiness.TreeListOper;
using VeldeVo.ZL.Cell.WinCell.Base;
using VeldeVo.ZL.Core;
using VeldeVo.ZL.Core.Log;
using VeldeVo.ZL.DBSqlite;
using VeldeVo.ZL.DBSqlite.Model;
using VeldeVo.ZL.Entity.Entities.CellConfig;
using VeldeVo.ZL.Entity.Entities.Project;
using VeldeVo.ZL.Entity.Entities.Settting;
using VeldeVo.ZL.Entity.Entities.Template;
using VeldeVo.ZL.Entity.Enum;
using VeldeVo.ZL.ExportTemplateControl;
using VeldeVo.ZL.Library;
using VeldeVo.ZL.Library.CostPriceResult;
using VeldeVo.ZL.Library.CostSection;
using VeldeVo.ZL.Library.CostSections;
using VeldeVo.ZL.Library.Inequation;
using VeldeVo.ZL.Objects.Convert;
using VeldeVo.ZL.GARTEREL.Bussiness;
using VeldeVo.ZL.GARTEREL.Controls.Converter;
using VeldeVo.ZL.GARTEREL.Controls.Models;
using VeldeVo.ZL.GARTEREL.Global;
using VeldeVo.ZL.GARTEREL.Pack;
using VeldeVo.ZL.Service;
using VeldeVo.ZL.Service.Configuration.UserConfigService;
using VeldeVo.ZL.Service.Models;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using CommonServiceLocator;
using System.Text.RegularExpressions;
using GalaSoft.MvvmLight.CommandWpf;
using System.Windows;
using VeldeVo.ZL.GARTEREL.Controls.CommonControls;
using VeldeVo.ZL.GARTEREL.Controls.CommonControls.DXSplashScreen;
using VeldeVo.ZL.GARTEREL.Viewer;

namespace VeldeVo.ZL.GARTEREL.ViewModels
{
    public partial class DocumentViewModel : ViewModelBase, IMessageRegistor
    {
        /// <summary>
        /// Builds the raw-data worksheets: copies project info into configured cells, expands each
        /// selected check item into one row per measurement, fills rows sheet by sheet between the
        /// configured start and end rows, and optionally stores allowed ranges and runs evaluation.
        /// Any exception is logged and shown to the user; a failure leaves whatever sheets were
        /// already written.
        /// </summary>
        private void BuildOriginalData()
        {
            WaitingView.Show("正在生成原数据，请稍后...");
            // The waiting view opened just above is closed in the finally block, so every early
            // return below also clears it.
            try
            {
                _cellLearningDataOper.ShowSetVarconfigView();
                // dicVars holds the variable values that every later InequationRandomize call uses
                // to resolve GB expressions, so it is filled before any record is generated.
                this.dicVars = _cellDataOperation.GetVarExpressParam();
                ObservableCollection<BuildOriginalViewDto> originalDtos = frm.ViewModel.OriginalList;
                this.SynActoffect(vDtos, originalDtos);
                string projectCells = string.Empty;
                // The project text comes from the cell named by the last sign of the
                // BuildProjectConfig pre-config; it stays empty when that config or sign is
                // missing and is later joined into the sheet-name value.
                DbPreConfig dbPreConfigs = _cellDataOperation.GetPreConfigs().Where(x => x.ConfigType == (int)PreConfigType.BuildProjectConfig).FirstOrDefault();
                if (dbPreConfigs != null)
                {
                    CellSignExt sign = Converter<List<CellSignExt>>.JsonDeserialize(dbPreConfigs.CellSigns).LastOrDefault();
                    if (sign != null)
                    {
                        CellSign pos = this.cellOper.GetCellPos(sign.CellVar);
                        projectCells = this.cellOper.GetCellString(pos);
                    }
                }
                int acceptNumber = originalDtos.Where(x => x.IsSelected).Sum(x => x.ActOffset);
                int startRow = 0;
                Queue<BuildOriginalViewDto> queueOriginals = new Queue<BuildOriginalViewDto>();

                // Nothing selected means nothing is built; the method returns before any sheet is
                // touched.
                List<BuildOriginalViewDto> originalList = originalDtos.Where(x => x.IsSelected).ToList();
                if (originalList.Count <= 0)
                {
                    return;
                }
                List<BuildOriginalViewDto> multipleList = new List<BuildOriginalViewDto>();
                // Expands each named item into ActOffset copies, one per measurement; items with
                // an empty ProjectName are dropped. For example, ActOffset 3 with two
                // PositionContents gives three copies whose positions are the first, the second
                // and an empty string.
                foreach (BuildOriginalViewDto buildOriginalDto in originalList)
                {
                    if (!string.IsNullOrEmpty(buildOriginalDto.ProjectName))
                    {
                        for (int i = 0; i < buildOriginalDto.ActOffset; i++)
                        {
                            string selectPositionContent = string.Empty;
                            if (buildOriginalDto.PositionContents != null && buildOriginalDto.PositionContents.Count > i)
                            {
                                selectPositionContent = buildOriginalDto.PositionContents[i];
                            }

                            BuildOriginalViewDto multipleOriginalDto = new BuildOriginalViewDto
                            {
                                ActOffset = buildOriginalDto.ActOffset,
                                AllowOffset = buildOriginalDto.AllowOffset,
                                Criterion = buildOriginalDto.Criterion,
                                GBExpress = buildOriginalDto.GBExpress,
                                IsSelected = buildOriginalDto.IsSelected,
                                MinOffset = buildOriginalDto.MinOffset,
                                ProjectName = buildOriginalDto.ProjectName,
                                TypeName = buildOriginalDto.TypeName,
                                JudgeModel = buildOriginalDto.JudgeModel,
                                AssConfigId = buildOriginalDto.AssConfigId,
                                IsCountProjecs = buildOriginalDto.IsCountProjecs,
                                SelectPositionContents = selectPositionContent,
                            };
                            // TotalCount records how many measurement copies the item produced; it
                            // is serialized into each record cell's note later on.
                            multipleOriginalDto.JudgeModel.TotalCount = buildOriginalDto.ActOffset;
                            multipleList.Add(multipleOriginalDto);
                        }
                    }
                }

                List<DbItemConfig> dbCellConfig = new List<DbItemConfig>();
                List<DbPreConfig> pcellConfigs = new List<DbPreConfig>();
                // This local cellOper is bound to the template's database file and cell path, and
                // the item configs and pre-configs are read through it. Later writes go partly
                // through this instance and partly through the this.cellOper field.
                ICellOper cellOper = CellOperFactory.GetCellOper(msg.tempNode.TemplateMge.DbFile, msg.tempNode.CellPath);
                VeldeVo.ZL.Bussiness.CellDataOper.ICellConfigOper cellConfigOper = new VeldeVo.ZL.Bussiness.CellDataOper.CellConfigOper();
                cellConfigOper._cellPack = cellOper.PmPack;
                dbCellConfig = cellConfigOper.GetItemConfigs();
                pcellConfigs = cellConfigOper.GetPreConfigs();
                int originEndCell = -1;
                // Fills startRow and originEndCell by ref from the pre-configs. Both rows are
                // inclusive, so one sheet holds originEndCell - startRow + 1 data rows.
                new CellOperFunction(cellOper.PmPack.Container).GetOriginalStartEndRow(pcellConfigs, ref startRow, ref originEndCell);

                CellSign pointX = new CellSign();
                CellSign pointXs = new CellSign();
                CellSign asCell = new CellSign();
                // The brand and servant pre-configs each give one target cell, taken from the last
                // sign of their JSON list; the building-structure names are written into these
                // cells further down.
                DbPreConfig auxiliaryCofig = pcellConfigs.Where(x => x.ConfigType == (int)PreConfigType.BuildBrandConfig).FirstOrDefault();
                if (auxiliaryCofig != null)
                {
                    CellSignExt signExt = Converter<List<CellSignExt>>.JsonDeserialize(auxiliaryCofig.CellSigns).LastOrDefault();
                    if (signExt != null)
                    {
                        pointX = cellOper.GetCellPos(signExt.CellVar);
                    }
                }
                DbPreConfig stationalCofig = pcellConfigs.Where(x => x.ConfigType == (int)PreConfigType.BuildServantConfig).FirstOrDefault();
                if (stationalCofig != null)
                {
                    CellSignExt signExt = Converter<List<CellSignExt>>.JsonDeserialize(stationalCofig.CellSigns).LastOrDefault();
                    if (signExt != null)
                    {
                        pointXs = cellOper.GetCellPos(signExt.CellVar);
                    }
                }

                // Each column stays -1 when its pre-config or sign is missing, and a -1 column is
                // skipped when rows are written.
                int recordCol = -1;
                int affliationCol = -1;
                int selectCol = -1;
                int originalCol = -1;
                int costColType = -1;
                // The AffliationType config sets selectCol, where row names go, and the
                // SelectPosition config sets affliationCol, where the criterion and the
                // project-name note go. The variable names are swapped relative to the config
                // types.
                DbPreConfig cConfigRecord = pcellConfigs.Where(x => x.ConfigType == (int)PreConfigType.AffliationType).FirstOrDefault();
                if (cConfigRecord != null)
                {
                    CellSignExt signExt = Converter<List<CellSignExt>>.JsonDeserialize(cConfigRecord.CellSigns).LastOrDefault();
                    if (signExt != null)
                    {
                        selectCol = cellOper.GetCellPos(signExt.CellVar).Col;
                    }
                }
                cConfigRecord = pcellConfigs.Where(x => x.ConfigType == (int)PreConfigType.SelectPosition).FirstOrDefault();
                if (cConfigRecord != null)
                {
                    CellSignExt signExt = Converter<List<CellSignExt>>.JsonDeserialize(cConfigRecord.CellSigns).LastOrDefault();
                    if (signExt != null)
                    {
                        affliationCol = cellOper.GetCellPos(signExt.CellVar).Col;
                    }
                }
                cConfigRecord = pcellConfigs.Where(x => x.ConfigType == (int)PreConfigType.OriginalAssociationConfig).FirstOrDefault();
                if (cConfigRecord != null)
                {
                    CellSignExt signExt = Converter<List<CellSignExt>>.JsonDeserialize(cConfigRecord.CellSigns).LastOrDefault();
                    if (signExt != null)
                    {
                        originalCol = cellOper.GetCellPos(signExt.CellVar).Col;
                    }
                }
                // The record config keeps the full cell in asCell for BuildOriginalSheet as well
                // as its column. Record values are written from recordCol rightwards, and merges
                // span recordCol to recordCol + 9.
                cConfigRecord = pcellConfigs.Where(x => x.ConfigType == (int)PreConfigType.OriginalRecordItemConfig).FirstOrDefault();
                if (cConfigRecord != null)
                {
                    CellSignExt signExt = Converter<List<CellSignExt>>.JsonDeserialize(cConfigRecord.CellSigns).LastOrDefault();
                    if (signExt != null)
                    {
                        asCell = cellOper.GetCellPos(signExt.CellVar);
                        recordCol = asCell.Col;
                    }
                }
                cConfigRecord = pcellConfigs.Where(x => x.ConfigType == (int)PreConfigType.CostPriceSelected).FirstOrDefault();
                if (cConfigRecord != null)
                {
                    CellSignExt signExt = Converter<List<CellSignExt>>.JsonDeserialize(cConfigRecord.CellSigns).LastOrDefault();
                    if (signExt != null)
                    {
                        costColType = cellOper.GetCellPos(signExt.CellVar).Col;
                    }
                }

                // A start index of 0 means no raw sheets exist yet, so new sheets begin at the
                // current total count and are appended after the existing sheets.
                int originalIndex = this.cellOper.GetTotalSheets();
                int curOriginIndex = this.cellOper.GetStartOriginIndex();
                if(curOriginIndex == 0)
                {
                    curOriginIndex = originalIndex;
                }
                bool isExistCondiguous = this.cellOper.CheckOriginalSheet();
                if (isExistCondiguous)
                {
                    // Reads back the originalIndex - curOriginIndex raw sheets that already exist,
                    // using the same row band and columns. Their values are folded into the
                    // expanded list so that earlier records, names and remarks can be reused.
                    List<BuildOriginalViewDto> buildOriginalViews = this.GetExistsOriginInfo(curOriginIndex, originalIndex - curOriginIndex,
                   startRow, originEndCell, affliationCol, selectCol, originalCol, recordCol, costColType);
                    this.IntegrationOriginalDtos(multipleList, buildOriginalViews);
                }

                // Produces one queue entry per data row, shaped by multipleAcceptItem; each row of
                // each new sheet dequeues exactly one entry.
                queueOriginals = this.GetOriginalData(multipleList, multipleAcceptItem);
                // The sheet count is the number of queued rows divided by the rows per sheet,
                // rounded up. For example, 25 entries with startRow 5 and originEndCell 14 give 10
                // rows per sheet and ceil(2.5) = 3 sheets.
                double newCount = Math.Ceiling((double)queueOriginals.Count / (originEndCell - startRow + 1));
                int newIndex = (int)newCount;
                if (newCount > newIndex)
                    newIndex++;

                // The sheet index must stay within 255. With curOriginIndex 250, six more sheets
                // would reach 256, so the build is refused before anything is deleted or written.
                if (curOriginIndex + newIndex > 255)
                {
                    PmShowBox.ShowConfirmBox(MessageBoxType.Error, "造价原始工作表数量不能超过255, 请先设置【造价工作表控台设置】中的【原始工作表个数】");
                    return;
                }

                if (isExistCondiguous)
                {
                    // Old raw sheets are removed only after the limit check passes; their content
                    // has already been captured by GetExistsOriginInfo.
                    this.cellOper.DeleteOriginalSheet();
                }
                foreach (DbItemConfig itemConfig in dbCellConfig)
                {
                    // For each item config, the project-info text for its ItemName goes into every
                    // listed cell on sheet 0; the sheet index from the parsed position is replaced
                    // with 0.
                    List<string> strCells = Converter<List<string>>.JsonDeserialize(itemConfig.CellSigns);
                    string content = this.projectOperation.GetInfoContent(itemConfig.ItemName);
                    foreach (string str in strCells)
                    {
                        CellSign poss = cellOper.GetCellPos(str);
                        CellSign pos = new CellSign(poss.Col, poss.Row, 0);
                        cellOper.SetCellString(pos, content);
                    }
                }

                if ( pointX!=null||pointXs!=null)
                {
                    // Maps the current node's division, subdivision, project and sub-item ids to
                    // building-structure node names; any id without a match leaves that name null.
                    DbTemplateBuildingStruct[] templateBuilds = TemplateBuildingStructManager.GetTemplateBuildingStructByPackId(packGuid) ?? new List<DbTemplateBuildingStruct>().ToArray();

                    DbProjectNodes node = msg.CurNode.ProjectMge.NodesMge.Get(msg.CurNode.Id.ToString());
                    CommonParam.BuildingStructNodeNameModel nodeNameCacheModel = new CommonParam.BuildingStructNodeNameModel
                    {
                        Section = templateBuilds.FirstOrDefault(x => x.AutoId == node.DivisionId)?.NodeName,
                        SubSection = templateBuilds.FirstOrDefault(x => x.AutoId == node.SubDivisionId)?.NodeName,
                        Subentry = templateBuilds.FirstOrDefault(x => x.AutoId == node.ProjectId)?.NodeName,
                        SubentryPart = templateBuilds.FirstOrDefault(x => x.AutoId == node.SubItemId)?.NodeName,
                    };

                    // A composed value is written only when it is non-empty, so a config with no
                    // usable data leaves its target cell as it was.
                    string preValue = GetItemName(nodeNameCacheModel, auxiliaryCofig?.CellDatas, auxiliaryCofig?.CellSigns);
                    if (pointX != null && !string.IsNullOrEmpty(preValue))
                    {
                        cellOper.SetCellString(pointX, preValue);
                    }

                    string preValueStr = GetItemName(nodeNameCacheModel, stationalCofig?.CellDatas, stationalCofig?.CellSigns);
                    if (pointXs != null && !string.IsNullOrEmpty(preValueStr))
                    {
                        cellOper.SetCellString(pointXs, preValueStr);
                    }
                }

                // Creates the newIndex raw sheets from the template before they are filled; on
                // failure the method reports the error and stops before filling any rows.
                if (!this.BuildOriginalSheet(cellOper, msg.CurNode.ProjectMge.DbFile, newIndex, multipleAcceptItem, asCell, startRow, originEndCell))
                {
                    PmShowBox.ShowConfirmBox(MessageBoxType.Error, "生成原始数据时出现错误，请检查数据库或模板");
                    return;
                }

                // outRangeDto gathers the record cells of one run of rows that share an
                // AssConfigId, and outs collects the finished ranges for SetCellRang.
                List<OutRangeDto> outs = new List<OutRangeDto>();
                OutRangeDto outRangeDto = new OutRangeDto
                {
                    Cells = new List<CellSign>()
                };
                for (int k = 0; k < newIndex; k++)
                {
                    // newProName tracks the last row name written on the current sheet. Resetting
                    // it here means the first row of every sheet shows a full name instead of "@".
                    string newProName = string.Empty;

                    //生成原工作表名称信息项位置
                    foreach (DbPreConfig preConfig in pcellConfigs)
                    {
                        // A trailing three-digit suffix is stripped before splitting on
                        // underscores. For example, a node name like "Foo_03_001" becomes ["Foo",
                        // "03"], giving pageSerial "03" and proName "Foo-" followed by the project
                        // cell text; other shapes leave both empty.
                        string[] sheetNodeName = Regex.Replace(_curNode.NodeName, @"_\d{3}$", "").Split('_');
                        string proName = string.Empty;
                        string pageSerial = string.Empty;

                        if (sheetNodeName.Length == 2)
                        {
                            pageSerial = sheetNodeName[1];
                            proName = string.Format("{0}-{1}", sheetNodeName[0], projectCells);
                        }

                        List<CellSignExt> cellSigns = Converter<List<CellSignExt>>.JsonDeserialize(preConfig.CellSigns);
                        string value = string.Empty;

                        // Only these four item names produce a value: the sheet number is k + 1
                        // and the total is newIndex. Any other pre-config leaves value empty, and
                        // nothing is written for it.
                        switch (preConfig.ItemName)
                        {
                            case "原工作表序号":
                                value = (k + 1).ToString();
                                break;

                            case "原工作表名称索引":
                                value = pageSerial;
                                break;

                            case "原工作表名称":
                                value = proName;
                                break;

                            case "造价原始工作表总个数":
                                value = newIndex.ToString();
                                break;
                        }

                        if (!string.IsNullOrEmpty(value))
                        {
                            foreach (CellSignExt cSign in cellSigns)
                            {
                                CellSign cellPos = cellOper.GetCellPos(cSign.CellVar);
                                // The configured cell position is moved onto the raw sheet being
                                // filled, at index curOriginIndex + k.
                                CellSign pPos = new CellSign(cellPos.Col, cellPos.Row, curOriginIndex + k);
                                this.cellOper.SetCellString(pPos, value);
                            }
                        }
                    }

                    for (int i = startRow; i <= originEndCell; i++)
                    {
                        if (queueOriginals.Count > 0)
                        {
                            BuildOriginalViewDto buildOriginalDto = queueOriginals.Dequeue();
                            // A change of AssConfigId starts a new range. Consecutive rows with
                            // the same id keep adding their cells to one OutRangeDto.
                            if (outRangeDto.AssConfigId != buildOriginalDto.AssConfigId)
                            {
                                outRangeDto = new OutRangeDto
                                {
                                    Cells = new List<CellSign>()
                                };
                            }
                            string pName = string.Empty;
                            // A run of equal names on one sheet is shown as a full name followed
                            // by "@" marks. For example, rows named A, A, B give A, @, B. A stored
                            // "@" from an older sheet is expanded to the item name only when it
                            // would be the sheet's first name.
                            if (!string.IsNullOrEmpty(buildOriginalDto.OriginalProName))
                            {
                                if (buildOriginalDto.OriginalProName.Equals("@"))
                                {
                                    if (string.IsNullOrEmpty(newProName))
                                    {
                                        pName = string.IsNullOrEmpty(buildOriginalDto.AllowOffset)
                                      ? buildOriginalDto.ProjectName
                                      : string.Format("{0}({1})", buildOriginalDto.ProjectName, buildOriginalDto.AllowOffset);

                                        newProName = pName;
                                    }
                                    else
                                    {
                                        pName = "@";
                                    }
                                }
                                else if (buildOriginalDto.OriginalProName.Equals(newProName))
                                {
                                    pName = "@";
                                }
                                else
                                {
                                    pName = buildOriginalDto.OriginalProName;
                                    newProName = pName;
                                }
                            }
                            else
                            {
                                // The display name is the ProjectName, with AllowOffset appended
                                // in parentheses when it is present, as in "Item(5)".
                                pName = string.IsNullOrEmpty(buildOriginalDto.AllowOffset)
                               ? buildOriginalDto.ProjectName
                               : string.Format("{0}({1})", buildOriginalDto.ProjectName, buildOriginalDto.AllowOffset);
                                if (pName.Equals(newProName))
                                {
                                    pName = "@";
                                }
                                else
                                {
                                    newProName = pName;
                                }
                            }
                            List<string> records = new List<string>();
                            // In work-item mode, a work-item row gets its ten record columns
                            // merged and a CurRowCount of 0, so it produces no record values. A
                            // row that is neither counted nor backed by a GB express is merged and
                            // given one record slot.
                            if (multipleAcceptItem == (int)AcceptItemType.AcceptWorkItem)
                            {
                                if (buildOriginalDto.IsWordItem)
                                {
                                    this.cellOper.MergeCell(curOriginIndex + k, recordCol, i, recordCol + 9, i);
                                    buildOriginalDto.CurRowCount = 0;
                                }
                                else
                                {
                                    if (!buildOriginalDto.IsCountProjecs&&string.IsNullOrEmpty(buildOriginalDto.GBExpress))
                                    {

                                        this.cellOper.MergeCell(curOriginIndex + k, recordCol, i, recordCol + 9, i);
                                        buildOriginalDto.CurRowCount = 1;
                                    }

                                    // Each record slot keeps the value read back from the old
                                    // sheet. When there is none, one random value is drawn from
                                    // the GB expression; when there is neither, it stays empty so
                                    // the column positions still line up.
                                    for (int j = 0; j < buildOriginalDto.CurRowCount; j++)
                                    {
                                        if (!string.IsNullOrEmpty(buildOriginalDto.OriginalRecords[j]))
                                        {
                                            records.Add(buildOriginalDto.OriginalRecords[j]);
                                        }
                                        else if (!string.IsNullOrEmpty(buildOriginalDto.GBExpress))
                                        {
                                            // GBExpress is a ';'-separated string: part 0 is the
                                            // expression, part 1 the divisor and part 2 the offset
                                            // passed to the randomizer. For example, "x>1;2;1.5"
                                            // randomizes "x>1" with offset 1.5.
                                            string[] outOriginalArr = buildOriginalDto.GBExpress.Split(';');
                                            double offset = 0;

                                            if (outOriginalArr.Length > 2)
                                            {
                                                offset = Functions.GetStrDouble(outOriginalArr[2]);
                                            }

                                            string expressCal = buildOriginalDto.GBExpress.Split(';')[0];

                                            if (!string.IsNullOrEmpty(expressCal))
                                            {
                                                outRangeDto.GBExpress = expressCal;
                                                InequationRandomize randomize = new InequationRandomize();
                                                List<string> rangeList = randomize.GetDoubleRandom(expressCal, 1, this.dicVars, offset);
                                                records.Add(rangeList.FirstOrDefault());
                                            }
                                            else
                                            {
                                                records.Add(string.Empty);
                                            }
                                        }
                                        else
                                        {
                                            records.Add(string.Empty);
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // In the other accept mode each row holds at most one record: the
                                // old column value, otherwise one random value from the
                                // expression. When neither exists, the record list stays empty.
                                if (!string.IsNullOrEmpty(buildOriginalDto.OriginalColRecord))
                                {
                                    records.Add(buildOriginalDto.OriginalColRecord);
                                }
                                else if (!string.IsNullOrEmpty(buildOriginalDto.GBExpress))
                                {
                                    string[] outOriginalArr = buildOriginalDto.GBExpress.Split(';');
                                    double offset = 0;

                                    if (outOriginalArr.Length > 2)
                                    {
                                        offset = Functions.GetStrDouble(outOriginalArr[2]);
                                    }

                                    string expressCal = buildOriginalDto.GBExpress.Split(';')[0];

                                    if (!string.IsNullOrEmpty(expressCal))
                                    {
                                        outRangeDto.GBExpress = expressCal;
                                        InequationRandomize randomize = new InequationRandomize();
                                        List<string> rangeList = randomize.GetDoubleRandom(expressCal, 1, this.dicVars, offset);
                                        records.Add(rangeList.FirstOrDefault());
                                    }
                                }
                            }

                            // The position read back from the old sheet replaces the new one only
                            // for single-record rows.
                            if (!string.IsNullOrEmpty(buildOriginalDto.OriginalSelectPositionContents)
                                && buildOriginalDto.CurRowCount == 1)
                            {
                                buildOriginalDto.SelectPositionContents = buildOriginalDto.OriginalSelectPositionContents;
                            }

                            // Remarks read back from the old sheet go into the cost-type column of
                            // the same row.
                            if (!string.IsNullOrEmpty(buildOriginalDto.OriginalColRemarks))
                            {
                                CellSign cSign = new CellSign(costColType, i, curOriginIndex + k);
                                this.cellOper.SetCellString(cSign, buildOriginalDto.OriginalColRemarks);
                            }

                            // The criterion goes into this column, with the item's project name
                            // attached as a cell note.
                            if (affliationCol != -1)
                            {
                                CellSign cSign = new CellSign(affliationCol, i, curOriginIndex + k);
                                this.cellOper.SetCellString(cSign, buildOriginalDto.Criterion);
                                this.cellOper.SetCellNote(cSign, buildOriginalDto.ProjectName);
                            }

                            if (selectCol != -1)
                            {
                                CellSign cSign = new CellSign(selectCol, i, curOriginIndex + k);
                                this.cellOper.SetCellString(cSign, pName);
                            }

                            if (originalCol != -1)
                            {
                                CellSign cSign = new CellSign(originalCol, i, curOriginIndex + k);
                                this.cellOper.SetCellString(cSign, buildOriginalDto.SelectPositionContents);
                            }

                            //自动评定
                            if (recordCol != -1 && TableConfigService.Current.Config.AutoImportLearnData)
                            {
                                for (int j = 0; j < records.Count; j++)
                                {
                                    CellSign cSign = new CellSign(recordCol + j, i, curOriginIndex + k);
                                    this.cellOper.SetCellString(cSign, records[j]);
                                    buildOriginalDto.JudgeModel.CurRowCount = records.Count;
                                    this.cellOper.SetCellNote(cSign, Converter<JudgeCellOrignModel>.JsonSerialize(buildOriginalDto.JudgeModel));
                                    outRangeDto.Cells.Add(cSign);
                                    // While the range's AssConfigId is still 0, its limits are
                                    // worked out from the GB expression and the range is added to
                                    // outs. Once the id is set from the row, later cells only join
                                    // the same Cells list.
                                    if (outRangeDto.AssConfigId == 0)
                                    {
                                        string[] outOriginalArr = (buildOriginalDto.GBExpress ?? string.Empty).Split(';');
                                        double offset = 0;

                                        if (outOriginalArr.Length > 2)
                                        {
                                            offset = Functions.GetStrDouble(outOriginalArr[2]);
                                        }

                                        string strExpress = outOriginalArr[0];
                                        if (!string.IsNullOrEmpty(strExpress))
                                        {
                                            double dDivisor = 0;
                                            // Part 1 of the GB expression, parsed as a number and
                                            // left at 0 when parsing fails, is stored as the
                                            // range's OverbiasRate.
                                            double.TryParse(outOriginalArr[1], out dDivisor); //除数
                                            outRangeDto.OverbiasRate = dDivisor;

                                            InequationRandomize randomize = new InequationRandomize();
                                            List<double> strSection = randomize.GetSectionByExpression(strExpress, this.dicVars, offset);

                                            double attribute = 0;
                                            // Limits are widened by the factor in part 2, dividing
                                            // or multiplying according to sign. For example, a
                                            // section [2, 8] with factor 1.5 gives a lower limit
                                            // of 1.333 and an upper limit of 12, while a lower
                                            // bound of -4 becomes -6. The unscaled bounds are kept
                                            // as the common limits.
                                            if (outOriginalArr.Length > 2 && double.TryParse(outOriginalArr[2], out attribute))
                                            {
                                                outRangeDto.UpperLimit = strSection[1] > 0 ? strSection[1] * attribute : strSection[1] / attribute; //上限
                                                outRangeDto.LowLimit = strSection[0] > 0 ? strSection[0] / attribute : strSection[0] * attribute;//下限
                                                outRangeDto.CommonLowLimit = strSection[0];// 初始下限值

                                                outRangeDto.CommonUpperLimit = strSection[1]; //初始上限值
                                                outRangeDto.AssConfigId = buildOriginalDto.AssConfigId;
                                            }
                                        }
                                        outs.Add(outRangeDto);
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Rows left after the queue runs out are blanked by merging their ten
                            // record columns.
                            this.cellOper.MergeCell(curOriginIndex + k, recordCol, i, recordCol + 9, i);
                        }
                    }
                }

                // Ranges are stored only when no raw sheets existed before this build and
                // automatic import is on; SuperPartialNumber comes from the learn-data settings.
                if (!isExistCondiguous && TableConfigService.Current.Config.AutoImportLearnData)
                {
                    this._cellDataOperation.SetCellRang(outs, LearnDataConfigService.Current.Config.SuperPartialNumber);
                }
                WaitingView.Show("正在数据评定...");

                // Evaluation runs over the same row band and record column that were just filled,
                // and only when automatic evaluation is enabled.
                if (LearnDataConfigService.Current.Config.AutoEvaluation)
                {
                    _cellJudgeOper.JudgeCellOper(new JudgeCellMessage()
                    {
                        CurNode = msg.CurNode,
                        TempNode = msg.tempNode,
                        OriginEndCell = originEndCell,
                        OriginStartCell = startRow,
                        OriginalColRecord = recordCol
                    }, false);
                }
            }
            catch (Exception exception)
            {
                // Any failure is logged and reported. Sheets already deleted or written stay as
                // they are, because nothing is rolled back.
                PmLogFactory.Instance.Fatal(exception.Message, exception);
                PmShowBox.ShowConfirmBox(MessageBoxType.Error, "生成原始数据时出现错误，请检查数据库或模板");
            }
            finally
            {
                WaitingView.Close();
            }
        }
    }
}
