/*
 * Keeps one shared template-history window per process. Instance creates it lazily under a lock,
 * reuses it by moving it to the new owner, or builds a fresh one when the owner is shown as a
 * modal dialog. Close requests only hide the window because OnClosing always cancels, so the same
 * window stays alive between uses and ViewClosed just hides it.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Windows;
using VeldeVo.ZL.Core;

using VeldeVo.ZL.GARTEREL.Controls;
using VeldeVo.ZL.GARTEREL.ViewModels;

namespace VeldeVo.ZL.GARTEREL.Views
{
    /// <summary>
    /// TemplateHistoryView.xaml 的交互逻辑
    /// </summary>
    public partial class TemplateHistoryView : BaseWindow
    {
        private static TemplateHistoryView _instance;
        private static readonly object ObjLok = new object();

        public TemplateHistoryView()
        {
            this.InitializeComponent();
            this.DataContext = TemplateHistoryViewModel.Create();
        }

        public static TemplateHistoryView Instance(Window owner)
        {
            if (_instance == null)
            {
                lock (ObjLok)
                {
                    if(_instance == null)
                    {
                        _instance = WindowsLoadManager.CreateWindow<TemplateHistoryView>(owner);
                    }
                }
            }
            else
            {
                lock (ObjLok)
                {
                    // A modal owner gets a newly built window instead of the reused one; IsModal
                    // reads a non-public WPF Window field through reflection and returns false
                    // when that field is not found.
                    if(owner != null && IsModal(owner))
                    {
                        _instance.Close();
                        _instance = WindowsLoadManager.CreateWindow<TemplateHistoryView>(owner);
                    }
                    else
                    {
                        _instance.Owner = owner;


                    }

                }
            }

            return _instance;
        }

        public static void ViewClosed()
        {
            if (_instance != null)
            {
                _instance.Close();
            }
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            // Cancelling turns every close request into a hide, including the Close calls made
            // from Instance and ViewClosed.
            this.Hide();
            e.Cancel = true;
        }

        protected override void OnClose()
        {
            this.Hide();
        }

        protected override void OnClosed(EventArgs e)
        {
            _instance = null;
            base.OnClose();
        }

        private static bool IsModal(Window window)
        {
            var field = typeof(Window).GetField("_showingAsDialog",
                                                BindingFlags.NonPublic | BindingFlags.Instance);
            return field != null && (bool)field.GetValue(window);
        }
    }
}
