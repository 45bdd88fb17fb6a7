/*
 * Builds the original-record sheets of a cell document from the rows the user selected in the
 * build form, then runs cell judgement over them. It reads layout settings from the template's
 * pre-configs: the first and last data row, the column positions and the header cells. It expands
 * each selected row into one entry per ActOffset, merges in data already present on existing
 * original sheets, and deletes and recreates those sheets. It then fills each row from a queue,
 * grouping value cells into OutRangeDto ranges. viewModel.dicVars must be loaded first, since the
 * random values and limit ranges further down are computed from it.
 */
namespace VeldeVo.ZL.GARTEREL.ViewModels
{
	using DevExpress.Xpf.Docking;
	using DevExpress.Xpf.Grid;
	using GalaSoft.MvvmLight;
	using GalaSoft.MvvmLight.CommandWpf;
	using GalaSoft.MvvmLight.Ioc;
	using Microsoft.Win32;
	using VeldeVo.SecDev.Cache;
	using VeldeVo.ZL.Cell.WinCell.Base;
	using VeldeVo.ZL.Common;
	using VeldeVo.ZL.Core;
	using VeldeVo.ZL.Core.Log;
	using VeldeVo.ZL.DBSqlite.DbContexts;
	using VeldeVo.ZL.Entity.Dtos;
	using VeldeVo.ZL.Entity.Entities;
	using VeldeVo.ZL.Entity.Entities.CellConfig;
	using VeldeVo.ZL.Entity.Entities.Project;
	using VeldeVo.ZL.Entity.Entities.Template;
	using VeldeVo.ZL.Entity.Enum;
	using VeldeVo.ZL.Framework;
	using VeldeVo.ZL.Framework.Controls;
	using VeldeVo.ZL.Framework.Service;
	using VeldeVo.ZL.IModule.Constant;
	using VeldeVo.ZL.IModule.Enum;
	using VeldeVo.ZL.IModule.Interface;
	using VeldeVo.ZL.Library.Evaluation;
	using VeldeVo.ZL.Library.Inequation;
	using VeldeVo.ZL.Library.Office;
	using VeldeVo.ZL.Objects.Convert;
	using VeldeVo.ZL.GARTEREL.Bussiness;
	using VeldeVo.ZL.GARTEREL.Common;
	using VeldeVo.ZL.GARTEREL.Controls.CommonControls;
	using VeldeVo.ZL.GARTEREL.Controls.CommonControls.CommonParams;
	using VeldeVo.ZL.GARTEREL.Controls.Common.DataSource;
	using VeldeVo.ZL.GARTEREL.Controls.TreeViewCtrl;
	using VeldeVo.ZL.GARTEREL.Controls.TreeViewCtrl.Views;
	using VeldeVo.ZL.GARTEREL.Modules.Doc;
	using VeldeVo.ZL.GARTEREL.Pack;
	using VeldeVo.ZL.GARTEREL.Pack.EvalController;
	using VeldeVo.ZL.GARTEREL.Pack.Register;
	using VeldeVo.ZL.Service;
	using VeldeVo.ZL.Service.Configuration.UserConfigService;
	using VeldeVo.ZL.Service.Service;
	using VeldeVo.ZL.Service.TreeListOper;
	using VeldeVo.ZL.Win32;
	using PPTConfiguration;
	using System;
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using System.Linq;
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;
	using System.Text.RegularExpressions;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Forms.Integration;
	using System.Windows.Interop;
	using VeldeVo.ZL.Bussiness;
	using VeldeVo.ZL.Bussiness.CellDataOper;
	using VeldeVo.ZL.Bussiness.Message;
	using VeldeVo.ZL.Bussiness.TreeListOper;
	using VeldeVo.ZL.DBSqlite;
	using VeldeVo.ZL.Library;
	using VeldeVo.ZL.Service.ObservableObject.DataModel;

