/*
 * Prints a batch of pending projects on a background thread, reports progress through bound
 * properties and signals completion through an event. Setting PendingPrint computes MaxProgress,
 * and the StartPrint command calls mStartPrint, which starts a thread that runs OperatorPrint.
 * OperatorPrint switches the system default printer to the one in MPrintSet. It prints each
 * project's cell document, then prints its explanation document once per ExplainCell count.
 * MPrintSet, DbFilePath, Operation and PendingPrint must be set before the command runs, and
 * PrintFinishEvent receives true or false depending on whether an exception stopped the run.
 */
namespace VeldeVo.ZL.GARTEREL.ViewModels
{
    using System;
    using System.Collections.Generic;
    using System.Threading;
    using System.Windows.Input;

    using GalaSoft.MvvmLight;
    using GalaSoft.MvvmLight.Command;

    using VeldeVo.ZL.Bussiness;
    using VeldeVo.ZL.Bussiness.PrintDocument;
    using VeldeVo.ZL.Cell.WinCell.Base;
    using VeldeVo.ZL.Core.Log;
    using VeldeVo.ZL.Entity.Models;

    using VeldeVo.ZL.Win32;

    /// <summary>
    /// 封装项目打印
    /// </summary>
    public class PrintProgressViewModel : ViewModelBase
    {
        /// <summary>
        /// Created in the constructor as a RelayCommand bound to mStartPrint; the setter can
        /// replace it but raises no property change.
        /// </summary>
        private ICommand _startPrint;

        /// <summary>
        /// 打印完成委托
        /// </summary>
        private event PrintFinishEventHandle _printFinishEvent;

        /// <summary>
        /// 打印完成委托
        /// </summary>
        public event PrintFinishEventHandle PrintFinishEvent
        {
            add
            {
                this._printFinishEvent += value;
            }

            remove
            {
                this._printFinishEvent -= value;
            }
        }

        /// <summary>
        /// 抛出打印完成委托
        /// </summary>
        /// <param name="e">打印完成委托参数</param>
        private void ThrowPrintFinishEvent(PrintFinishEventArgs e)
        {
            // The null check skips raising when nothing is subscribed; because OperatorPrint calls
            // this, handlers run on the print thread rather than the UI thread.
            if (this._printFinishEvent != null)
            {
                this._printFinishEvent(this, e);
            }
        }

        /// <summary>
        /// 初始化开始打印命令
        /// </summary>
        public PrintProgressViewModel()
        {
            this._startPrint = new RelayCommand<EventArgs>(this.mStartPrint);
        }

        private List<ProjectPrintModel> _pendingPrint;

        /// <summary>
        /// 待打印项目
        /// </summary>
        public List<ProjectPrintModel> PendingPrint
        {
            get
            {
                return this._pendingPrint;
            }

            set
            {
                // Stored without a change notification, so views only see the resulting
                // MaxProgress update.
                this._pendingPrint = value;
                // A null list throws here. The maximum is the total of the cell counts per
                // document, matching how CurProgress grows.
                int max = 0;
                foreach (ProjectPrintModel printMode in this._pendingPrint)
                {
                    max += printMode.MainCell + printMode.ExplainCell + printMode.OrignCell;
                }

                this.MaxProgress = max;
            }
        }

        private string _curPringFile;

        /// <summary>
        /// 当前打印文件
        /// </summary>
        public string CurPringFile
        {
            get
            {
                return this._curPringFile;
            }

            set
            {
                this._curPringFile = value;
                this.RaisePropertyChanged("CurPringFile");
            }
        }

        /// <summary>
        /// 封包文件路径
        /// </summary>
        public string PackFilePath { get; set; }

        private int _maxProgress;

        /// <summary>
        /// 打印的最大值
        /// </summary>
        public int MaxProgress
        {
            get
            {
                return this._maxProgress;
            }

            set
            {
                this._maxProgress = value;
                this.RaisePropertyChanged("MaxProgress");
            }
        }

        private int _curProgress;

