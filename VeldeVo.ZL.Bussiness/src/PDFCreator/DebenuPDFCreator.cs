/*
 * Prints a project's node tree into one PDF. A virtual PDF printer is set up through native calls
 * and made the system default. Each node's sheet package is printed into a numbered temp file, and
 * the files are merged. A nested outline built from the same tree is then added.
 * TranferNodeTreeToPDFFile(node, file) runs the whole export on the calling thread; the recursive
 * walk stores a start page and a first-page height for every node below the root in two parallel
 * lists, which AddOutline later reads in the same order through the counter n. Progress and the
 * final result code go to OnPDFExport and OnPDFExportFinish subscribers.
 */
using VeldeVo.ZL.Bussiness.ConfigOper;
using VeldeVo.ZL.Core;
using VeldeVo.ZL.Core.AOP;
using VeldeVo.ZL.DBSqlite.DbContexts.Project;
using VeldeVo.ZL.Entity.Entities.Project;
using VeldeVo.ZL.Entity.EntityFrameworkBase.Entity;
using VeldeVo.ZL.Library.IO;
using VeldeVo.ZL.Library.PDFChange;
using VeldeVo.ZL.GARTEREL.Pack;
using VeldeVo.ZL.Service;
using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace VeldeVo.ZL.Bussiness.PDFCreator
{
    using Log = VeldeVo.ZL.Core.Log;
    /// <summary>
    /// 使用easypdf的打印机功能控制 2012/7/17
    /// </summary>
    public class DebenuPDFCreator : ContextBoundObject
    {
        /// <summary>
        /// Project store used to list child nodes and load node data; it is set only when the
        /// object is built with isBatch true, which the tree export needs.
        /// </summary>
        private IProjectMge ProjectMge;
        /// <summary>
        /// PDF wrapper that keeps the file list, merges files, builds the outline and saves; it is
        /// disposed in the finally block of both the export and the public PrintCell.
        /// </summary>
        private PDFArchive pdf = null;
        /// <summary>
        /// Start page of each visited node in depth-first pre-order, or 0 when the node printed
        /// nothing; AddOutline reads it by index n in the same order.
        /// </summary>
        private List<int> page;
        /// <summary>
        /// First-page print height of each node, kept parallel to page and used as the outline
        /// destination position.
        /// </summary>
        private List<double> DestPosition;
        /// <summary>
        /// 1-based page in the merged PDF where the next printed file begins; e.g. a node printed
        /// from page 1 with 3 sheets moves it to 4 for the next node.
        /// </summary>
        private int pageCount = 1;
        /// <summary>
        /// Numbers the temp files 1.pdf, 2.pdf, … in traversal order.
        /// </summary>
        private int fileCount = 0;
        /// <summary>
        /// Read cursor into page and DestPosition while AddOutline runs; reset to 0 before each
        /// export.
        /// </summary>
        private int n = 0;
        /// <summary>
        /// Temp directory that holds the per-node PDFs; the same path also names the wrapper's file
        /// list.
        /// </summary>
        private string nameList;
        private CellOper cellOper = null;
        #region EasyPDF动态库接口函数
        /// <summary>
        /// Native printer calls: InitPrinter counts as successful only when it returns 1;
        /// AddPrinterTask is given the target file before each sheet prints; CheckPrinterBusy is
        /// polled until it stops returning 1.
        /// </summary>
        [DllImport("Otherlib\\Easy.PDF.dll", EntryPoint = "InitPrinter", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        static extern byte InitPrinter(StringBuilder printername);
        [DllImport("Otherlib\\Easy.PDF.dll", EntryPoint = "AddPrinterTask", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        static extern void AddPrinterTask(StringBuilder filename);
        [DllImport("Otherlib\\Easy.PDF.dll", EntryPoint = "CheckPrinterBusy", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        static extern byte CheckPrinterBusy();
        [DllImport("Otherlib\\Easy.PDF.dll", EntryPoint = "DeletePrinter", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        static extern void DeletePrinter();
        [DllImport("Otherlib\\Easy.PDF.dll", EntryPoint = "SetDefaultPrinter", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        public static extern void SetDefaultPrinter(System.Text.StringBuilder printername);
        #endregion
        /// <summary>
        /// Root node and target file, handed from the public entry to ExportThreadFunction through
        /// these fields.
        /// </summary>
        private DbProjectNodes _ParentNode;

        private string _PDFFile;

        private event OnPDFExportHandler _OnPDFExportHandle;
        /// <summary>
        /// 最后执行事件
        /// </summary>
        private event OnPDFExportFinishHandler _OnPDFExportFinishHandle;
        /// <summary>
        /// Set from outside to stop the walk; it is checked before each node and after each child,
        /// and makes the walk return -1; it is reset when an export starts and when it ends.
        /// </summary>
        private bool _Terminate = false;

        public bool Terminate
        {
            get
            {
                return _Terminate;
            }
            set
            {
                _Terminate = value;
            }
        }

        /// <summary>
        /// Set while an export runs; the public entry returns at once, with no event, when it is
        /// already true.
        /// </summary>
        private bool _Executing = false;

        public bool Executing
        {
            get
            {
                return _Executing;
            }
            set
            {
                _Executing = value;
            }
        }


        private Thread _WorkThread;

        /// <summary>
        /// Default printer saved before switching to the PDF printer; DisposePrinter restores it.
        /// </summary>
        private string _systemDefPrinter;
        /// <summary>
        /// True while the PDF printer is set up, so it is initialized at most once per run and torn
        /// down only once.
        /// </summary>
        private bool _ready = false;
        /// <summary>
        /// System default read right after SetPDFPrinter switched it; the batch path passes it to
        /// PrintSheet.
        /// </summary>
        private string _pdfPrinterName;

        /// <summary>
        /// With isBatch false, ProjectMge and cellOper stay unset and only the PDF wrapper is
        /// built, which is enough for the public PrintCell with a caller-supplied cell operator.
        /// </summary>
        public DebenuPDFCreator(bool isBatch = true)
        {
            page = new List<int>();
            DestPosition = new List<double>();
            pageCount = 1;
            if (isBatch == true)
            {
                this.ProjectMge = ProjectService.Instance.ProjectOpetation.ProjectMge;
                VeldeVo.ZL.Cell.WinCell.Base.IPMCell InsCell = AopClassBuilder.GetInstance().ResolveNamed<VeldeVo.ZL.Cell.WinCell.Base.IPMCell>(CellCompContent.StrCellType);
                this.cellOper = new CellOper(InsCell);
                _Executing = false;
                _Terminate = false;
            }
            string dlladdress = Path.Combine(FileHelper.GetAppPath(), @"Install\Bin");
            this.pdf = new PDFArchive(dlladdress);
        }

        /// <summary>
        /// 导出节点树到PDF文件
        /// </summary>
        /// <param name="ParentNode"></param>
        /// <param name="PDFFile"></param>
        public void TranferNodeTreeToPDFFile(DbProjectNodes ParentNode, string PDFFile)
        {
            if (_Executing)
            {
                return;
            }
            _Executing = true;
            _Terminate = false;
            _PDFFile = PDFFile;
            _ParentNode = ParentNode;
            // Runs the export synchronously; the UI stays responsive only through the
            // Application.DoEvents calls inside.
            ExportThreadFunction();
        }

        /// <summary>
        /// 遍历，写入pdf文件
        /// </summary>
        private void ExportThreadFunction()
        {
            // Progress stage codes used on OnPDFExport: 2 here, then 3 when walking starts, 0 for
            // each node and 1 before merging.
            OnPDFExportEvent(new OnPDFExportEventArgs
              {
                  Message = "打印中",
                  Result = 2
              });

            // Lets the UI process the first progress message before the long work starts.
            Application.DoEvents();
            int Result = 0;
            
            try
            {
                // Together with the delete in finally on a negative result, this means a failed
                // run leaves no file at the target path.
                if (File.Exists(_PDFFile))
                {
                    File.Delete(_PDFFile);
                }
                Log.PmLogFactory.Instance.Info("正在创建打印临时件目录");
                // If the printer cannot be set up, Result becomes -4 and no temp files are
                // touched.
                if (_ready == false)
                {
                    _ready = InitPDFPrinter();
                }
                if (_ready)
                {
                    
                    // All traversal state is reset, so page numbering starts at 1 and outline
                    // lookups start at index 0 for this export.
                    pageCount = 1;
                    fileCount = 0;
                    n = 0;
                    page = new List<int>();
                    DestPosition = new List<double>();                
                    nameList = Path.Combine(FileHelper.GetAppPath(), @"Temp", @"tmpfile");
                    // CreateFile wipes and recreates the temp directory and ClearFileList empties
                    // the wrapper's list, so files from an earlier run cannot enter the merge.
                    CreateFile(nameList);
                    pdf.ClearFileList(nameList);
                  
                    Log.PmLogFactory.Instance.Info("开始文件导出，定制目录");
                    OnPDFExportEvent(new OnPDFExportEventArgs
                    {
                        Message = "正在打印",
                        Result = 3
                    });
                    StaticCommon.ReflashDirBatchDelayed();
                    DelayedLoad.InitBatchDatas(ProjectMge);
                    // Returns 0 when the walk finishes or -1 when terminated; -1 skips merging,
                    // but the temp directory is still deleted.
                    Result = TranferNodeTreeToPDFFile(_ParentNode);
                    DelayedLoad.ClearBatchDatas();
                    
                    if (Result >= 0)
                    {
                        Log.PmLogFactory.Instance.Info("开始生成目录及文件合并");
                        // When no node printed a file the result is -3 and nothing is merged.
                        if (pdf.FileListCount(nameList) > 0)
                        {
                            OnPDFExportEvent(new OnPDFExportEventArgs
                            {
                                Message = "开始生成目录及文件合并",
                                Result = 1
                            });
                            pdf.MergeFileList(nameList, _PDFFile);
                            // A return other than 1 sets -2, and the merged file is then deleted
                            // in finally.
                            if (pdf.LoadFromFile(_PDFFile,null) == 1)
                            {
                                //取得顶级目录
                                int outlineRoot = pdf.GetOutlineID(1);
                                //新建目录
                                int outlineId = pdf.NewOutline(outlineRoot, _ParentNode.NodeName, 0, 0);

                                // The root entry points at page 0; its children take entries from
                                // index 0 onward, which matches only because the print walk and
                                // AddOutline both go through GetChildNodes in the same order.
                                AddOutline(_ParentNode, outlineId);

                                pdf.SaveToFile(_PDFFile);
                            }
                            else
                            {
                                Result = -2;
                            }
                        }
                        else
                        {
                            Result = -3;
                        }
                    }
                    DirectoryInfo dir = new DirectoryInfo(nameList);
                    dir.Delete(true);
                }
                else
                {
                    Result = -4;
                }

                // Raised only when no exception escapes the block above; an exception skips this
                // event but still runs the cleanup.
                OnPDFExportFinishEvent(new OnPDFExportFinishEventArgs
                {
                    Message = GetMessageByResult(Result),
                    Result = Result
                });
            }
            finally
            {
                // Runs on every exit: a negative result deletes the partial PDF, both flags are
                // cleared so a new export can start, and the default printer is restored.
                pdf.Dispose(true);
                if (Result < 0)
                {
                    if (File.Exists(_PDFFile))
                    {
                        File.Delete(_PDFFile);
                    }
                }
                Executing = false;
                Terminate = false;
                DisposePrinter();
            }
        }

        /// <summary>
        /// 遍历节点树，逐个打印为PDF文件
        /// </summary>
        /// <param name="ParentNode"></param>
        /// <returns></returns>
        private int TranferNodeTreeToPDFFile(DbProjectNodes ParentNode)
        {
            // Checked on entry, so a terminate request stops the recursion before the next node.
            if (Terminate == true)
            {
                return -1;
            }
            int Result = 0;
            // Children come in GetChildNodes order; AddOutline lists them again and depends on
            // getting the same order and count.
            var dir = ProjectMge.NodesMge.GetChildNodes(ParentNode.NodeId)?.ToList();
            if (dir != null && dir.Count > 0)
            {
                for (int i = 0; i < dir.Count; i++)
                {
                    // A non-empty tag means the node's package opened into cellOper and can be
                    // printed.
                    var OldCellTag = LoadCell(dir[i]);
                    if (string.IsNullOrEmpty(OldCellTag) == false)
                    {
                        string NewName = dir[i].NodeName;
                        OnPDFExportEvent(new OnPDFExportEventArgs
                        {
                            Message = "正在打印:" + NewName,
                            Result = 0
                        });
                      
                        // The sheet count is read before printing so that pageCount can advance by
                        // it.
                        int sheetNum = cellOper.GetTotalSheets();
                        int FirstPaperHeight = cellOper.GetFirstPrintPaperHeight();
                        // The start page is recorded even if PrintCell then fails, keeping one
                        // entry per node; in that case pageCount does not advance and the file is
                        // not listed.
                        page.Add(pageCount);
                        DestPosition.Add(FirstPaperHeight);
                        fileCount++;
                        // e.g. the third printed node writes <temp>\3.pdf.
                        string outputfile = string.Format(@"{0}\{1}.pdf", nameList, fileCount);                   

                        if (PrintCell(outputfile) == 1)
                        {
                            pageCount += sheetNum;
                            pdf.AddToFileList(nameList, outputfile);

                        }
                        
                    }
                    else
                    {
                        // Nodes with nothing to print still get a 0 entry, so the indices stay
                        // aligned for AddOutline.
                        page.Add(0);
                        DestPosition.Add(0);
                    }
                    // Every child is recursed into, whether it printed or not; Result keeps only
                    // the last child's value, and a terminate inside shows up through the check
                    // below.
                    Result = TranferNodeTreeToPDFFile(dir[i]);
                    if (Terminate == true)
                    {
                        return -1;
                    }
                }
            }
            else
            {
                Result = 0;
            }
            return Result;
        }

        /// <summary>
        /// Maps result codes to finish text: 0 is done, -2 and -3 are outline failures, -4 means no
        /// PDF driver, and -1 or any other code gives an empty string.
        /// </summary>
        private string GetMessageByResult(int result)
        {
            switch (result)
            {
                case 0:
                    return string.Format("打印完成");
                case -1:
                    return "";
                case -2:
                    return "生成目录失败";
                case -3:
                    return "生成目录失败";
                case -4:
                    return "打印失败，找不到PDF驱动";
                default:
                    return "";
            }
        }

        private void OnPDFExportEvent(OnPDFExportEventArgs e)
        {
            if (this._OnPDFExportHandle != null)
            {
                this._OnPDFExportHandle(this, e);
            }
        }

        private void OnPDFExportFinishEvent(OnPDFExportFinishEventArgs e)
        {
            if (this._OnPDFExportFinishHandle != null)
            {
                this._OnPDFExportFinishHandle(this, e);
            }
        }

        public event OnPDFExportHandler OnPDFExport
        {
            add { _OnPDFExportHandle += value; }
            remove { _OnPDFExportHandle -= value; }
        }

        public event OnPDFExportFinishHandler OnPDFExportFinish
        {
            add { _OnPDFExportFinishHandle += value; }
            remove { _OnPDFExportFinishHandle -= value; }
        }


        /// <summary>
        /// 递归创建目录
        /// </summary>
        /// <param name="ParentNode"></param>
        /// <param name="parent"></param>
        private void AddOutline(DbProjectNodes ParentNode, int parent)
        {
            // Walks the same tree as the print pass and adds one outline entry per child under
            // parent, using page[n] and DestPosition[n]; n advances once per node, so the child
            // lists must match those seen while printing.
            var dir = this.ProjectMge.NodesMge.GetChildNodes(ParentNode.NodeId)?.ToList();
            if (dir != null && dir.Count > 0)
            {
                for (int i = 0; i < dir.Count; i++)
                {
                    // Entries for nodes that printed nothing point at page 0 and position 0.
                    int intOutline = pdf.NewOutline(parent, dir[i].NodeName, page[n], DestPosition[n]);
                    n++;
                    //递归遍历
                    AddOutline(dir[i], intOutline);
                }
            }
        }

        /// <summary>
        /// 创建目录
        /// </summary>
        /// <param name="path"></param>
        private void CreateFile(string path)
        {
            // Any existing directory is removed with its contents before it is recreated empty.
            if (Directory.Exists(path))
            {
                DirectoryInfo dir = new DirectoryInfo(path);
                dir.Delete(true);
            }
            DirectoryInfo DirInfo = new DirectoryInfo(path);
            DirInfo.Create();
        }

        /// <summary>
        /// Returns the data id only for data type 0 whose package file exists and opens; an empty
        /// result means no sheet to print.
        /// </summary>
        private string LoadCell(DbProjectNodes Node)
        {
            var cellTag = string.Empty;
            IProjectDatasMge projectDataMge = this.ProjectMge.DatasMge;
            // Only the first data row for the node is used; with no row the tag stays empty.
            var data = projectDataMge.Get(p => p.NodeId == Node.NodeId).FirstOrDefault();
            if (data != null)
            {
                if (data.DataType == 0)
                {
                    cellTag = data.Id;
                    // Package path is the Attachment folder beside the project database, named by
                    // data id, e.g. <dbdir>\Attachment\<id>.pkg.
                    string cellFile = Path.Combine(Path.GetDirectoryName(this.ProjectMge.DbFile), @"Attachment", cellTag + ".pkg");

                    if (File.Exists(cellFile))
                    {
                      

                            if (cellOper.PmPack.Open(cellFile, cellOper.PmCell, false,true))
                            {
                                //是否有数据更新
                                if (data.DataUpdateType > 0)
                                {
                                    // Pending updates are loaded into the opened package with the
                                    // batch flag set, inside the InitBatchDatas/ClearBatchDatas
                                    // window of the export.
                                    DelayedLoad.DelayedLoading(ProjectMge, cellOper.PmPack, cellTag, Node.ProjectId, true);
                                }
                            }
                            else
                            {
                                Log.PmLogFactory.Instance.Error($"plkg文件{cellTag}打开失败！");
                                cellTag = string.Empty;
                            }
                    }
                    else
                    {
                        Log.PmLogFactory.Instance.Error($"plkg文件{cellTag}不存在！");
                        cellTag = string.Empty;
                    }
                }
                else
                {
                    cellTag = string.Empty;
                }
            }
            return cellTag;
        }

        /// <summary>
        /// 是否存在打印机
        /// </summary>
        /// <param name="printer"></param>
        /// <returns></returns>
        private bool IsPrinterExist(string printer)
        {

            foreach (var item in PrinterSettings.InstalledPrinters)
            {
                if (item.ToString().Contains(printer))
                    return true;

            }
            return false;

        }

        #region 打印相关

        private bool InitPDFPrinter()
        {
            bool bInit;
            // On success the PDF printer becomes the system default and its name is recorded;
            // false is returned when InitPrinter does not return 1.
            if (InitPrinter(new StringBuilder("VeldeVo_PDF")) == 1)
            {
                bInit = true;
                if (bInit)
                {
                    SetPDFPrinter();
                    _pdfPrinterName = GetSystemDefPrinter();
                }
            }
            else
            {
                bInit = false;
            }
            return bInit;
        }

        private bool SetPDFPrinter()
        {
            // The previous default is remembered here and restored by DisposePrinter.
            _systemDefPrinter = GetSystemDefPrinter();
            // If the PDF printer is already the default, nothing is switched and DisposePrinter
            // later restores nothing.
            if (!_systemDefPrinter.Equals("VeldeVo_PDF"))
            {
                SetSystemDefPrinter("VeldeVo_PDF");
            }
            return true;
        }

        private string GetSystemDefPrinter()
        {
            // A new PrintDocument starts on the system default printer, so its settings give the
            // default's name.
            System.Drawing.Printing.PrintDocument printDocument = new System.Drawing.Printing.PrintDocument();
            string printerName = printDocument.PrinterSettings.PrinterName;
            printDocument.Dispose();
            return printerName;
        }

        private void SetSystemDefPrinter(string printer)
        {
            SetDefaultPrinter(new StringBuilder(printer));
        }

        private int PrintCell(string outputfile)
        {
            try
            {
                // Any earlier output at this path is removed first.
                if (File.Exists(outputfile))
                {
                    File.Delete(outputfile);
                }

                StringBuilder sb = new StringBuilder(outputfile);
                //开始循环打印操作
                for (int i = 0; i < cellOper.GetTotalSheets(); i++)
                {
                    AddPrinterTask(sb);
                    cellOper.PrintSheet(i,_pdfPrinterName);

                    Application.DoEvents();
                    //轮询打印机任务
                    byte busy = CheckPrinterBusy();
                    // The loop has no time limit; it ends only when the flag stops being 1.
                    while (busy == 1)
                    {
                        Thread.Sleep(200);
                        Application.DoEvents();
                        busy = CheckPrinterBusy();
                    }
                }
                // Returns 1 once all sheets were sent; on an exception the printer is torn down,
                // the error is logged and -1 is returned.
                return 1;
            }
            catch (Exception ex)
            {
                DisposePrinter();
                Log.PmLogFactory.Instance.Error(ex.Message, ex);
                return -1;
            }
        }

        private void DisposePrinter()
        {
            // Acts only after a successful init: it restores the saved default unless that was the
            // PDF printer, then deletes the printer; clearing _ready makes a second call do
            // nothing.
            if (_ready)
            {
                if (!string.IsNullOrEmpty(_systemDefPrinter) && !_systemDefPrinter.Equals("VeldeVo_PDF"))
                {
                    SetSystemDefPrinter(_systemDefPrinter);
                }
                DeletePrinter();
                _ready = false;
            }
        }

        /// <summary>
        /// Prints every sheet of a caller's cell operator into one file through the PDF printer,
        /// initializing it if needed. It returns true once at least one sheet was sent, so a cell
        /// with no sheets returns false. Exceptions propagate after the finally block has disposed
        /// the wrapper and torn down the printer.
        /// </summary>
        public bool PrintCell(string outputfile, ICellOper currentCellOper)
        {
            bool success = false;
            if (File.Exists(outputfile))
            {
                File.Delete(outputfile);
            }
            try
            {
                if (_ready == false)
                {
                    _ready = InitPDFPrinter();
                }
                if (_ready)
                {
                    if (File.Exists(outputfile))
                    {
                        File.Delete(outputfile);
                    }
                    
                    //开始循环打印操作
                    StringBuilder sb = new StringBuilder(outputfile);
                    for (int i = 0; i < currentCellOper.GetTotalSheets(); i++)
                    {
                        AddPrinterTask(sb);
                        // Uses PrintSheet without a printer name, while the batch path passes
                        // _pdfPrinterName.
                        currentCellOper.PrintSheet(i);
                        //轮询打印机任务 
                        byte busy = CheckPrinterBusy();
                        while (busy == 1)
                        {
                            // Polls every 100 ms here, against 200 ms in the batch path.
                            Thread.Sleep(100);
                            Application.DoEvents();
                            busy = CheckPrinterBusy();
                        }
                        success = true;
                    }
                }
            }
           finally
            {
                pdf.Dispose(true);
                DisposePrinter();
            }

            return success;
        }
        #endregion
    }

    /// <summary>
    /// Progress payload: Result holds the stage code and Message the text to show.
    /// </summary>
    public class OnPDFExportEventArgs : EventArgs
    {
        public string Message;

        public int Result;
    }

    /// <summary>
    /// Final payload: Result is 0 or a negative code, and Message is the text from
    /// GetMessageByResult.
    /// </summary>
    public class OnPDFExportFinishEventArgs : EventArgs
    {
        public int Result;
        public string Message;
    }
}