	public partial class DocumentViewModel : ViewModelBase, IMessageRegistor
	{
		private sealed partial class BuildOriginalDataScope
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal void BuildOriginalData()
			{
				int startRow = default;
				try
				{
					// Loaded first because every InequationRandomize call below, for both random
					// row values and limit sections, reads these variables.
					viewModel.dicVars = viewModel._cellDataOperation.GetVarExpressParam();
					ObservableCollection<BuildOriginalViewDto> originalList = frm.ViewModel.OriginalList;
					// Runs before the selected rows are read, with the build form's list and
					// listFormula.
					viewModel.SynActoffect(listFormula, originalList);
					string projectCellText = string.Empty;
					// Takes the first pre-config whose item name matches one of four configured
					// names. Its last cell sign locates a cell whose text becomes projectCellText,
					// which is later used in each sheet name. If none is found, projectCellText
					// stays empty.
					DbPreConfig dbPreConfig = viewModel._cellDataOperation.GetPreConfigs().Where((a) =>
						a.ItemName == btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(38376)
						|| a.ItemName == btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(38408)
						|| a.ItemName == btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(38452)
						|| a.ItemName == btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(38480)).FirstOrDefault();
					if (dbPreConfig != null)
					{
						CellSignExt cellSignExt = Converter<List<CellSignExt>>.JsonDeserialize(dbPreConfig.CellSigns).LastOrDefault();
						if (cellSignExt != null)
						{
							CellSign cellPos = viewModel.cellOper.GetCellPos(cellSignExt.CellVar);
							projectCellText = viewModel.cellOper.GetCellString(cellPos);
						}
					}
					originalList.Where((a) => a.IsSelected == true).Sum((a) => a.ActOffset);
					Queue<BuildOriginalViewDto> queue = new Queue<BuildOriginalViewDto>();
					// With nothing selected the method returns at once; the finally block still
					// closes the waiting view.
					List<BuildOriginalViewDto> selectedDtos = (from a in originalList
					where a.IsSelected
					select a).ToList();
					if (selectedDtos.Count <= 0)
					{
						return;
					}
					List<BuildOriginalViewDto> expandedDtos = new List<BuildOriginalViewDto>();
					// Rows without a ProjectName are dropped. Every other row is repeated
					// ActOffset times. For example, ActOffset 3 with PositionContents ["A","B"]
					// gives three entries whose SelectPositionContents are "A", "B" and empty,
					// because a missing index falls back to an empty string.
					foreach (BuildOriginalViewDto item in selectedDtos)
					{
						if (!string.IsNullOrEmpty(item.ProjectName))
						{
							for (int i = 0; i < item.ActOffset; i++)
							{
								string selectPositionContents = string.Empty;
								if (item.PositionContents != null && item.PositionContents.Count > i)
								{
									selectPositionContents = item.PositionContents[i];
								}
								BuildOriginalViewDto buildOriginalViewDto = new BuildOriginalViewDto();
								buildOriginalViewDto.ActOffset = item.ActOffset;
								buildOriginalViewDto.AllowOffset = item.AllowOffset;
								buildOriginalViewDto.Criterion = item.Criterion;
								buildOriginalViewDto.GBExpress = item.GBExpress;
								buildOriginalViewDto.IsSelected = item.IsSelected;
								buildOriginalViewDto.MinOffset = item.MinOffset;
								buildOriginalViewDto.ProjectName = item.ProjectName;
								buildOriginalViewDto.TypeName = item.TypeName;
								buildOriginalViewDto.JudgeModel = item.JudgeModel;
								buildOriginalViewDto.AssConfigId = item.AssConfigId;
								buildOriginalViewDto.IsCountProjecs = item.IsCountProjecs;
								buildOriginalViewDto.SelectPositionContents = selectPositionContents;
								// TotalCount is set to the number of copies made from this item.
								buildOriginalViewDto.JudgeModel.TotalCount = item.ActOffset;
								expandedDtos.Add(buildOriginalViewDto);
							}
						}
					}
					List<DbItemConfig> itemConfigs = new List<DbItemConfig>();
					List<DbPreConfig> preConfigs = new List<DbPreConfig>();
					// A second cell operator is opened on the template's file and cell path. Its
					// pre-configs and item configs define the layout. Header positions are
					// resolved through it, while most row data is written through
					// viewModel.cellOper.
					ICellOper cellOper = CellOperFactory.GetCellOper(msg.tempNode.TemplateMge.DbFile, msg.tempNode.CellPath);
					ICellConfigOper cellConfigOper = new CellConfigOper();
					cellConfigOper._cellPack = cellOper.PmPack;
					itemConfigs = cellConfigOper.GetItemConfigs();
					preConfigs = cellConfigOper.GetPreConfigs();
					int endRow = -1;
					// Fills startRow and endRow with the first and last data row of a record sheet. startRow
					// is declared outside the try block because it is passed by ref.
					new CellOperFunction(cellOper.PmPack.Container).GetOriginalStartEndRow(preConfigs, ref startRow, ref endRow);
					// The value -1 means the column was not configured. The writes further down
					// check for -1 before using criterionCol, projectNameCol, positionCol and
					// recordCol.
					int recordCol = -1;
					int projectNameCol = -1;
					int positionCol = -1;
					int criterionCol = -1;
					int remarksCol = -1;
					CellSign cellSign = new CellSign();
					CellSign cellSign2 = new CellSign();
					CellSign recordCell = new CellSign();
					// The two configured cells found here receive the building-structure item
					// names later. Their pre-configs are kept so that their CellDatas and
					// CellSigns can be passed to GetItemName.
					DbPreConfig dbPreConfig2 = preConfigs.Where((a) => a.ItemName == btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(38304)).FirstOrDefault();
					if (dbPreConfig2 != null)
					{
						CellSignExt signExt = Converter<List<CellSignExt>>.JsonDeserialize(dbPreConfig2.CellSigns).LastOrDefault();
						if (signExt != null)
						{
							cellSign = cellOper.GetCellPos(signExt.CellVar);
						}
					}
					DbPreConfig dbPreConfig3 = preConfigs.Where((a) => a.ItemName == btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(38320)).FirstOrDefault();
					if (dbPreConfig3 != null)
					{
						CellSignExt signExt = Converter<List<CellSignExt>>.JsonDeserialize(dbPreConfig3.CellSigns).LastOrDefault();
						if (signExt != null)
						{
							cellSign2 = cellOper.GetCellPos(signExt.CellVar);
						}
					}
					// Each of the next blocks looks up one configured item name and keeps only the
					// column of its last cell sign. The record cell is the one block that keeps
					// its whole position, because it is passed to BuildOriginalSheet.
					DbPreConfig columnConfig = preConfigs.Where((a) => a.ItemName == btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(38344)).FirstOrDefault();
					if (columnConfig != null)
					{
						CellSignExt signExt = Converter<List<CellSignExt>>.JsonDeserialize(columnConfig.CellSigns).LastOrDefault();
						if (signExt != null)
						{
							projectNameCol = cellOper.GetCellPos(signExt.CellVar).Col;
						}
					}
					columnConfig = preConfigs.Where((a) => a.ItemName == btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(38368)).FirstOrDefault();
					if (columnConfig != null)
					{
						CellSignExt signExt = Converter<List<CellSignExt>>.JsonDeserialize(columnConfig.CellSigns).LastOrDefault();
						if (signExt != null)
						{
							criterionCol = cellOper.GetCellPos(signExt.CellVar).Col;
						}
					}
					columnConfig = preConfigs.Where((a) => a.ItemName == btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(38360)).FirstOrDefault();
					if (columnConfig != null)
					{
						CellSignExt signExt = Converter<List<CellSignExt>>.JsonDeserialize(columnConfig.CellSigns).LastOrDefault();
						if (signExt != null)
						{
							positionCol = cellOper.GetCellPos(signExt.CellVar).Col;
						}
					}
					columnConfig = preConfigs.Where((a) => a.ItemName == btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(38352)).FirstOrDefault();
					if (columnConfig != null)
					{
						CellSignExt signExt = Converter<List<CellSignExt>>.JsonDeserialize(columnConfig.CellSigns).LastOrDefault();
						if (signExt != null)
						{
							recordCell = cellOper.GetCellPos(signExt.CellVar);
							recordCol = recordCell.Col;
						}
					}
					columnConfig = preConfigs.Where((a) => a.ItemName == btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(38392)).FirstOrDefault();
					if (columnConfig != null)
					{
						CellSignExt signExt = Converter<List<CellSignExt>>.JsonDeserialize(columnConfig.CellSigns).LastOrDefault();
						if (signExt != null)
						{
							remarksCol = cellOper.GetCellPos(signExt.CellVar).Col;
						}
					}
					int totalSheets = viewModel.cellOper.GetTotalSheets();
					// A start index of 0 is treated as "append after the last sheet". For example,
					// with 5 sheets the new record sheets start at index 5.
					int startSheet = viewModel.cellOper.GetStartOriginIndex();
					if (startSheet == 0)
					{
						startSheet = totalSheets;
					}
					bool hasOriginalSheet = viewModel.cellOper.CheckOriginalSheet();
					if (hasOriginalSheet)
					{
						// Existing original sheets run from startSheet up to the last sheet, so
						// their count is totalSheets - startSheet. Their contents are merged into
						// expandedDtos before the queue is built.
						List<BuildOriginalViewDto> existsOriginInfo = viewModel.GetExistsOriginInfo(startSheet, totalSheets - startSheet, startRow, endRow, criterionCol, projectNameCol, positionCol, recordCol, remarksCol);
						viewModel.IntegrationOriginalDtos(expandedDtos, existsOriginInfo);
					}
					queue = viewModel.GetOriginalData(expandedDtos, multipleAcceptItem);
					// The sheet count is the number of queued rows divided by the data rows per
					// sheet, rounded up. For example, 25 rows with startRow 5 and endRow 14 (10
					// rows per sheet) give ceil(2.5) = 3 sheets.
					double neededSheets = Math.Ceiling((double)queue.Count / (double)(endRow - startRow + 1));
					int sheetCount = (int)neededSheets;
					if (neededSheets > sheetCount)
					{
						sheetCount++;
					}
					// A limit of 255 sheets in total applies. For example, startSheet 250 plus 6
					// needed sheets is 256, so an error is shown and nothing is deleted or built.
					if (startSheet + sheetCount > 255)
					{
						PmShowBox.ShowConfirmBox(MessageBoxType.Error, btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(38328));
						return;
					}
					if (hasOriginalSheet)
					{
						viewModel.cellOper.DeleteOriginalSheet();
					}
					// Each item config's content is written to every one of its cells, always on
					// sheet 0, whatever sheet the configured position names.
					foreach (DbItemConfig itemConfig in itemConfigs)
					{
						List<string> cellVars = Converter<List<string>>.JsonDeserialize(itemConfig.CellSigns);
						string infoContent = projectOperation.GetInfoContent(itemConfig.ItemName);
						foreach (string cellVar in cellVars)
						{
							CellSign infoCellPos = cellOper.GetCellPos(cellVar);
							CellSign pos = new CellSign(infoCellPos.Col, infoCellPos.Row, 0);
							cellOper.SetCellString(pos, infoContent);
						}
					}
					if (cellSign != null || cellSign2 != null)
					{
						VeldeVo.ZL.Library.CommonParam.BuildingStructNodeNameModel model = new VeldeVo.ZL.Library.CommonParam.BuildingStructNodeNameModel();
						// The section names come from the template's building structure for the
						// current node and its parent, grandparent and great-grandparent node
						// types. A missing match leaves that level null.
						DbTemplateBuildingStruct[] templateBuildingStruct = TemplateBuildingStructManager.GetTemplateBuildingStructByPackId(packGuid) ?? new List<DbTemplateBuildingStruct>().ToArray();
						DbProjectNodes dbNode = msg.CurNode.ProjectMge.NodesMge.Get(msg.CurNode.Id.ToString());
						model.Section = templateBuildingStruct?.FirstOrDefault((a) => a.NodeType == dbNode.NodeType)?.NodeName;
						model.SubSection = templateBuildingStruct?.FirstOrDefault((a) => a.NodeType == dbNode.ParentNode.NodeType)?.NodeName;
						model.Subentry = templateBuildingStruct?.FirstOrDefault((a) => a.NodeType == dbNode.ParentNode.ParentNode.NodeType)?.NodeName;
						model.SubentryPart = templateBuildingStruct?.FirstOrDefault((a) => a.NodeType == dbNode.ParentNode.ParentNode.ParentNode.NodeType)?.NodeName;
						string itemName = viewModel.GetItemName(model, dbPreConfig2?.CellDatas, dbPreConfig2?.CellSigns);
						if (cellSign != null && !string.IsNullOrEmpty(itemName))
						{
							cellOper.SetCellString(cellSign, itemName);
						}
						string itemName2 = viewModel.GetItemName(model, dbPreConfig3?.CellDatas, dbPreConfig3?.CellSigns);
						if (cellSign2 != null && !string.IsNullOrEmpty(itemName2))
						{
							cellOper.SetCellString(cellSign2, itemName2);
						}
					}
					// Creates sheetCount record sheets. On failure an error is shown and the
					// method stops before any row is written.
					if (!viewModel.BuildOriginalSheet(cellOper, msg.CurNode.ProjectMge.DbFile, sheetCount, multipleAcceptItem, recordCell, startRow, endRow))
					{
						PmShowBox.ShowConfirmBox(MessageBoxType.Error, btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(38352));
						return;
					}
					List<OutRangeDto> outRanges = new List<OutRangeDto>();
					OutRangeDto outRangeDto = new OutRangeDto();
					outRangeDto.Cells = new List<CellSign>();
					for (int j = 0; j < sheetCount; j++)
					{
						string lastProjectName = string.Empty;
						// The current node name is rewritten with a configured pattern and split
						// on '_'. With at least two parts, the second part becomes the sheet index
						// text and the first part, formatted with projectCellText, becomes the
						// sheet name. Otherwise both stay empty.
						string[] nodeNameParts = Regex.Replace(viewModel._curNode.NodeName, btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(38374), btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(38410)).Split('_');
						string sheetNameIndex = string.Empty;
						string sheetName = string.Empty;
						if (nodeNameParts.Length >= 2)
						{
							sheetNameIndex = nodeNameParts[1];
							sheetName = string.Format(btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(11974), nodeNameParts[0], projectCellText);
						}
						// Only four configured header items get a value: the 1-based sheet number
						// j+1, the sheet index text, the sheet name, and the total sheetCount. Any
						// other pre-config, or an empty value, is skipped.
						foreach (DbPreConfig preConfig in preConfigs)
						{
							List<CellSignExt> cellSignExts = Converter<List<CellSignExt>>.JsonDeserialize(preConfig.CellSigns);
							string cellValue = string.Empty;
							string preConfigItemName = preConfig.ItemName;
							if (!(preConfigItemName == btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(38418)))
							{
								if (!(preConfigItemName == btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(38428)))
								{
									if (!(preConfigItemName == btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(38442)))
									{
										if (preConfigItemName == btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(38456))
										{
											cellValue = sheetCount.ToString();
										}
									}
									else
									{
										cellValue = sheetName;
									}
								}
								else
								{
									cellValue = sheetNameIndex;
								}
							}
							else
							{
								cellValue = (j + 1).ToString();
							}
							if (string.IsNullOrEmpty(cellValue))
							{
								continue;
							}
							foreach (CellSignExt signExt in cellSignExts)
							{
								CellSign headerCellPos = cellOper.GetCellPos(signExt.CellVar);
								// Header cells are copied onto each record sheet at its own index,
								// startSheet + j.
								CellSign headerPos = new CellSign(headerCellPos.Col, headerCellPos.Row, startSheet + j);
								viewModel.cellOper.SetCellString(headerPos, cellValue);
							}
						}
						// Each sheet takes up to endRow - startRow + 1 entries from the shared
						// queue in order. The queue carries over between sheets, so sheet j+1
						// continues where sheet j stopped.
						for (int k = startRow; k <= endRow; k++)
						{
							if (queue.Count > 0)
							{
								BuildOriginalViewDto originalDto = queue.Dequeue();
								// Consecutive entries with the same AssConfigId share one
								// OutRangeDto. A change of AssConfigId starts a new group with an
								// empty cell list.
								if (outRangeDto.AssConfigId != originalDto.AssConfigId)
								{
									outRangeDto = new OutRangeDto();
									outRangeDto.Cells = new List<CellSign>();
								}
								// The project name is written only when it differs from the
								// previous row on the same sheet; lastProjectName is reset for
								// each sheet. A repeated name is replaced by a fixed text. When
								// OriginalProName already holds that fixed text and no name has
								// been written yet on the sheet, the full project name is written
								// instead.
								string rowProjectName = string.Empty;
								if (!string.IsNullOrEmpty(originalDto.OriginalProName))
								{
									if (originalDto.OriginalProName.Equals(btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(38466)) && string.IsNullOrEmpty(lastProjectName))
									{
										// The name is the plain ProjectName when AllowOffset is
										// empty; otherwise the name and AllowOffset are joined
										// with a configured format.
										rowProjectName = (string.IsNullOrEmpty(originalDto.AllowOffset) ? originalDto.ProjectName : string.Format(btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(22914), originalDto.ProjectName, originalDto.AllowOffset));
										lastProjectName = rowProjectName;
									}
									else if (originalDto.OriginalProName.Equals(lastProjectName) || originalDto.OriginalProName.Equals(btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(38466)))
									{
										rowProjectName = btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(38466);
									}
									else
									{
										rowProjectName = originalDto.OriginalProName;
										lastProjectName = rowProjectName;
									}
								}
								else
								{
									rowProjectName = (string.IsNullOrEmpty(originalDto.AllowOffset) ? originalDto.ProjectName : string.Format(btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(22914), originalDto.ProjectName, originalDto.AllowOffset));
									if (rowProjectName.Equals(lastProjectName))
									{
										rowProjectName = btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(38466);
									}
									else
									{
										lastProjectName = rowProjectName;
									}
								}
								List<string> rowValues = new List<string>();
								// In mode 1 a row can hold several values, one per CurRowCount.
								// Word items have their ten record cells (recordCol to
								// recordCol+9) merged and get CurRowCount 0, so no values are
								// written. Rows that are not counted projects and have no
								// GBExpress are merged the same way and get a single value.
								if (multipleAcceptItem == 1)
								{
									if (originalDto.IsWordItem)
									{
										viewModel.cellOper.MergeCell(startSheet + j, recordCol, k, recordCol + 9, k);
										originalDto.CurRowCount = 0;
									}
									else
									{
										if (!originalDto.IsCountProjecs && string.IsNullOrEmpty(originalDto.GBExpress))
										{
											viewModel.cellOper.MergeCell(startSheet + j, recordCol, k, recordCol + 9, k);
											originalDto.CurRowCount = 1;
										}
										for (int l = 0; l < originalDto.CurRowCount; l++)
										{
											// A stored original record takes priority. Otherwise a
											// random value is drawn from the first part of
											// GBExpress. Any other case adds an empty value, so
											// that rowValues keeps one entry per counted row.
											if (!string.IsNullOrEmpty(originalDto.OriginalRecords[l]))
											{
												rowValues.Add(originalDto.OriginalRecords[l]);
											}
											else if (!string.IsNullOrEmpty(originalDto.GBExpress))
											{
												// GBExpress is split on ';'. Part 0 is the
												// expression and part 2, when present, is the factor
												// passed to the randomizer (0 otherwise). For
												// example, "expr;0.1;1.2" gives factor 1.2.
												string[] expressParts = originalDto.GBExpress.Split(';');
												double valueOfPartial = 0.0;
												if (expressParts.Length > 2)
												{
													valueOfPartial = Functions.GetStrDouble(expressParts[2]);
												}
												string express = originalDto.GBExpress.Split(';')[0];
												if (!string.IsNullOrEmpty(express))
												{
													outRangeDto.GBExpress = express;
													try
													{
														List<string> doubleRandom = new InequationRandomize().GetDoubleRandom(express, 1, viewModel.dicVars, valueOfPartial);
														rowValues.Add(doubleRandom.FirstOrDefault());
														continue;
													}
													catch (Exception ex)
													{
														// A failure while drawing a value shows the error
														// and ends the whole build. The finally block closes
														// the waiting view, and judgement is not run.
														PmShowBox.ShowConfirmBox(MessageBoxType.Error, ex.Message);
														return;
													}
												}
												rowValues.Add(string.Empty);
											}
											else
											{
												rowValues.Add(string.Empty);
											}
										}
									}
								}
								else if (!string.IsNullOrEmpty(originalDto.OriginalColRecord))
								{
									rowValues.Add(originalDto.OriginalColRecord);
								}
								else if (!string.IsNullOrEmpty(originalDto.GBExpress))
								{
									string[] expressParts = originalDto.GBExpress.Split(';');
									double valueOfPartial = 0.0;
									if (expressParts.Length > 2)
									{
										valueOfPartial = Functions.GetStrDouble(expressParts[2]);
									}
									string express = originalDto.GBExpress.Split(';')[0];
									if (!string.IsNullOrEmpty(express))
									{
										outRangeDto.GBExpress = express;
										List<string> doubleRandom = new InequationRandomize().GetDoubleRandom(express, 1, viewModel.dicVars, valueOfPartial);
										rowValues.Add(doubleRandom.FirstOrDefault());
									}
								}
								// The original position text replaces the current one only for
								// single-value rows.
								if (!string.IsNullOrEmpty(originalDto.OriginalSelectPositionContents) && originalDto.CurRowCount == 1)
								{
									originalDto.SelectPositionContents = originalDto.OriginalSelectPositionContents;
								}
								if (!string.IsNullOrEmpty(originalDto.OriginalColRemarks))
								{
									CellSign remarksPos = new CellSign(remarksCol, k, startSheet + j);
									viewModel.cellOper.SetCellString(remarksPos, originalDto.OriginalColRemarks);
								}
								if (criterionCol != -1)
								{
									CellSign criterionPos = new CellSign(criterionCol, k, startSheet + j);
									viewModel.cellOper.SetCellString(criterionPos, originalDto.Criterion);
									// The criterion cell's note holds the project name, and each
									// value cell's note below holds the serialized JudgeModel.
									viewModel.cellOper.SetCellNote(criterionPos, originalDto.ProjectName);
								}
								if (projectNameCol != -1)
								{
									CellSign projectNamePos = new CellSign(projectNameCol, k, startSheet + j);
									viewModel.cellOper.SetCellString(projectNamePos, rowProjectName);
								}
								if (positionCol != -1)
								{
									CellSign positionPos = new CellSign(positionCol, k, startSheet + j);
									viewModel.cellOper.SetCellString(positionPos, originalDto.SelectPositionContents);
								}
								// Values are written only when a record column is configured and
								// AutoImportLearnData is on. Value m goes to column recordCol + m,
								// so mode-1 rows spread across adjacent cells.
								if (recordCol != -1 && TableConfigService.Current.Config.AutoImportLearnData)
								{
									for (int m = 0; m < rowValues.Count; m++)
									{
										CellSign valuePos = new CellSign(recordCol + m, k, startSheet + j);
										viewModel.cellOper.SetCellString(valuePos, rowValues[m]);
										originalDto.JudgeModel.CurRowCount = rowValues.Count;
										viewModel.cellOper.SetCellNote(valuePos, Converter<JudgeCellOrignModel>.JsonSerialize(originalDto.JudgeModel));
										outRangeDto.Cells.Add(valuePos);
										// Limits are computed only while the group's AssConfigId
										// is still 0. Once they are computed, the group takes the
										// entry's AssConfigId, and later cells are only appended
										// to its Cells list.
										if (outRangeDto.AssConfigId != 0)
										{
											continue;
										}
										string[] expressParts = originalDto.GBExpress.Split(';');
										double valueOfPartial = 0.0;
										if (expressParts.Length > 2)
										{
											valueOfPartial = Functions.GetStrDouble(expressParts[2]);
										}
										string express = expressParts[0];
										if (!string.IsNullOrEmpty(express))
										{
											double value = 0.0;
											// Part 1 of GBExpress is the overbias rate, and it
											// stays 0 if it does not parse.
											if (expressParts.Length > 1)
											{
												double.TryParse(expressParts[1], out value);
											}
											outRangeDto.OverbiasRate = value;
											List<double> sectionByExpression = new InequationRandomize().GetSectionByExpression(express, viewModel.dicVars, valueOfPartial);
											double result = 0.0;
											if (expressParts.Length > 2 && double.TryParse(expressParts[2], out result))
											{
												// The section bounds are widened by the factor in
												// part 2, and the sign of each bound decides whether
												// to multiply or divide. For example, section [2,
												// 10] with factor 1.2 gives limits 1.667 and 12.
												// Section [-5, -1] gives -6 and -0.833. The
												// unwidened bounds are kept as the common limits.
												outRangeDto.UpperLimit = ((sectionByExpression[1] > 0.0) ? (sectionByExpression[1] * result) : (sectionByExpression[1] / result));
												outRangeDto.LowLimit = ((sectionByExpression[0] > 0.0) ? (sectionByExpression[0] / result) : (sectionByExpression[0] * result));
												outRangeDto.CommonLowLimit = sectionByExpression[0];
												outRangeDto.CommonUpperLimit = sectionByExpression[1];
												outRangeDto.AssConfigId = originalDto.AssConfigId;
											}
										}
										outRanges.Add(outRangeDto);
									}
								}
							}
							else
							{
								// Rows left over once the queue is empty have their ten record
								// cells merged, leaving them blank.
								viewModel.cellOper.MergeCell(startSheet + j, recordCol, k, recordCol + 9, k);
							}
						}
					}
					// Value ranges are applied only when no original sheet existed before this
					// build, and only with AutoImportLearnData on.
					if (!hasOriginalSheet && TableConfigService.Current.Config.AutoImportLearnData)
					{
						viewModel._cellDataOperation.SetCellRang(outRanges, LearnDataConfigService.Current.Config.SuperPartialNumber);
					}
					// The waiting view stays open during judgement. It is closed in the finally
					// block on every exit path, including the early returns.
					DXSplashScreen.WaitingView.Show(btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(38474));
					if (TableConfigService.Current.Config.AutoImportLearnData && LearnDataConfigService.Current.Config.AutoEvaluation)
					{
						// The judgement receives the same data-row range and record column that
						// were used to fill the sheets.
						viewModel._cellJudgeOper.JudgeCellOper(new JudgeCellMessage
						{
							CurNode = msg.CurNode,
							TempNode = msg.tempNode,
							OriginEndCell = endRow,
							OriginStartCell = startRow,
							OriginalColRecord = recordCol
						}, isIgnareCaseType: false);
					}
					else
					{
						viewModel._cellJudgeOper.JudgeCellOper(new JudgeCellMessage
						{
							CurNode = msg.CurNode,
							TempNode = msg.tempNode,
							OriginEndCell = endRow,
							OriginStartCell = startRow,
							OriginalColRecord = recordCol
						}, isIgnareCaseType: false);
					}
				}
				catch (Exception ex2)
				{
					// Other errors are logged and shown to the user.
					PmLogFactory.Instance.Fatal(ex2.Message, ex2);
					PmShowBox.ShowConfirmBox(MessageBoxType.Error, ex2.Message);
				}
				finally
				{
					DXSplashScreen.WaitingView.Close();
				}
			}
		}
	}
}