        /// <summary>
        /// 当前打印值
        /// </summary>
        public int CurProgress
        {
            get
            {
                return this._curProgress;
            }

            set
            {
                this._curProgress = value;
                this.RaisePropertyChanged("CurProgress");
            }
        }

        /// <summary>
        /// 打印设置
        /// </summary>
        public PrintSet MPrintSet { get; set; }

        /// <summary>
        /// 数据库文件
        /// </summary>
        public string DbFilePath { get; set; }

        /// <summary>
        /// 打印操作类
        /// </summary>
        public ProjectPrintOperation Operation { get; set; }

        /// <summary>
        /// 开始打印
        /// </summary>
        public ICommand StartPrint
        {
            get
            {
                return this._startPrint;
            }

            set
            {
                this._startPrint = value;
            }
        }

        /// <summary>
        /// 开始打印
        /// </summary>
        /// <param name="e">参数</param>
        public void mStartPrint(EventArgs e)
        {
            // Each call starts a new thread, so the calling UI thread is not blocked; every
            // property change during printing is raised from this worker thread.
            Thread th = new Thread(this.OperatorPrint);
            th.Start();
        }

        /// <summary>
        /// 操作打印
        /// </summary>
        private void OperatorPrint()
        {
            // Called before the try so that SetSystemDefPrinter in finally, which runs on success
            // and failure alike, follows this call even when printing throws.
            PrinterChanged.GetSystemDefPrinter();

            try
            {
                // Reset so a repeated run starts from zero. Progress advances before each project
                // prints: projects with counts (2,1,0) and (1,0,3) give MaxProgress 7, and
                // CurProgress reads 3 during the first and 7 during the second.
                this.CurProgress = 0;
                // The chosen printer becomes the system default for the whole batch; a null
                // MPrintSet or PendingPrint throws inside the try and is reported as a failed
                // print.
                WinspoolDrv.SetDefaultPrinter(this.MPrintSet.Printer);
                foreach (ProjectPrintModel printMode in this.PendingPrint)
                {
                    // Progress adds MainCell, ExplainCell and OrignCell for each document, the
                    // same counts that MaxProgress totals.
                    this.CurProgress += printMode.MainCell;
                    this.CurProgress += printMode.ExplainCell;
                    this.CurProgress += printMode.OrignCell;
                    this.CurPringFile = printMode.ProjectName;
                    // The factory chooses the print object for this model, and it is disposed
                    // after each document.
                    using (PrintObject obj = PrintObject.CreatePrintObject(printMode, this.MPrintSet))
                    {
                        obj.DbPath = this.DbFilePath;
                        obj.FilePath = printMode.CellPath;
                        obj.IsDelayed = true;

                        // Only a true result marks the project as printed; false leaves it
                        // unmarked and the loop moves on to the explanation and the next project.
                        if (obj.Print())
                        {
                            Operation.SetPrinted(printMode.Id);
                        }
                    }

                    // Skipped when the count is zero or the path is empty, although CurProgress
                    // already added ExplainCell; each copy uses a fresh WordPrintObject, and its
                    // Print result does not affect SetPrinted.
                    if (printMode.ExplainCell > 0 && !string.IsNullOrEmpty(printMode.ExplainPath))
                    {
                        for (int j = 0; j < printMode.ExplainCell; j++)
                        {
                            using (PrintObject obj = new WordPrintObject(printMode, this.MPrintSet))
                            {
                                obj.DbPath = this.DbFilePath;
                                obj.FilePath = printMode.ExplainPath;
                                obj.Print();
                            }
                        }
                    }
                }

                // Reached only when every project passed without an exception.
                this.ThrowPrintFinishEvent(new PrintFinishEventArgs(true));
            }
            catch (Exception e)
            {
                // An exception abandons the remaining projects, but projects already marked by
                // SetPrinted stay marked; the event is raised before the error is logged.
                this.ThrowPrintFinishEvent(new PrintFinishEventArgs(false));
                PmLogFactory.Instance.Fatal(e.Message, e);
            }
            finally
            {
                PrinterChanged.SetSystemDefPrinter();
            }
        }
    }
}
