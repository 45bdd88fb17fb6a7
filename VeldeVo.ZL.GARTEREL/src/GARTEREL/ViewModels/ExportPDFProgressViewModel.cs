/*
 * Runs a modal progress window that exports a project node tree to one PDF file. The caller fills
 * in the target path, root node and step count through DataLoad before the window renders. When
 * the content has rendered, a DebenuPDFCreator starts the export. Its export and finish events are
 * sent to the UI dispatcher to move CurProgress forward and change the status text. Cancel and
 * window closing both read the creator's Executing and Terminate flags. While an export runs, the
 * user must confirm before the handlers are detached, the creator is told to terminate and the
 * partial file is deleted.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.CommandWpf;
using VeldeVo.ZL.Bussiness.PDFCreator;
using VeldeVo.ZL.Bussiness.PrintDocument;
using VeldeVo.ZL.Core;
using VeldeVo.ZL.Entity.Entities.Project;
using VeldeVo.ZL.Entity.Enum;
using VeldeVo.ZL.GARTEREL.CommonView;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;

namespace VeldeVo.ZL.GARTEREL.ViewModels
{
    public class ExportPDFProgressViewModel : ViewModelBase
    {
        /// <summary>
        /// Stays null until content renders with MaxProgress above zero, so Cancel and DoClosing
        /// test it to tell whether an export was ever started.
        /// </summary>
        private DebenuPDFCreator _PDFCreator;

        /// <summary>
        /// Set by DataLoad and passed unchanged to TranferNodeTreeToPDFFile as the tree to export.
        /// </summary>
        private DbProjectNodes rootNode;

        /// <summary>
        /// View对象
        /// </summary>
        public Window View { get; set; }

        /// <summary>
        /// 对话框返回结果
        /// </summary>
        private bool? _dialogResult;

        /// <summary>
        /// 对话框返回结果
        /// </summary>
        public bool? DialogResultValue
        {
            get { return _dialogResult; }
            set { Set(ref _dialogResult, value, nameof(DialogResultValue)); }
        }

        /// <summary>
        /// 状态栏显示消息
        /// </summary>
        private string _exportMessage;

        /// <summary>
        /// 状态栏显示消息
        /// </summary>
        public string ExportMessage
        {
            get { return _exportMessage; }
            set { Set(ref _exportMessage, value, nameof(ExportMessage)); }
        }

        /// <summary>
        /// 最大进度
        /// </summary>
        private int _maxProgress;

        /// <summary>
        /// 最大进度
        /// </summary>
        public int MaxProgress
        {
            get { return _maxProgress; }
            set { Set(ref _maxProgress, value, nameof(MaxProgress)); }
        }

        /// <summary>
        /// 当前进度
        /// </summary>
        private int _curProgress;

        /// <summary>
        /// 当前进度
        /// </summary>
        public int CurProgress
        {
            get { return _curProgress; }
            set { Set(ref _curProgress, value, nameof(CurProgress)); }
        }

        /// <summary>
        /// 文件路径
        /// </summary>
        private string _exportPath;

        /// <summary>
        /// 文件路径
        /// </summary>
        public string ExportPath
        {
            get { return _exportPath; }
            set { Set(ref _exportPath, value, nameof(ExportPath)); }
        }

        /// <summary>
        /// 导出节点名
        /// </summary>
        private string _nodeName;

        /// <summary>
        /// 导出节点名
        /// </summary>
        public string NodeName
        {
            get { return _nodeName; }
            set { Set(ref _nodeName, value, nameof(NodeName)); }
        }

        /// <summary>
        /// 导出成功立即打开
        /// </summary>
        private bool _isOpenFile;

        /// <summary>
        /// 导出成功立即打开
        /// </summary>
        public bool IsOpenFile
        {
            get { return _isOpenFile; }
            set { Set(ref _isOpenFile, value, nameof(IsOpenFile)); }
        }

        /// <summary>
        /// 画面加载事件命令
        /// </summary>
        public ICommand ContentRenderedCommand { get; set; }

        /// <summary>
        /// 关闭窗口命令（系统关闭按钮执行）
        /// </summary>
        public ICommand ViewClosingCommand { get; set; }

        /// <summary>
        /// 取消按钮命令
        /// </summary>
        public ICommand CancelCommand { get; set; }

        public ExportPDFProgressViewModel()
        {
            //初始化画面加载事件命令
            ContentRenderedCommand = new RelayCommand<EventArgs>(OnContentRenderedCommand, false);

            //初始化取消按钮事件命令
            CancelCommand = new RelayCommand(Cancel, false);

            //初始化关闭窗口按钮命令
            ViewClosingCommand = new RelayCommand<CancelEventArgs>(DoClosing, false);
        }

        /// <summary>
        /// 初始化数据
        /// </summary>
        public void DataLoad(string filePath, DbProjectNodes curNode, int maxProgress)
        {
            // DataLoad must run before the window renders, because OnContentRenderedCommand reads
            // MaxProgress and rootNode; a maxProgress of 0 or less means no export is started at
            // all.
            rootNode = curNode;
            ExportPath = filePath;
            ExportMessage = Message.IMPORTINGPROGRESSINIT;
            MaxProgress = maxProgress;
            CurProgress = 0;
        }

        /// <summary>
        /// 画面加载事件方法
        /// </summary>
        private void OnContentRenderedCommand(EventArgs obj)
        {
            // The system default printer is read before the export call and set again after it, so
            // the export call is bracketed by this pair on every path through this method.
            PrinterChanged.GetSystemDefPrinter();
            // When MaxProgress is 0 or less, no creator is built, _PDFCreator stays null, and
            // Cancel then simply closes; for example, DataLoad with 5 gives MaxProgress 6 here.
            if (MaxProgress > 0)
            {
                //多添加一个线索前面做导出的进度条      0 当做PDF的索引
                MaxProgress += 1;

                _PDFCreator = new DebenuPDFCreator(true);
                // Both handlers are attached before the export call so no progress or finish event
                // raised during it is missed.
                _PDFCreator.OnPDFExport += OnPDFExport;
                _PDFCreator.OnPDFExportFinish += OnPDFExportFinish;
                _PDFCreator.TranferNodeTreeToPDFFile(rootNode, ExportPath);
            }
            PrinterChanged.SetSystemDefPrinter();
        }

        /// <summary>
        /// PDF导出完成响应
        /// </summary>
        private void OnPDFExportFinish(object sender, OnPDFExportFinishEventArgs e)
        {
            // The creator's events may arrive off the UI thread; Dispatcher.Invoke runs the
            // bound-property updates on the UI thread and blocks the raising thread until they
            // finish.
            Application.Current.Dispatcher.Invoke(() =>
            {
                if (e != null)
                {
                    //导出完成（更新提示信息）
                    CurProgress++;
                    // The finish event adds one step, the extra one reserved in
                    // OnContentRenderedCommand, and clears the node name so only the final message
                    // remains.
                    ExportMessage = e.Message;
                    NodeName = string.Empty;
                }
            });
        }

        /// <summary>
        /// PDF节点导出响应
        /// </summary>
        private void OnPDFExport(object sender, OnPDFExportEventArgs e)
        {
            Application.Current.Dispatcher.Invoke(() =>
            {
                if (e != null)
                {
                    // A positive Result only replaces the status message without moving the bar; a
                    // Result of 0 or below names the node being exported and advances one step,
                    // e.g. Result 0 with message "A" sets NodeName to "A" and CurProgress from 2
                    // to 3.
                    if (e.Result > 0)
                    {
                        ExportMessage = e.Message;
                    }
                    else
                    {
                        //更新当前导出节点提示
                        NodeName = e.Message;
                        CurProgress++;
                    }
                }
            });
        }

        /// <summary>
        /// 取消事件方法
        /// </summary>
        private void Cancel()
        {
            if (_PDFCreator != null)
            {
                // Confirmation is asked only while an export is running and not already
                // terminated; if the user answers No, nothing changes and the export continues
                // with DialogResultValue untouched.
                if (_PDFCreator.Executing && !_PDFCreator.Terminate)
                {
                    MessageBoxView messageBoxView = WindowsLoadManager.CreateWindow<MessageBoxView>(View);
                    messageBoxView.ViewModel.BoxType = MessageBoxType.YesNo;
                    messageBoxView.ViewModel.Message = "是否取消随机模式数据导出?";
                    if (messageBoxView.ShowDialog() == true)
                    {
                        // Handlers are detached before Terminate is set so events raised after the
                        // confirmation no longer update this view model.
                        _PDFCreator.OnPDFExport -= OnPDFExport;
                        _PDFCreator.OnPDFExportFinish -= OnPDFExportFinish;
                        //取消PDF文件导出
                        _PDFCreator.Terminate = true;
                        //删除已生成的PDF文件
                        System.IO.File.Delete(ExportPath);
                        //关闭收尾
                        DialogResultValue = true;
                    }
                }
                else
                {
                    //关闭收尾
                    DialogResultValue = true;
                }
            }
            else
            {
                //关闭收尾
                DialogResultValue = true;
            }
        }

        /// <summary>
        /// 关闭窗口事件方法
        /// </summary>
        private void DoClosing(CancelEventArgs obj)
        {
            // Starts true so that closing goes ahead when no export is running or the creator was
            // never built.
            bool isCloany = true;
            if (_PDFCreator != null && _PDFCreator.Executing && !_PDFCreator.Terminate)
            {
                Cancel();
                // After Cancel, closing is allowed only if the user confirmed, which set
                // DialogResultValue to true; a null result counts as not confirmed.
                isCloany = ((DialogResultValue ?? false) == true);
            }
            // The file is opened only when the option is on and closing is allowed; after a
            // confirmed cancel the file has been deleted, so the Exists check keeps Process.Start
            // from being given a missing path.
            if (IsOpenFile && isCloany)
            {
                //启动PDF预览程序 打开生成的PDF文档
                if (System.IO.File.Exists(ExportPath))
                {
                    System.Diagnostics.Process.Start(ExportPath);
                }
            }
            else if(!isCloany)
            {
                // Setting Cancel keeps the window open when the user declined to stop a running
                // export.
                obj.Cancel = true;
            }
        }

        /// <summary>
        /// 导出进度提示
        /// </summary>
        private static class Message
        {
            /// <summary>
            /// Status text shown by DataLoad before the first export event replaces it.
            /// </summary>
            public const string IMPORTINGPROGRESSINIT = "正在准备导出...";
        }
    }
}
