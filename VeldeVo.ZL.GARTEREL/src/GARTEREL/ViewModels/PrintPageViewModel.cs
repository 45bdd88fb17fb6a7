/*
 * View model for a print dialog. The constructor fills the printer and watermark lists, builds the
 * system print settings into _PrintSet from the first stored print-option row, then copies those
 * values into the bound properties. Preview and Print both call GetEffectivePrintSet, which merges
 * a copy of _PrintSet with the PrintObject's own settings and then with the dialog choices. Print
 * first checks any custom page text. It then sends a PDF node's file bytes to a Foxit control, or
 * passes the merged set to PrintObject. DialogResultValue becomes true after printing and false on
 * cancel.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.CommandWpf;
using VeldeVo.ZL.Bussiness;
using VeldeVo.ZL.Bussiness.PrintDocument;
using VeldeVo.ZL.Cell.WinCell.Base;
using VeldeVo.ZL.Entity.Entities.System;
using VeldeVo.ZL.Entity.Enum;
using VeldeVo.ZL.Entity.Models;
using VeldeVo.ZL.Library.WinSystem;
using VeldeVo.ZL.GARTEREL.Bussiness;
using VeldeVo.ZL.Service;
using VeldeVo.ZL.Win32;
using AutoMapper;
using FoxitReaderSDKProLib;
using System.IO;
using System.Windows.Forms;
using TreeListOper = VeldeVo.ZL.Service.TreeListOper;

namespace VeldeVo.ZL.GARTEREL.ViewModels
{
	public class PrintPageViewModel : ViewModelBase
	{
		/// <summary>
		/// System-level settings built once in the constructor; Preview and Print start from a
		/// mapped copy of it.
		/// </summary>
		private PrintSet _PrintSet;
		private IPrint _printObject;
		private PrintPageNum _printPageNumber;
		private string _printer;
		private ObservableCollection<string> _printers;
		private PrintOrder _printOrder;
		private PrintBackgroundImgModel _selectBackImg;
		private ObservableCollection<PrintBackgroundImgModel>
			_selectBackImgItems;
		private bool _printEleSign;
		private Decimal _printCopies;
		private string _definedPage;
		private bool _isTD;
		private bool? _dialogResult;
		
		/// <summary>
		/// Assigned by the caller. DataType 3 selects the PDF branch of Print, and a non-empty
		/// TemplateId makes Print record the node as printed.
		/// </summary>
		private TreeListOper.TreeNode _curNode;

		/// <summary>
		///     获取项目运维对象
		/// </summary>
		private ProjectOperation projectOperation
		{
			// Read from the service singleton on every access, never cached here.
			get { return ProjectService.Instance.ProjectOpetation; }
		}

		public TreeListOper.TreeNode CurNode
		{
			get { return _curNode; }
			set { _curNode = value; }
		}

		/// <summary>
		/// 打印对象
		/// </summary>
		public IPrint PrintObject
		{
			get { return _printObject; }
			set { Set(ref _printObject, value); }
		}

		/// <summary>
		/// 打印机
		/// </summary>
		public string Printer
		{
			get { return _printer; }
			set
			{
				Set(ref _printer, value);
				InitPrint(_printer);
			}
		}

		/// <summary>
		/// 打印机列表
		/// </summary>
		public ObservableCollection<string> Printers
		{
			get { return _printers; }
			set { Set(ref _printers, value); }
		}

		/// <summary>
		/// 打印页码范围
		/// </summary>
		public PrintPageNum PrintPageNumber
		{
			get { return _printPageNumber; }
			set { Set(ref _printPageNumber, value); }
		}

		/// <summary>
		/// 打印顺序
		/// </summary>
		public PrintOrder PrintOrder
		{
			get { return _printOrder; }
			set { Set(ref _printOrder, value); }
		}

		/// <summary>
		/// 水印
		/// </summary>
		public PrintBackgroundImgModel SelectBackImg
		{
			get { return _selectBackImg; }
			set
			{
				Set(ref _selectBackImg, value);
				RaisePropertyChanged("SelectBackImg");
			}
		}

		/// <summary>
		/// 水印
		/// </summary>
		public ObservableCollection<PrintBackgroundImgModel> SelectBackImgItems
		{
			get { return _selectBackImgItems; }
			set
			{
				Set(ref _selectBackImgItems, value);
				RaisePropertyChanged("SelectBackImgItems");
			}
		}

		/// <summary>
		/// 打印电子印章
		/// </summary>
		public bool PrintEleSign
		{
			get { return _printEleSign; }
			set { Set(ref _printEleSign, value); }
		}

		/// <summary>
		/// 打印份数
		/// </summary>
		public decimal PrintCopies
		{
			get { return _printCopies; }
			set { Set(ref _printCopies, value); }
		}

		/// <summary>
		/// 自定义页码
		/// </summary>
		public string DefinedPage
		{
			get { return _definedPage; }
			set { Set(ref _definedPage, value); }
		}

		/// <summary>
		///     是否套打
		/// </summary>
		public bool IsTD
		{
			get { return _isTD; }
			set { Set(ref _isTD, value); }
		}

		/// <summary>
		///     关闭状态
		/// </summary>
		public bool? DialogResultValue
		{
			get { return _dialogResult; }
			set { Set(ref _dialogResult, value); }
		}

		/// <summary>
		///     预览命令
		/// </summary>
		public ICommand PreviewCommand { get; set; }

		/// <summary>
		///     打印命令
		/// </summary>
		public ICommand PrintCommand { get; set; }

		/// <summary>
		///     关闭命令
		/// </summary>
		public ICommand CancelCommand { get; set; }

		/// <summary>
		/// InitPrintSet must run before InitDefaultInfo, because InitDefaultInfo reads _PrintSet to
		/// fill the bound properties.
		/// </summary>
		public PrintPageViewModel()
		{
			InitPrinters();
			InitbackImg();
			InitPrintSet();
			InitDefaultInfo();

			PreviewCommand = new RelayCommand(Preview);
			PrintCommand = new RelayCommand(Print);
			CancelCommand = new RelayCommand(Cancel);
		}

		/// <summary>
		///     初始化打印设置
		/// </summary>
		private void InitPrint(string printerName)
		{
            System.Drawing.Printing.PrintDocument columnExportPrintDocument = new System.Drawing.Printing.PrintDocument();
            columnExportPrintDocument.PrinterSettings.PrinterName = printerName;
        
        }

		/// <summary>
		///     初始化打印机
		/// </summary>
		private void InitPrinters()
		{
			ObservableCollection<string> printers = new ObservableCollection<string>();
			// Builds a new collection and assigns it once, so bindings see the whole list
			// replaced.
			foreach(var item in VeldeVo.ZL.Library.WinSystem.Printer.GetSystemPrinters())
			{
				printers.Add(item);
			}

			Printers = printers;
		}
		
		/// <summary>
		///     初始化水印
		/// </summary>
		private void InitbackImg()
		{
			ObservableCollection<PrintBackgroundImgModel> backimgList =
				new ObservableCollection<PrintBackgroundImgModel>();
			foreach(var item in PrintBackgroundImgModel.GetSelectList())
			{
				backimgList.Add(item);
			}

			SelectBackImgItems = backimgList;
			// GetSelectList must return at least one entry; an empty list makes this index throw.
			SelectBackImg = backimgList[0];
		}

		/// <summary>
		///     初始化打印设置
		/// </summary>
		private void InitPrintSet()
		{
			// These defaults stand when no stored option row exists: not overprinted, the system
			// default printer and one copy. Margins, headers, footers and paper stay unassigned.
			PrintSet printSet = new PrintSet
			{
				IsTD = false,
				Printer = VeldeVo.ZL.Library.WinSystem.Printer.GetDefaultPrinter(),
				PrintCount = 1
			};
			// Only the first stored row is read; any further rows are ignored.
			DbSystemPrintOption systemSetting =
				SystemDbContextFactory.UserInstance.PrintOptions.FirstOrDefault();
			if(systemSetting != null)
			{
				// A stored printer name is passed through GetEffectivePrinter before use,
				// replacing the default set above.
				printSet.Printer = VeldeVo.ZL.Library.WinSystem.Printer.GetEffectivePrinter(systemSetting.Printer);
				printSet.Margin = new PrintMargin
				{
					Bottom = systemSetting.MarginBottom,
					Left = systemSetting.MarginLeft,
					Right = systemSetting.MarginRight,
					Top = systemSetting.MarginTop
				};
				printSet.LeftFooter = systemSetting.LeftFooter;
				printSet.RightFooter = systemSetting.RightFooter;
				printSet.MiddleFooter = systemSetting.MiddleFooter;
				printSet.LeftHeader = systemSetting.LeftHeader;
				printSet.MiddleHeader = systemSetting.MiddleHeader;
				printSet.RightHeader = systemSetting.RightHeader;
				printSet.Font = new PrintHeaderAndFooterFont
				{
					FontName = systemSetting.FontName,
					FontSize = systemSetting.FontSize,
					FontStyle = systemSetting.FontStyle
				};
				// Stored numeric codes are cast straight to the enums, so their numbering must
				// match the enum values.
				printSet.PageOrient = (PrintPageOrient) systemSetting.PageOrient;
				printSet.PrintOrder = (PrintOrder)systemSetting.PrintOrder;
				printSet.PrintPaper = systemSetting.PrintPaper;
				printSet.PrintPaperHeight = systemSetting.PrintPaperHeight;
				printSet.PrintPaperWidth = systemSetting.PrintPaperWidth;
				printSet.IsTD = systemSetting.IsTD;
				printSet.HeaderAndFooterValid = systemSetting.ActivateHeaderAndFooter;
				printSet.MarginValid = systemSetting.ActivateMargin;
				printSet.IsTD = systemSetting.IsTD;
				printSet.PrintEleSign = systemSetting.PrintEleSign;
			}

			_PrintSet = printSet;
		}

		/// <summary>
		///     初始化界面信息
		/// </summary>
		private void InitDefaultInfo()
		{
			// Each new dialog starts on all pages with no custom page text, whatever was chosen
			// last time.
			PrintPageNumber = PrintPageNum.All;
			PrintOrder = _PrintSet?.PrintOrder ?? PrintOrder.WgVertical;
			PrintCopies = _PrintSet?.PrintCount??1;
			DefinedPage = null;
			IsTD = _PrintSet?.IsTD ?? false;
			PrintEleSign = _PrintSet?.PrintEleSign ?? true;
			// This is assigned last and goes through the Printer setter, which also runs
			// InitPrint. If the stored printer resolved to null, the system default is used.
			Printer = _PrintSet?.Printer ?? VeldeVo.ZL.Library.WinSystem.Printer.GetDefaultPrinter();
		}

		/// <summary>
		///     获取当前对象的打印设置
		/// </summary>
		/// <returns></returns>
		private PrintSet GetActivePrintSet()
		{
			// Returns null when no PrintObject has been assigned.
			return PrintObject?.GetPrintSet();
		}

		/// <summary>
		///     获取有效的打印设置，m_printSet根据情况继承系统的打印设置
		/// </summary>
		/// <returns></returns>
		private PrintSet GetEffectivePrintSet()
		{
			// Stays null only when _PrintSet is null; callers then skip previewing or printing.
			PrintSet printSet = null;
			if(_PrintSet != null)
			{
				// Top-level assignments below go to this copy, so the stored settings are reused
				// unchanged on the next call.
				printSet = AutoMapper.Mapper.Map<PrintSet, PrintSet>(_PrintSet);

				PrintSet activePrintSet = GetActivePrintSet();
				if(activePrintSet != null)
				{
					// When stored margins are not enabled, the print object's own margins win. For
					// example, an object Top of 20 gives a result Top of 20.
					if(!printSet.MarginValid)
					{
						//如果不启用边距
						printSet.Margin.Bottom = activePrintSet.Margin.Bottom;
						printSet.Margin.Left = activePrintSet.Margin.Left;
						printSet.Margin.Right = activePrintSet.Margin.Right;
						printSet.Margin.Top = activePrintSet.Margin.Top;
					}

					// With headers and footers disabled, all six texts and the font come from the
					// print object, not from the stored options.
					if(!printSet.HeaderAndFooterValid)
					{
						//如果不启用页眉
						printSet.LeftHeader = activePrintSet.LeftHeader;
						printSet.MiddleHeader = activePrintSet.MiddleHeader;
						printSet.RightHeader = activePrintSet.RightHeader;
						printSet.LeftFooter = activePrintSet.LeftFooter;
						printSet.MiddleFooter = activePrintSet.MiddleFooter;
						printSet.RightFooter = activePrintSet.RightFooter;
						printSet.Font = activePrintSet.Font;//字体设置
					}

					if(_PrintSet.PrintPaper!="自定义")
					{
						//纸张大小
						printSet.PrintPaper = _PrintSet.PrintPaper;
					}

					// Paper width and height always come from the print object whenever one
					// exists, whichever paper name was kept.
					printSet.PrintPaperWidth = activePrintSet.PrintPaperWidth;
					printSet.PrintPaperHeight = activePrintSet.PrintPaperHeight;
				}

				// Dialog choices are applied last, so they override both stored and object values
				// even when no PrintObject is set. Casting the decimal copies truncates, so 2.7
				// becomes 2.
				printSet.Printer = Printer;
				printSet.PrintCount = (int)PrintCopies;
				printSet.PrintOrder = PrintOrder;
				printSet.IsTD = IsTD;
				printSet.PrintEleSign = PrintEleSign;
			}

			return printSet;
		}

		/// <summary>
		///     预览
		/// </summary>
		private void Preview()
		{
			// Preview ignores the page-range choice and DefinedPage; only Print passes them on.
			PrintSet printSet = GetEffectivePrintSet();
			if(printSet != null)
			{
				PrintObject?.Preview(printSet);
			}
		}

		/// <summary>
		///     打印
		/// </summary>
		private void Print()
		{
			string message = string.Empty;
			//验证页码是否合法
			if(PrintPageNumber == PrintPageNum.Defined)
			{
				if(!string.IsNullOrEmpty(DefinedPage))
				{
					List<string> pageList = DefinedPage.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries).ToList();
					if(pageList != null)
					{
						foreach(string item in pageList)
						{
							if(item.Contains("-"))
							{
								List<string> pageStringList = item.Split(new string[] { "-" }, StringSplitOptions.RemoveEmptyEntries).ToList();
								if((pageStringList?.Count ?? 0) != 2)
								{
									// The loop keeps going after an error; the message only has to
									// be non-empty to stop printing.
									message = "自定义页码格式错误";
								}
							}
						}
					}
				}
				else
				{
					message = "请设置打印期号，例如：1-5";
				}
			}

			if(string.IsNullOrEmpty(message))
			{
				// These calls are paired around the print step, which can change the Windows
				// default printer at the SetDefaultPrinter call.
				PrinterChanged.GetSystemDefPrinter();
				PrintSet printSet = GetEffectivePrintSet();
				if(printSet != null)
				{
					// PDF nodes bypass PrintObject: the file is printed through Foxit, the page
					// range is not used, and the node is not marked as printed.
					if(CurNode?.DataType==3)//打印pdf
					{
						string pdfPath = ProjectOper.GetDataPath(projectOperation.ProjectMge.DbFile,CurNode.CellPath	);
						// If the file is missing, nothing prints, but the dialog result is still
						// set to true.
						if(File.Exists(pdfPath))
						{
							using(var fileStream = new System.IO.FileStream(pdfPath, System.IO.FileMode.Open, System.IO.FileAccess.Read))
							{
								// The file is copied into memory and rewound to 0 so LoadFile
								// reads it from the start.
								MemoryStream printStream = new MemoryStream
								{
									Position = 0
								};
								fileStream.Position = 0;
								fileStream.CopyTo(printStream);
								printStream.Position = 0;

								LoadFile(printStream,printSet.PrintCount,printSet.Printer);
							}
						}
					}
					else
					{
						// Only this branch passes the page range and custom page text on.
						PrintPageNumSet printPageSet = new PrintPageNumSet
						{
							PrintPageNumber = PrintPageNumber,
							PrintSheetRange = DefinedPage
						};
						// The chosen printer is made the Windows default before PrintObject
						// prints.
						WinspoolDrv.SetDefaultPrinter(printSet.Printer);
						PrintObject?.Print(printSet, printPageSet);
						//添加标记模板已打印
						if(CurNode != null && !string.IsNullOrEmpty(CurNode.TemplateId))
						{
							// The node is marked by its Id after Print returns, and only for nodes
							// with a template id.
							projectOperation.ProjectMge.SetPrintStatus(CurNode.Id.ToString());
						}
					}
				}

				PrinterChanged.SetSystemDefPrinter();
				// This is set whenever validation passed, even if no settings or PDF were printed.
				DialogResultValue = true;
			}
			else
			{
				// On a validation failure the message is shown and DialogResultValue is left
				// unchanged.
				PmShowBox.ShowConfirmBox(MessageBoxType.Information, message);
			}
		}

		/// <summary>
		///     加载文件并打印
		/// </summary>
		/// <param name="fileStream"></param>
		/// <param name="count"></param>
		/// <param name="pinterName"></param>
		private void LoadFile(Stream fileStream,int count,string pinterName)
		{
			if(fileStream != null)
			{
                // The control is placed in a Panel between BeginInit and EndInit before any file
                // call is made on it.
                AxFoxitReaderSDKProLib.AxFoxitReaderSDK objReaderSDK = new AxFoxitReaderSDKProLib.AxFoxitReaderSDK();
                Panel p1 = new Panel();
                {
                    objReaderSDK.BeginInit();
                    p1.Controls.Add(objReaderSDK);
                    objReaderSDK.EndInit();
                }

                objReaderSDK.CloseFile();
				// The whole stream is read from position 0 into one array, which is then handed to
				// the control as a buffer.
				var bts = new byte[fileStream.Length];
				fileStream.Seek(0, SeekOrigin.Begin);
				fileStream.Read(bts, 0, bts.Length);
				objReaderSDK.OpenBuffer(bts, bts.Length, string.Empty);

                objReaderSDK.Printer.AutoCenter = true;
				objReaderSDK.Printer.AutoRotate = false;
				objReaderSDK.Printer.PrinterRangeMode = FoxitReaderSDKProLib.PrinterRangeMode.PRINT_RANGE_ALL;
				// Each job prints one copy, and the loop repeats it count times: a count of 3
				// sends three quiet jobs, while 0 or less prints nothing.
				objReaderSDK.Printer.numOfCopies = 1;
				objReaderSDK.Printer.printerName = pinterName;
				for(int i = 0; i < count; i++)
				{
					objReaderSDK.Printer.PrintQuiet();
				}
			}
		}

		/// <summary>
		///     关闭
		/// </summary>
		private void Cancel()
		{
			DialogResultValue = false;
		}
	}
}
