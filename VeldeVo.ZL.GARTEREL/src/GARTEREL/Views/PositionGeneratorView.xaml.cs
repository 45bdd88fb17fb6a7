/*
 * Keeps at most one window of this type open at a time. Instance builds it through
 * WindowsLoadManager under a lock on the first request, and on later requests only reassigns its
 * owner. OnClosed clears the static field so the next request creates a fresh window. Init
 * detaches a named event from the view model bound as DataContext.
 */
using DevExpress.LookAndFeel;
using DevExpress.Xpf.Core;
using GalaSoft.MvvmLight.Command;
using VeldeVo.ZL.Bussiness;
using VeldeVo.ZL.Core;
using VeldeVo.ZL.GARTEREL.Controls;
using VeldeVo.ZL.GARTEREL.ViewModels;
using VeldeVo.ZL.Service;
using System;
using System.Windows.Controls;

namespace VeldeVo.ZL.GARTEREL.Views
{
    /// <summary>
    /// PositionGeneratorView.xaml 的交互逻辑
    /// </summary>
    public partial class PositionGeneratorView : BaseWindow
    {
        #region 实例化对象

        /// <summary>
        /// Null until the first Instance call, and null again after the window closes.
        /// </summary>
        private static PositionGeneratorView _instance = null;
        private static readonly object _objLok = new object();

        #endregion

        public PositionGeneratorView()
        {
            InitializeComponent();
        }


        public static PositionGeneratorView Instance(System.Windows.Window owner)
        {
            // Runs on every call, before the instance check, so it fires whether the window is
            // created or reused.
            SoftService.SensorsFuncCommand("控制面", "主隧道");
            if (_instance == null)
            {
                lock (_objLok)
                {
                    // Checked again inside the lock so two threads that both pass the outer check
                    // do not each create a window.
                    if (_instance == null)
                    {
                        _instance = WindowsLoadManager.CreateWindow<PositionGeneratorView>(owner);
                    }
                }
            }
            else
            {
                lock (_objLok)
                {
                    // A reused window takes the owner passed by the latest caller.
                    _instance.Owner = owner;
                }
            }
            return _instance;
        }
        /// <summary>
        /// 视图关闭
        /// </summary>
        /// <param name="e"></param>
        protected override void OnClosed(EventArgs e)
        {
            // Clearing the field makes the next Instance call create a new window instead of
            // returning this closed one.
            _instance = null;
            base.OnClose();
        }

        #region 初始化数据
        /// <summary>
        /// 初始化数据
        /// </summary>
        public void Init()
        {
            PositionGeneratorViewModel positionGeneratorViewModel = this.DataContext as PositionGeneratorViewModel;

            // Nothing is removed when DataContext is not a PositionGeneratorViewModel, because the
            // as-cast then yields null.
            if (positionGeneratorViewModel != null)
            {
                positionGeneratorViewModel.RemoveEvent(nameof(PositionGeneratorViewModel.DoSetPositionGeneratorContent));
            }
        }
        #endregion
    }
}
