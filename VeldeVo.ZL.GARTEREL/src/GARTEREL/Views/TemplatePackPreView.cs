/*
 * Keeps one shared template-pack preview window: Instance creates it under a lock on first use,
 * or, if one exists, replaces it when the owner is modal and otherwise only changes its Owner.
 * Close requests, including the one from ViewClosed, become hides, and the shared reference is
 * cleared only in OnClosed.
 */
using System.ComponentModel;
using System.Reflection;
using System.Windows;
using VeldeVo.ZL.Bussiness;
using VeldeVo.ZL.Core;
using VeldeVo.ZL.GARTEREL.Controls;
using VeldeVo.ZL.GARTEREL.ViewModels;
using VeldeVo.ZL.Service;

namespace VeldeVo.ZL.GARTEREL.Views
{
    /// <summary>
    /// TemplatePackPreView.xaml 的交互逻辑
    /// </summary>
    public partial class TemplatePackPreView : BaseWindow
    {
        private static TemplatePackPreView _instance;
        private static readonly object ObjLok;

        public TemplatePackPreView() {
            InitializeComponent();
            // Hands the view model the TlcGeneral tree list control, which InitializeComponent
            // must create first.
            ViewModel.TreeListControl = TlcGeneral;
        }

        public static TemplatePackPreView Instance(Window owner) {
            // Checked again inside the lock so two callers racing past this test cannot both
            // create a window.
            if (_instance == null) {
                lock (ObjLok) {
                    if (_instance == null) {
                        _instance = WindowsLoadManager.CreateWindow<TemplatePackPreView>(owner);
                    }
                }
            } else {
                lock (ObjLok) {
                    if (owner != null && IsModal(owner)) {
                        _instance.Close();
                        _instance = WindowsLoadManager.CreateWindow<TemplatePackPreView>(owner);
                    } else {
                        _instance.Owner = owner;
                    }
                }
            }
            return _instance;
        }

        /// <summary>
        /// The static constructor runs before any static member is used, so ObjLok is set before
        /// Instance locks on it.
        /// </summary>
        static TemplatePackPreView() {
            ObjLok = new object();
        }

        public static void ViewClosed() {
            if (_instance != null)
                _instance.Close();
        }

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
            FieldInfo fiIsInShowDialog = typeof(Window).GetField("_showingAsDialog", BindingFlags.NonPublic | BindingFlags.Instance);
            return fiIsInShowDialog != null && (bool) fiIsInShowDialog.GetValue(window);
        }

    }
}
