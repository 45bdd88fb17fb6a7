/*
 * Creates projects through a window whose properties pass through to the NewProjectViewModel in
 * its DataContext, so callers read and set projects and the selection through the window. Its one
 * button handler finds the text editor near the clicked button. It then opens a special-character
 * view that inserts the chosen characters into that editor.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using VeldeVo.ZL.Bussiness;
using VeldeVo.ZL.Entity.Enum;
using VeldeVo.ZL.Entity.Models;
using DevExpress.Xpf.Editors;
using VeldeVo.ZL.GARTEREL.Controls;
using VeldeVo.ZL.GARTEREL.ViewModels;

namespace VeldeVo.ZL.GARTEREL.Views
{
    public partial class NewParentProjectWindow : BaseWindow
    {
        /// <summary>
        /// This is read once from DataContext in the constructor, and every property goes through
        /// it.
        /// </summary>
        private readonly NewProjectViewModel _dataContext;

        public List<ProjectTreeModel> Projects
        {
            get { return _dataContext.AllProjects; }
            set { _dataContext.AllProjects = value; }
        }

        public ProjectTreeModel SelectedProjectTreeModel
        {
            get { return _dataContext.SelectedProjectTreeModel; }
            set { _dataContext.SelectedProjectTreeModel = value; }
        }

        public ObservableCollection<string> NewProjects
        {
            get
            {
                return _dataContext.NewProjects;
            }
        }

        public DataSourceType DataSourceType { get { return _dataContext.DataSourceType; } }
        public NewParentProjectWindow()
        {
            InitializeComponent();
            // DataContext must already be a NewProjectViewModel after InitializeComponent; any
            // other type makes the as-cast give null.
            _dataContext = this.DataContext as NewProjectViewModel;
        }

        private void ButtonBase_OnClick(object sender, RoutedEventArgs e)
        {
            // Takes the nearest TextEdit around the clicked button, so special characters go
            // into the project name row whose button was clicked.
            TextEdit editor = null;
            DependencyObject container = sender as DependencyObject;
            // Each step moves up one parent and searches that ancestor's whole subtree for the
            // first TextEdit, so the search area grows until an editor is found. If the root is
            // reached without one, nothing opens.
            while (container != null && editor == null)
            {
                container = VisualTreeHelper.GetParent(container);
                editor = container == null ? null : Functions.FindVisualChild<TextEdit>(container);
            }
            if (editor == null)
            {
                return;
            }
            var view = SpecialCharView.Instance(this);
            view.Init();
            ((SpecialCharViewModel)view.DataContext).DoSetSpecialChar += specialchar =>
            {
                Dispatcher.BeginInvoke(
                    new System.Action(
                        () =>
                        {
                            // Inserts at the caret and moves it one past the saved index, so a
                            // caret at 5 becomes 6.
                            var caretIndex = editor.CaretIndex;
                            editor.Text = editor.Text.Insert(editor.CaretIndex, specialchar);
                            editor.Focus();
                            editor.CaretIndex = caretIndex + 1;
                        }), System.Windows.Threading.DispatcherPriority.Input);
            };
            view.Show();
            // The view is placed at this window's right edge, and this window itself is not moved.
            view.Left = this.Left + this.ActualWidth;
            view.Top = this.Top;
        }
    }
}
