/*
 * Holds the show/hide state of eight toolbar buttons for a WPF view to bind to. Each property
 * stores a WPF Visibility and raises property-change notification through MvvmLight's Set, so
 * bound buttons update when code assigns a new value. The constructor starts export, import,
 * add-row, delete-row and special-character buttons as Visible and the two add-project buttons and
 * the subcontracting button as Collapsed.
 */
using System.Windows;
using GalaSoft.MvvmLight;

namespace VeldeVo.ZL.GARTEREL.ViewModels
{
    public class ButtonVisibleController : ObservableObject
    {
        private Visibility _btnExportVisibility;
        /// <summary>
        /// Sets the defaults through the backing fields, not the properties, so no change
        /// notifications fire during construction.
        /// </summary>
        public ButtonVisibleController()
        {
            _btnExportVisibility = Visibility.Visible;
            _btnImportVisibility = Visibility.Visible;
            _btnBtnAddRowVisibility = Visibility.Visible;
            _btnDeleteRowVisibility = Visibility.Visible;
            _btnSpecialCharVisibility = Visibility.Visible;
            // Collapsed, not Hidden: these three buttons take no layout space until some caller
            // sets their property to Visible.
            _btnAddProjectVisibility = Visibility.Collapsed;
            _btnAddCldProjectVisibility = Visibility.Collapsed;
            _btnSubcontractingVisibility = Visibility.Collapsed;
        }
        public Visibility BtnExportVisibility
        {
            get { return _btnExportVisibility; }
            // Set raises PropertyChanged only when the value differs, and the string passed must
            // match the property name exactly or bindings on it will not refresh.
            set { Set(ref _btnExportVisibility, value, "BtnExportVisibility"); }
        }

        private Visibility _btnImportVisibility;
        public Visibility BtnImportVisibility
        {
            get { return _btnImportVisibility; }
            set { Set(ref _btnImportVisibility, value, "BtnImportVisibility"); }
        }

        private Visibility _btnBtnAddRowVisibility;
        /// <summary>
        /// Binding paths must use this exact property name, including the repeated "Btn".
        /// </summary>
        public Visibility BtnBtnAddRowVisibility
        {
            get { return _btnBtnAddRowVisibility; }
            set { Set(ref _btnBtnAddRowVisibility, value, "BtnBtnAddRowVisibility"); }
        }

        private Visibility _btnDeleteRowVisibility;
        public Visibility BtnDeleteRowVisibility
        {
            get { return _btnDeleteRowVisibility; }
            set { Set(ref _btnDeleteRowVisibility, value, "BtnDeleteRowVisibility"); }
        }

        private Visibility _btnSpecialCharVisibility;
        public Visibility BtnSpecialCharVisibility
        {
            get { return _btnSpecialCharVisibility; }
            set { Set(ref _btnSpecialCharVisibility, value, "BtnSpecialCharVisibility"); }
        }

        private Visibility _btnAddProjectVisibility;
        public Visibility BtnAddProjectVisibility
        {
            get { return _btnAddProjectVisibility; }
            set { Set(ref _btnAddProjectVisibility, value, "BtnAddProjectVisibility"); }
        }

        private Visibility _btnAddCldProjectVisibility;
        public Visibility BtnAddCldProjectVisibility
        {
            get { return _btnAddCldProjectVisibility; }
            set { Set(ref _btnAddCldProjectVisibility, value, "BtnAddCldProjectVisibility"); }
        }

        private Visibility _btnSubcontractingVisibility;
        public Visibility BtnSubcontractingVisibility
        {
            get { return _btnSubcontractingVisibility; }
            set { Set(ref _btnSubcontractingVisibility, value, "BtnSubcontractingVisibility"); }
        }
    }
}
