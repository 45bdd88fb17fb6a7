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
		private sealed partial class ce
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal void zc()
			{
				int num2 = default;
				try
				{
					yz.dicVars = yz._cellDataOperation.GetVarExpressParam();
					ObservableCollection<BuildOriginalViewDto> originalList = frm.ViewModel.OriginalList;
					yz.SynActoffect(listFormula, originalList);
					string text = string.Empty;
					DbPreConfig dbPreConfig = yz._cellDataOperation.GetPreConfigs().Where((a) =>
						a.ItemName == btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(38376)
						|| a.ItemName == btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(38408)
						|| a.ItemName == btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(38452)
						|| a.ItemName == btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(38480)).FirstOrDefault();
					if (dbPreConfig != null)
					{
						CellSignExt cellSignExt = Converter<List<CellSignExt>>.JsonDeserialize(dbPreConfig.CellSigns).LastOrDefault();
						if (cellSignExt != null)
						{
							CellSign cellPos = yz.cellOper.GetCellPos(cellSignExt.CellVar);
							text = yz.cellOper.GetCellString(cellPos);
						}
					}
					originalList.Where((a) => a.IsSelected == true).Sum((a) => a.ActOffset);
					Queue<BuildOriginalViewDto> queue = new Queue<BuildOriginalViewDto>();
					List<BuildOriginalViewDto> list = (from a in originalList
					where (bool)a.IsSelected
					select a).ToList();
					// With nothing selected the method returns before the template is opened or
					// changed.
					if (list.Count <= 0)
					{
						return;
					}
					List<BuildOriginalViewDto> list2 = new List<BuildOriginalViewDto>();
					foreach (BuildOriginalViewDto item in list)
					{
						if (!string.IsNullOrEmpty(item.ProjectName))
						{
							// Expands each picked item into one entry per measured point
							// (ActOffset of them). Position text is matched by index; points
							// beyond the PositionContents list get an empty position.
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
								// JudgeModel is the same object for every copy made from one item,
								// so this writes the point count onto the source item's model too.
								buildOriginalViewDto.JudgeModel.TotalCount = item.ActOffset;
								list2.Add(buildOriginalViewDto);
							}
						}
					}
					List<DbItemConfig> itemConfigs = new List<DbItemConfig>();
					List<DbPreConfig> preConfigs = new List<DbPreConfig>();
					ICellOper cellOper = CellOperFactory.GetCellOper(msg.tempNode.TemplateMge.DbFile, msg.tempNode.CellPath);
					ICellConfigOper cellConfigOper = new CellConfigOper();
					cellConfigOper._cellPack = cellOper.PmPack;
					itemConfigs = cellConfigOper.GetItemConfigs();
					preConfigs = cellConfigOper.GetPreConfigs();
					int num3 = -1;
					// Fills num2 and num3 with the first and last data row of a record sheet. num2
					// is declared outside the try block because it is passed by ref.
					new CellOperFunction(cellOper.PmPack.Container).GetOriginalStartEndRow(preConfigs, ref num2, ref num3);
					int num4 = -1;
					int num5 = -1;
					int num6 = -1;
					int num7 = -1;
					int num8 = -1;
					CellSign cellSign = new CellSign();
					CellSign cellSign2 = new CellSign();
					CellSign cellSign3 = new CellSign();
					DbPreConfig dbPreConfig2 = preConfigs.Where((a) => a.ItemName == btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(38304)).FirstOrDefault();
					if (dbPreConfig2 != null)
					{
						CellSignExt cellSignExt2 = Converter<List<CellSignExt>>.JsonDeserialize(dbPreConfig2.CellSigns).LastOrDefault();
						if (cellSignExt2 != null)
						{
							cellSign = cellOper.GetCellPos(cellSignExt2.CellVar);
						}
					}
					DbPreConfig dbPreConfig3 = preConfigs.Where((a) => a.ItemName == btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(38320)).FirstOrDefault();
					if (dbPreConfig3 != null)
					{
						CellSignExt cellSignExt3 = Converter<List<CellSignExt>>.JsonDeserialize(dbPreConfig3.CellSigns).LastOrDefault();
						if (cellSignExt3 != null)
						{
							cellSign2 = cellOper.GetCellPos(cellSignExt3.CellVar);
						}
					}
					DbPreConfig dbPreConfig4 = preConfigs.Where((a) => a.ItemName == btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(38344)).FirstOrDefault();
					if (dbPreConfig4 != null)
					{
						CellSignExt cellSignExt4 = Converter<List<CellSignExt>>.JsonDeserialize(dbPreConfig4.CellSigns).LastOrDefault();
						if (cellSignExt4 != null)
						{
							num5 = cellOper.GetCellPos(cellSignExt4.CellVar).Col;
						}
					}
					dbPreConfig4 = preConfigs.Where((a) => a.ItemName == btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(38368)).FirstOrDefault();
					if (dbPreConfig4 != null)
					{
						CellSignExt cellSignExt5 = Converter<List<CellSignExt>>.JsonDeserialize(dbPreConfig4.CellSigns).LastOrDefault();
						if (cellSignExt5 != null)
						{
							num7 = cellOper.GetCellPos(cellSignExt5.CellVar).Col;
						}
					}
					dbPreConfig4 = preConfigs.Where((a) => a.ItemName == btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(38360)).FirstOrDefault();
					if (dbPreConfig4 != null)
					{
						CellSignExt cellSignExt6 = Converter<List<CellSignExt>>.JsonDeserialize(dbPreConfig4.CellSigns).LastOrDefault();
						if (cellSignExt6 != null)
						{
							num6 = cellOper.GetCellPos(cellSignExt6.CellVar).Col;
						}
					}
					dbPreConfig4 = preConfigs.Where((a) => a.ItemName == btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(38352)).FirstOrDefault();
					if (dbPreConfig4 != null)
					{
						CellSignExt cellSignExt7 = Converter<List<CellSignExt>>.JsonDeserialize(dbPreConfig4.CellSigns).LastOrDefault();
						if (cellSignExt7 != null)
						{
							cellSign3 = cellOper.GetCellPos(cellSignExt7.CellVar);
							num4 = cellSign3.Col;
						}
					}
					dbPreConfig4 = preConfigs.Where((a) => a.ItemName == btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(38392)).FirstOrDefault();
					if (dbPreConfig4 != null)
					{
						CellSignExt cellSignExt8 = Converter<List<CellSignExt>>.JsonDeserialize(dbPreConfig4.CellSigns).LastOrDefault();
						if (cellSignExt8 != null)
						{
							num8 = cellOper.GetCellPos(cellSignExt8.CellVar).Col;
						}
					}
					int totalSheets = yz.cellOper.GetTotalSheets();
					int num9 = yz.cellOper.GetStartOriginIndex();
					// A start index of 0 means there are no record sheets yet, so new ones are
					// appended after the current last sheet.
					if (num9 == 0)
					{
						num9 = totalSheets;
					}
					bool flag = yz.cellOper.CheckOriginalSheet();
					if (flag)
					{
						// Values already written on existing record sheets are read back and
						// merged into the new entries, so recorded measurements survive a rebuild
						// instead of being regenerated.
						List<BuildOriginalViewDto> existsOriginInfo = yz.GetExistsOriginInfo(num9, totalSheets - num9, num2, num3, num7, num5, num6, num4, num8);
						yz.IntegrationOriginalDtos(list2, existsOriginInfo);
					}
					queue = yz.GetOriginalData(list2, multipleAcceptItem);
					// Number of record sheets needed: queued entries divided by the data rows per
					// sheet, rounded up. For example, 25 entries with data rows 10 to 19 (10 rows)
					// give 3 sheets.
					double d = Math.Ceiling((double)queue.Count / (double)(num3 - num2 + 1));
					int num10 = (int)d;
					if (d > num10)
					{
						num10++;
					}
					// Sheet indexes must stay within 255. This check runs before any existing
					// record sheet is deleted, so a rejected build leaves the workbook unchanged.
					if (num9 + num10 > 255)
					{
						PmShowBox.ShowConfirmBox(MessageBoxType.Error, btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(38328));
						return;
					}
					// Old record sheets are removed only after their contents were read back at
					// line 228 and the capacity check passed.
					if (flag)
					{
						yz.cellOper.DeleteOriginalSheet();
					}
					foreach (DbItemConfig item2 in itemConfigs)
					{
						List<string> list3 = Converter<List<string>>.JsonDeserialize(item2.CellSigns);
						string infoContent = projectOperation.GetInfoContent(item2.ItemName);
						foreach (string item3 in list3)
						{
							CellSign cellPos3 = cellOper.GetCellPos(item3);
							// Header information cells are written on sheet 0.
							CellSign pos = new CellSign(cellPos3.Col, cellPos3.Row, 0);
							cellOper.SetCellString(pos, infoContent);
						}
					}
					if (cellSign != null || cellSign2 != null)
					{
						VeldeVo.ZL.Library.CommonParam.BuildingStructNodeNameModel model = new VeldeVo.ZL.Library.CommonParam.BuildingStructNodeNameModel();
						DbTemplateBuildingStruct[] templateBuildingStruct = TemplateBuildingStructManager.GetTemplateBuildingStructByPackId(packGuid) ?? new List<DbTemplateBuildingStruct>().ToArray();
						// The building-structure names are looked up for the current node and its
						// three ancestor levels, matched by node type.
						DbProjectNodes dbNode = msg.CurNode.ProjectMge.NodesMge.Get(msg.CurNode.Id.ToString());
						model.Section = templateBuildingStruct?.FirstOrDefault((a) => a.NodeType == dbNode.NodeType)?.NodeName;
						model.SubSection = templateBuildingStruct?.FirstOrDefault((a) => a.NodeType == dbNode.ParentNode.NodeType)?.NodeName;
						model.Subentry = templateBuildingStruct?.FirstOrDefault((a) => a.NodeType == dbNode.ParentNode.ParentNode.NodeType)?.NodeName;
						model.SubentryPart = templateBuildingStruct?.FirstOrDefault((a) => a.NodeType == dbNode.ParentNode.ParentNode.ParentNode.NodeType)?.NodeName;
						string itemName = yz.GetItemName(model, dbPreConfig2?.CellDatas, dbPreConfig2?.CellSigns);
						if (cellSign != null && !string.IsNullOrEmpty(itemName))
						{
							cellOper.SetCellString(cellSign, itemName);
						}
						string itemName2 = yz.GetItemName(model, dbPreConfig3?.CellDatas, dbPreConfig3?.CellSigns);
						if (cellSign2 != null && !string.IsNullOrEmpty(itemName2))
						{
							cellOper.SetCellString(cellSign2, itemName2);
						}
					}
					// If the record sheets cannot be created, the build stops before any row is
					// written.
					if (!yz.BuildOriginalSheet(cellOper, msg.CurNode.ProjectMge.DbFile, num10, multipleAcceptItem, cellSign3, num2, num3))
					{
						PmShowBox.ShowConfirmBox(MessageBoxType.Error, btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(38352));
						return;
					}
					List<OutRangeDto> box = new List<OutRangeDto>();
					OutRangeDto outRangeDto = new OutRangeDto();
					outRangeDto.Cells = new List<CellSign>();
					for (int j = 0; j < num10; j++)
					{
						// Reset for every sheet, so the first row of each sheet always shows the
						// full project name even when the previous sheet ended on the same
						// project.
						string lastProjectName = string.Empty;
						string[] array = Regex.Replace(yz._curNode.NodeName, btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(38374), btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(38410)).Split('_');
						string text2 = string.Empty;
						string text3 = string.Empty;
						// The node name must yield at least two underscore-separated parts;
						// otherwise the part number and name cells stay empty.
						if (array.Length >= 2)
						{
							text2 = array[1];
							text3 = string.Format(btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(11974), array[0], text);
						}
						foreach (DbPreConfig item4 in preConfigs)
						{
							List<CellSignExt> list4 = Converter<List<CellSignExt>>.JsonDeserialize(item4.CellSigns);
							string text4 = string.Empty;
							string itemName3 = item4.ItemName;
							if (!(itemName3 == btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(38418)))
							{
								if (!(itemName3 == btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(38428)))
								{
									if (!(itemName3 == btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(38442)))
									{
										if (itemName3 == btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(38456))
										{
											text4 = num10.ToString();
										}
									}
									else
									{
										text4 = text3;
									}
								}
								else
								{
									text4 = text2;
								}
							}
							else
							{
								text4 = (j + 1).ToString();
							}
							// Pre-config items with no value for this sheet leave their cells
							// untouched.
							if (string.IsNullOrEmpty(text4))
							{
								continue;
							}
							foreach (CellSignExt item5 in list4)
							{
								CellSign cellPos4 = cellOper.GetCellPos(item5.CellVar);
								// Header cells are copied onto each record sheet at its own index,
								// num9 + j.
								CellSign pos2 = new CellSign(cellPos4.Col, cellPos4.Row, num9 + j);
								yz.cellOper.SetCellString(pos2, text4);
							}
						}
						for (int k = num2; k <= num3; k++)
						{
							if (queue.Count > 0)
							{
								BuildOriginalViewDto buildOriginalViewDto2 = queue.Dequeue();
								// Consecutive entries with the same AssConfigId share one range
								// record and collect all of its cells. A change of id starts a new
								// record.
								if (outRangeDto.AssConfigId != buildOriginalViewDto2.AssConfigId)
								{
									outRangeDto = new OutRangeDto();
									outRangeDto.Cells = new List<CellSign>();
								}
								string text5 = string.Empty;
								if (!string.IsNullOrEmpty(buildOriginalViewDto2.OriginalProName))
								{
									if (buildOriginalViewDto2.OriginalProName.Equals(btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(38466)) && string.IsNullOrEmpty(lastProjectName))
									{
										// A marker-named entry that starts a sheet has no row
										// above it to refer to, so it shows the full name (with
										// the allowance when there is one).
										text5 = (string.IsNullOrEmpty(buildOriginalViewDto2.AllowOffset) ? buildOriginalViewDto2.ProjectName : string.Format(btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(22914), buildOriginalViewDto2.ProjectName, buildOriginalViewDto2.AllowOffset));
										lastProjectName = text5;
									}
									else if (buildOriginalViewDto2.OriginalProName.Equals(lastProjectName) || buildOriginalViewDto2.OriginalProName.Equals(btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(38466)))
									{
										// A row that repeats the project name above it gets the
										// marker string instead of the name again.
										text5 = btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(38466);
									}
									else
									{
										text5 = buildOriginalViewDto2.OriginalProName;
										lastProjectName = text5;
									}
								}
								else
								{
									text5 = (string.IsNullOrEmpty(buildOriginalViewDto2.AllowOffset) ? buildOriginalViewDto2.ProjectName : string.Format(btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(22914), buildOriginalViewDto2.ProjectName, buildOriginalViewDto2.AllowOffset));
									if (text5.Equals(lastProjectName))
									{
										text5 = btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(38466);
									}
									else
									{
										lastProjectName = text5;
									}
								}
								List<string> list5 = new List<string>();
								if (multipleAcceptItem == 1)
								{
									if (buildOriginalViewDto2.IsWordItem)
									{
										// Text items take no measured values. Ten cells from the
										// value column are merged into one and the row count is
										// set to 0, so no values are generated.
										yz.cellOper.MergeCell(num9 + j, num4, k, num4 + 9, k);
										buildOriginalViewDto2.CurRowCount = 0;
									}
									else
									{
										// An item with no expression that is not counted gets a
										// single merged value cell.
										if (!buildOriginalViewDto2.IsCountProjecs && string.IsNullOrEmpty(buildOriginalViewDto2.GBExpress))
										{
											yz.cellOper.MergeCell(num9 + j, num4, k, num4 + 9, k);
											buildOriginalViewDto2.CurRowCount = 1;
										}
										for (int l = 0; l < buildOriginalViewDto2.CurRowCount; l++)
										{
											// A value already recorded for this point is reused. A
											// new random value is drawn only when that slot is
											// empty.
											if (!string.IsNullOrEmpty(buildOriginalViewDto2.OriginalRecords[l]))
											{
												list5.Add(buildOriginalViewDto2.OriginalRecords[l]);
											}
											else if (!string.IsNullOrEmpty(buildOriginalViewDto2.GBExpress))
											{
												string[] array2 = buildOriginalViewDto2.GBExpress.Split(';');
												double valueOfPartial = 0.0;
												if (array2.Length > 2)
												{
													valueOfPartial = Functions.GetStrDouble(array2[2]);
												}
												string text6 = buildOriginalViewDto2.GBExpress.Split(';')[0];
												if (!string.IsNullOrEmpty(text6))
												{
													outRangeDto.GBExpress = text6;
													try
													{
														// Draws one value that satisfies the expression,
														// using the template variables read at the start.
														List<string> doubleRandom = new InequationRandomize().GetDoubleRandom(text6, 1, yz.dicVars, valueOfPartial);
														list5.Add(doubleRandom.FirstOrDefault());
														continue;
													}
													catch (Exception ex)
													{
														// Any failure to generate a value stops the whole
														// build. The finally block still closes the waiting
														// view.
														PmShowBox.ShowConfirmBox(MessageBoxType.Error, ex.Message);
														return;
													}
												}
												list5.Add(string.Empty);
											}
											else
											{
												list5.Add(string.Empty);
											}
										}
									}
								}
								else if (!string.IsNullOrEmpty(buildOriginalViewDto2.OriginalColRecord))
								{
									list5.Add(buildOriginalViewDto2.OriginalColRecord);
								}
								else if (!string.IsNullOrEmpty(buildOriginalViewDto2.GBExpress))
								{
									string[] array3 = buildOriginalViewDto2.GBExpress.Split(';');
									double valueOfPartial2 = 0.0;
									if (array3.Length > 2)
									{
										valueOfPartial2 = Functions.GetStrDouble(array3[2]);
									}
									string text7 = buildOriginalViewDto2.GBExpress.Split(';')[0];
									if (!string.IsNullOrEmpty(text7))
									{
										outRangeDto.GBExpress = text7;
										List<string> doubleRandom2 = new InequationRandomize().GetDoubleRandom(text7, 1, yz.dicVars, valueOfPartial2);
										list5.Add(doubleRandom2.FirstOrDefault());
									}
								}
								// A recorded position only replaces the computed one when the
								// entry has exactly one value row.
								if (!string.IsNullOrEmpty(buildOriginalViewDto2.OriginalSelectPositionContents) && buildOriginalViewDto2.CurRowCount == 1)
								{
									buildOriginalViewDto2.SelectPositionContents = buildOriginalViewDto2.OriginalSelectPositionContents;
								}
								if (!string.IsNullOrEmpty(buildOriginalViewDto2.OriginalColRemarks))
								{
									CellSign pos3 = new CellSign(num8, k, num9 + j);
									yz.cellOper.SetCellString(pos3, buildOriginalViewDto2.OriginalColRemarks);
								}
								// The criterion cell also gets the project name as its note.
								if (num7 != -1)
								{
									CellSign cellSign4 = new CellSign(num7, k, num9 + j);
									yz.cellOper.SetCellString(cellSign4, buildOriginalViewDto2.Criterion);
									yz.cellOper.SetCellNote(cellSign4, buildOriginalViewDto2.ProjectName);
								}
								if (num5 != -1)
								{
									CellSign pos4 = new CellSign(num5, k, num9 + j);
									yz.cellOper.SetCellString(pos4, text5);
								}
								if (num6 != -1)
								{
									CellSign pos5 = new CellSign(num6, k, num9 + j);
									yz.cellOper.SetCellString(pos5, buildOriginalViewDto2.SelectPositionContents);
								}
								// Values, judge notes and range cells are written only when
								// automatic import of measured data is enabled.
								if (num4 != -1 && TableConfigService.Current.Config.AutoImportLearnData)
								{
									for (int m = 0; m < list5.Count; m++)
									{
										CellSign cellSign5 = new CellSign(num4 + m, k, num9 + j);
										yz.cellOper.SetCellString(cellSign5, list5[m]);
										buildOriginalViewDto2.JudgeModel.CurRowCount = list5.Count;
										// Each value cell carries the serialized judge model as
										// its note, for the later pass/fail check.
										yz.cellOper.SetCellNote(cellSign5, Converter<JudgeCellOrignModel>.JsonSerialize(buildOriginalViewDto2.JudgeModel));
										outRangeDto.Cells.Add(cellSign5);
										// After the range has been filled in (AssConfigId set
										// below), further cells of the same group only add their
										// position to Cells. The limits are not recomputed.
										if (outRangeDto.AssConfigId != 0)
										{
											continue;
										}
										// GBExpress holds semicolon-separated fields: the
										// inequality expression first, an over-bias rate second,
										// and a widening factor third.
										string[] array4 = buildOriginalViewDto2.GBExpress.Split(';');
										double valueOfPartial3 = 0.0;
										if (array4.Length > 2)
										{
											valueOfPartial3 = Functions.GetStrDouble(array4[2]);
										}
										string text8 = array4[0];
										if (!string.IsNullOrEmpty(text8))
										{
											double value = 0.0;
											if (array4.Length > 1)
											{
												double.TryParse(array4[1], out value);
											}
											outRangeDto.OverbiasRate = value;
											List<double> sectionByExpression = new InequationRandomize().GetSectionByExpression(text8, yz.dicVars, valueOfPartial3);
											double result = 0.0;
											if (array4.Length > 2 && double.TryParse(array4[2], out result))
											{
												// Widens the section outward by the factor, whatever
												// the sign of each bound. For example, section [2,
												// 6] with factor 1.5 gives LowLimit 1.333 and
												// UpperLimit 9. Section [-2, -1] gives LowLimit -3
												// and UpperLimit -0.667.
												outRangeDto.UpperLimit = ((sectionByExpression[1] > 0.0) ? (sectionByExpression[1] * result) : (sectionByExpression[1] / result));
												outRangeDto.LowLimit = ((sectionByExpression[0] > 0.0) ? (sectionByExpression[0] / result) : (sectionByExpression[0] * result));
												// The unwidened bounds are kept alongside the
												// widened ones.
												outRangeDto.CommonLowLimit = sectionByExpression[0];
												outRangeDto.CommonUpperLimit = sectionByExpression[1];
												outRangeDto.AssConfigId = buildOriginalViewDto2.AssConfigId;
											}
										}
										box.Add(outRangeDto);
									}
								}
							}
							else
							{
								// Data rows left over after the queue is empty are merged into one
								// blank cell on the last sheet.
								yz.cellOper.MergeCell(num9 + j, num4, k, num4 + 9, k);
							}
						}
					}
					// Ranges are stored only when no earlier record sheet existed, so merged rows
					// from a rebuild do not add a second set of ranges.
					if (!flag && TableConfigService.Current.Config.AutoImportLearnData)
					{
						yz._cellDataOperation.SetCellRang(box, LearnDataConfigService.Current.Config.SuperPartialNumber);
					}
					DXSplashScreen.WaitingView.Show(btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(38474));
					if (TableConfigService.Current.Config.AutoImportLearnData && LearnDataConfigService.Current.Config.AutoEvaluation)
					{
						yz._cellJudgeOper.JudgeCellOper(new JudgeCellMessage
						{
							CurNode = msg.CurNode,
							TempNode = msg.tempNode,
							OriginEndCell = num3,
							OriginStartCell = num2,
							OriginalColRecord = num4
						}, isIgnareCaseType: false);
					}
					else
					{
						yz._cellJudgeOper.JudgeCellOper(new JudgeCellMessage
						{
							CurNode = msg.CurNode,
							TempNode = msg.tempNode,
							OriginEndCell = num3,
							OriginStartCell = num2,
							OriginalColRecord = num4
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
					// Always closes the waiting view, including on the early returns above.
					DXSplashScreen.WaitingView.Close();
				}
			}
		}
	}
}
