/*
 * Window code-behind that exposes its NewSubProjectViewModel data context as plain properties, so
 * a caller can set the parent project, the source project list and the data source type. The
 * caller can also read back the collection of new sub-project names. SourceProject reads or writes
 * one of two selections depending on the current DataSourceType, so the type should be set before
 * the source. A button opens the special character window beside this one, which inserts
 * characters into the first TextEdit anywhere in the window.
 */
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors;
using VeldeVo.ZL.Bussiness;
using VeldeVo.ZL.Entity.Enum;
using VeldeVo.ZL.Entity.Models;
using VeldeVo.ZL.GARTEREL.Controls;
using VeldeVo.ZL.GARTEREL.ViewModels;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;

namespace VeldeVo.ZL.GARTEREL.Views
{
    /// <summary>
    /// NewCldProWindow.xaml 的交互逻辑
    /// </summary>
    public partial class NewCldProWindow : BaseWindow
    {
        /// <summary>
        /// Read once in the constructor. If the XAML data context is not a NewSubProjectViewModel,
        /// this stays null and every property below throws on access.
        /// </summary>
        private readonly NewSubProjectViewModel _dataContext;

        public NewCldProWindow()
        {
            InitializeComponent();
            _dataContext = this.DataContext as NewSubProjectViewModel;
        }

        public ObservableCollection<string> NewSubProjects
        {
            get { return _dataContext.NewSubProjects; }
        }

        public DataSourceType DataSourceType
        {
            get { return _dataContext.DataSourceType; }
            set { _dataContext.DataSourceType = value; }
        }

        public ProjectTreeModel ParentProject
        {
            get { return _dataContext.ParentProject; }
            set { _dataContext.ParentProject = value; }
        }

        public ProjectTreeModel SourceProject
        {
            get
            {
                // SubProject maps to the selected sub-project model, and every other type maps to
                // the selected project model.
                if (_dataContext.DataSourceType == DataSourceType.SubProject)
                {
                    return _dataContext.SelectedSubProjectModel;
                }
                return _dataContext.SelectedProjectModel;
            }
            set
            {
                // The branch depends on DataSourceType at the time of the call, so changing the
                // type later does not move an already set value.
                if (_dataContext.DataSourceType == DataSourceType.SubProject)
                {
                    _dataContext.SelectedSubProjectModel = value;
                }
                else _dataContext.SelectedProjectModel = value;
            }
        }

        public List<ProjectTreeModel> Projects
        {
            get { return _dataContext.AllProjects; }
            set { _dataContext.AllProjects = value; }
        }

        private void ButtonBase_OnClick(object sender, RoutedEventArgs e)
        {
            // Searches the whole window, not a container, and takes the first TextEdit found.
            var editor =
                Functions.FindVisualChild<TextEdit>(this);
            if (editor == null)
            {
                return;
            }
            var sview = SpecialCharView.Instance(this);
            sview.Init();
            ((SpecialCharViewModel)sview.DataContext).DoSetSpecialChar += (specialchar) =>
            {
                Dispatcher.BeginInvoke(new Action(() =>
                {
                    int caretIndex = editor.CaretIndex;
                    // Uses Text instead of DisplayText, and moves the caret one place right after
                    // the insert.
                    editor.Text = editor.Text.Insert(editor.CaretIndex, specialchar);
                    editor.Focus();
                    editor.CaretIndex = caretIndex + 1;
                }), System.Windows.Threading.DispatcherPriority.Input);
            };
            // Unlike the cell window, this window does not move itself; the helper is just placed
            // at its right edge.
            sview.Show();
            sview.Left = Left + ActualWidth;
            sview.Top = Top;
        }
    }
}
