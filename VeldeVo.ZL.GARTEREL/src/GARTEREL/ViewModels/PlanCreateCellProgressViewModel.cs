/*
 * Runs a cancellable progress dialog for creating cells from a plan. When the view's content
 * renders, LoadData raises PlanCreateCellEvent with an args object that bundles the view, the
 * shared CancellationTokenSource, the cell list, the project node and two option flags, and leaves
 * the actual work to subscribers. The view model itself only exposes bindable text, progress
 * bounds and a dialog result, and closing the view cancels the token source that subscribers
 * received. The public fields must be assigned before the content-rendered command fires, because
 * LoadData reads them at that moment.
 */
using VeldeVo.ZL.GARTEREL.Views;
using VeldeVo.ZL.Service.TreeListOper;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.CommandWpf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Windows.Input;
using VeldeVo.ZL.Library.CommonParam;

namespace VeldeVo.ZL.GARTEREL.ViewModels
{
    /// <summary>
    /// 给后面绑定的参数
    /// </summary>
    public class PlanCreateCellProgressEventArgs : EventArgs
    {
        /// <summary>
        /// Info and CurProgress are not set here, so they stay null and 0 until a handler assigns
        /// them. MaxProgress is computed from List on each read: a null list yields 0, a list of 12
        /// yields 12, and later changes to List are reflected.
        /// </summary>
        public PlanCreateCellProgressEventArgs(PlanCreateCellProgressView view, CancellationTokenSource cts, List<PlanCreateCellInfo> list, ProjectTreeNode projectNode,bool excludeSameIsCheck,bool createdPSAuditIsCheck)
        {
            View = view;
            Cts = cts;
            List = list;
            ProjectNode = projectNode;
            ExcludeSameIsCheck = excludeSameIsCheck;
            CreatedPSAuditIsCheck = createdPSAuditIsCheck;
        }

        public PlanCreateCellProgressView View { get; set; }
        public CancellationTokenSource Cts { get; set; }
        public List<PlanCreateCellInfo> List { get; set; }
        public ProjectTreeNode ProjectNode { get; set; }
        public bool ExcludeSameIsCheck { get; set; }
        public bool CreatedPSAuditIsCheck { get; set; }
        /// <summary>
        /// 最近一个单元的建立结果
        /// </summary>
        public string Info { get; set; }
        /// <summary>
        /// 已建立的单元数
        /// </summary>
        public int CurProgress { get; set; }
        /// <summary>
        /// 要建立的单元总数
        /// </summary>
        public int MaxProgress => List?.Count ?? 0;
    }
    public class PlanCreateCellProgressViewModel : ViewModelBase
    {
        #region 属性
        /// <summary>
        /// The public event forwards add and remove to this private field, which LoadData invokes
        /// directly. With no subscribers, the null-conditional call does nothing.
        /// </summary>
        private event PlanCreateCellProgressEventHandler _planCreateCellEvent;  //事件本体
        /// <summary>
        /// 建立单元事件
        /// </summary>
        public event PlanCreateCellProgressEventHandler PlanCreateCellEvent  //事件定义
        {
            add
            {
                _planCreateCellEvent += value;
            }
            remove
            {
                _planCreateCellEvent -= value;
            }
        }
        /// <summary>
        /// Created once in the constructor and never replaced, so every LoadData call hands out the
        /// same instance, and once DoClosing cancels it, it stays cancelled for the life of this
        /// view model.
        /// </summary>
        CancellationTokenSource cts;
        public List<PlanCreateCellInfo> List;
        public ProjectTreeNode ProjectNode;
        public bool ExcludeSameIsCheck;
        public bool CreatedPSAuditIsCheck;

        /// <summary>
        /// 自身
        /// </summary>
        public PlanCreateCellProgressView View { get; set; }
        /// <summary>
        /// dialogresult的值
        /// </summary>
        private bool? _dialogResult;
        public bool? DialogResultValue
        {
            get
            {
                return _dialogResult;
            }
            set
            {
                Set(ref _dialogResult, value);
            }
        }
        /// <summary>
        /// 提示信息
        /// </summary>
        private string _countMessage;
        public string CountMessage
        {
            get { return _countMessage; }
            set
            {
                _countMessage = value;
                this.RaisePropertyChanged("CountMessage");
            }
        }
        /// <summary>
        /// 最大值
        /// </summary>
        private int _maxProgress = 0;
        /// <summary>
        /// These are separate from the args properties of the same names, and nothing in this class
        /// copies between them, so the bound progress only moves if something assigns these
        /// properties.
        /// </summary>
        public int MaxProgress
        {
            get { return _maxProgress; }
            set { Set(ref _maxProgress, value); }
        }
        /// <summary>
        /// 当前值
        /// </summary>
        private int _curProgress = 0;
        public int CurProgress
        {
            get { return _curProgress; }
            set { Set(ref _curProgress, value); }
        }

        private string _titleMessage;
        /// <summary>
        /// 当前建立的单元
        /// </summary>
        public string TitleMessage
        {
            get { return _titleMessage; }
            set { Set(ref _titleMessage, value); }
        }

        private string _btnContent;
        /// <summary>
        /// 按钮的本文显示
        /// </summary>
        public string BtnContent
        {
            get { return _btnContent; }
            set { Set(ref _btnContent, value); }
        }

        ICommand contentRenderedCommand;   //内容呈现命令
        ICommand viewClosingCommand;       //关闭命令
        ICommand cancelCommand;            //取消按钮命令

        /// <summary>
        /// 内容呈现命令
        /// </summary>
        public ICommand ContentRenderedCommand
        {
            get { return contentRenderedCommand; }
            set { contentRenderedCommand = value; }
        }
        /// <summary>
        /// 关闭命令
        /// </summary>
        public ICommand ViewClosingCommand
        {
            get { return viewClosingCommand; }
            set { viewClosingCommand = value; }
        }
        /// <summary>
        /// 取消按钮命令
        /// </summary>
        public ICommand CancelCommand
        {
            get { return cancelCommand; }
            set { cancelCommand = value; }
        }
        /// <summary>
        /// 取消
        /// </summary>
        private void Cancel()
        {
            // Only sets the dialog result to false. It does not cancel cts; that happens in
            // DoClosing when the view's closing event reaches ViewClosingCommand.
            DialogResultValue = false;
        }
        #endregion
        /// <summary>
        /// Sets the initial texts and creates the token source before any command can run, so
        /// LoadData and DoClosing always find cts non-null.
        /// </summary>
        public PlanCreateCellProgressViewModel()
        {
            CountMessage = "请稍等正在建立单元...";
            BtnContent = "取消";
            ContentRenderedCommand = new RelayCommand<EventArgs>(LoadData);
            CancelCommand = new RelayCommand(Cancel);
            ViewClosingCommand = new RelayCommand<CancelEventArgs>(DoClosing);
            cts = new CancellationTokenSource();
        }
        /// <summary>
        /// 执行
        /// </summary>
        /// <param name="obj"></param>
        private void LoadData(EventArgs obj)
        {
            _planCreateCellEvent?.Invoke(this, new PlanCreateCellProgressEventArgs(View, cts, List, ProjectNode,ExcludeSameIsCheck,CreatedPSAuditIsCheck));
        }
        /// <summary>
        ///  关闭
        /// </summary>
        /// <param name="obj"></param>
        private void DoClosing(CancelEventArgs obj)
        {
            // CancelEventArgs.Cancel is left untouched, so the window still closes; cancellation
            // is only signalled to work that observes the token passed in the event args.
            cts.Cancel();
        }
    }
}
