/*
 * Keeps a single PositionView at a time. Instance creates it lazily under a lock via
 * WindowsLoadManager, or hands back the existing one with its owner updated. On close the static
 * field is cleared and the owner window is activated again. Init removes the DoSetPositionContent
 * event from a PositionViewModel DataContext when one is bound.
 */
using DevExpress.Xpf.Core;
using VeldeVo.ZL.Bussiness;
using VeldeVo.ZL.Core;
using VeldeVo.ZL.GARTEREL.Controls;
using VeldeVo.ZL.GARTEREL.ViewModels;
using System;
using System.Windows;
using System.Windows.Controls;

namespace VeldeVo.ZL.GARTEREL.Views
{
    /// <summary>
    /// PositionView.xaml 的交互逻辑
    /// </summary>
    public partial class PositionView : BaseWindow
    {
        #region 实例化对象

        private static PositionView _instance = null;
        private static readonly object _objLok = new object();

        #endregion

        public PositionView()
        {
            InitializeComponent();
        }


        public static PositionView Instance(System.Windows.Window owner)
        {
            if (_instance == null)
            {
                lock (_objLok)
                {
                    // The second check under the lock stops two callers from both creating a
                    // window after passing the unlocked check.
                    if (_instance == null)
                    {
                        _instance = WindowsLoadManager.CreateWindow<PositionView>(owner);
                    }
                }
            }
            else
            {
                lock (_objLok)
                {
                    // The existing window is reused and only moved under the new owner.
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
            // Resetting the field means a later Instance call builds a new window rather than
            // returning a closed one.
            _instance = null;
            base.OnClose();
            // Focus returns to the owner window once this one has closed.
            this.Owner.Activate();
        }

        #region 初始化数据
        /// <summary>
        /// 初始化数据
        /// </summary>
        public void Init()
        {
            PositionViewModel positionGeneratorViewModel = this.DataContext as PositionViewModel;

            // The as-cast yields null for any other DataContext, and then no event is removed.
            if (positionGeneratorViewModel != null)
            {
                positionGeneratorViewModel.RemoveEvent(nameof(PositionViewModel.DoSetPositionContent));
            }
        }
        #endregion
    }
}
