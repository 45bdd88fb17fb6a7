/*
 * Keeps one shared special-character window: Instance records a sensor command, then creates the
 * window under a lock on first use, or, if one exists, replaces it when the owner is modal and
 * otherwise only changes its Owner. Close requests become hides so the window and its view model
 * are reused. Init clears the view model's DoSetSpecialChar handlers, and the shared reference is
 * dropped only in OnClosed.
 */
using System.ComponentModel;
using System.Reflection;
using System.Windows;
using VeldeVo.ZL.Bussiness;
using VeldeVo.ZL.Core;
using VeldeVo.ZL.GARTEREL.Controls;
using VeldeVo.ZL.GARTEREL.ViewModels;

namespace VeldeVo.ZL.GARTEREL.Views {
    /// <summary>
    /// SpecialCharView.xaml 的交互逻辑
    /// </summary>
    public partial class SpecialCharView : BaseWindow {
        private static SpecialCharView _instance;
        private static readonly object ObjLok = new object();

        public SpecialCharView() {
            InitializeComponent();
        }

        private void BtnCancel_OnClick(object sender, RoutedEventArgs e) {
            Close();
        }

        public static SpecialCharView Instance(Window owner) {
            Service.SoftService.SensorsFuncCommand("选择特殊标识", "符号输入");

            if (_instance == null) {
                lock (ObjLok) {
                    if (_instance == null) {
                        _instance = WindowsLoadManager.CreateWindow<SpecialCharView>(owner);
                    }
                } 
            } else {
                lock (ObjLok) {
                    // Close here goes through OnClosing, so the old window is hidden before a new
                    // one is made for the modal owner.
                    if (owner != null && IsModal(owner)) {
                        _instance.Close();
                        _instance = WindowsLoadManager.CreateWindow<SpecialCharView>(owner);
                    } else {
                        _instance.Owner = owner;
                    }
                }
            }
            return _instance;
        }

        /// <summary>
        /// Drops the view model's DoSetSpecialChar handlers so a reused window does not run the handlers from
        /// an earlier open.
        /// </summary>
        public void Init() {
            var viewModel = DataContext as SpecialCharViewModel;
            viewModel?.RemoveEvent<SpecialCharViewModel>(nameof(SpecialCharViewModel.DoSetSpecialChar));
        }

        /// <summary>
        /// Cancelling and hiding keeps the window alive so Instance can hand it out again.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e) {
            Hide();
            e.Cancel = true;
        }

        protected override void OnClose() {
            Hide();
        }

        protected override void OnClosed(System.EventArgs e) {
            _instance = null;
            base.OnClose();
        }

        private static bool IsModal(Window window) {
            // Reads WPF's private _showingAsDialog field; if the field is not found, the owner
            // counts as not modal.
            FieldInfo fiIsInShowDialog = typeof(Window).GetField("_showingAsDialog", BindingFlags.NonPublic | BindingFlags.Instance);
            return fiIsInShowDialog != null && (bool)fiIsInShowDialog.GetValue(window);
        }
    }
}
