/*
 * Hosts a Windows Forms cell control inside a WPF view and serves it as a document browser,
 * passing open, save and read-only requests on to the supplied ICellOper. The constructor places
 * the container in the XAML host and keeps the XAML popup menus. It also hooks every top-level
 * item of the cell, header and insert-picture menus, so each menu command reports a usage event
 * through SoftService before it runs. Keyboard shortcuts are attached when the control loads and
 * removed when it unloads. Disposing the view disposes the PmPack held by the cell operator.
 */
namespace VeldeVo.ZL.GARTEREL.Document
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.IO;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using DevExpress.Xpf.Bars;
    using Pack;
    using Service;

    /// <summary>
    ///     Interaction logic for PmCellViewer.xaml
    /// </summary>
    public partial class PmCellViewer : IPmDocumentBrowser, IDisposable
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private PopupMenu _cellPopupMenu;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private PopupMenu _cellHeaderPopupMenu;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private System.Windows.Forms.Control _cellControlContainer;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DockPanel _cellControl;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ICellOper _cellOper;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _readOnly;

        #region IDisposable Support

        /// <summary>
        /// Set by the first Dispose call, so any later call skips the cleanup.
        /// </summary>
        private bool disposedValue; // To detect redundant calls

        public PmCellViewer(System.Windows.Forms.Control container, ICellOper cellOper)
        {
            disposedValue = false;
            // Must run first, because CellControlHost, CellControlPanel and the menus are named
            // XAML elements that do not exist until the markup is loaded.
            InitializeComponent();


            CellControlContainer = container;
            CellOper = cellOper;
            // The Windows Forms control only appears on screen once it becomes the child of the
            // WPF host.
            CellControlHost.Child = CellControlContainer;
            CellControl = CellControlPanel;
            CellPopupMenu = CellMenu;
            CellHeaderPopupMenu = CellHeaderMenu;

            // Nested sub-items are not visited by GetAuthorityPopupItems, which is why the
            // InsertPicture sub-menu is passed in separately.
            GetAuthorityPopupItems(CellMenu.Items);
            GetAuthorityPopupItems(CellHeaderMenu.Items);
            GetAuthorityPopupItems(InsertPicture.Items);
        }

        /// <summary>
        /// Only the direct members of the collection are hooked, and each hooked item adds another
        /// handler on every call for that collection.
        /// </summary>
        private void GetAuthorityPopupItems(CommonBarItemCollection items)
        {
            foreach (var item in items)
            {
                if (item is BarItem i)
                {
                    i.BeforeCommandExecute += (sender, args) =>
                    {
                        // The label is the item's Content when it gives a non-empty string, and
                        // the Hint otherwise; for example, an item named "Copy" with Content
                        // "Copy" reports the command "AuthorityBarButtonItem_Copy" with the label
                        // prefix followed by "Copy".
                        string Name = args.Item.Content != null && !string.IsNullOrEmpty(args.Item.Content.ToString())
                            ? args.Item.Content.ToString() : args.Item.Hint.ToString();
                        SoftService.SensorsFuncCommand($"AuthorityBarButtonItem_{args.Item.BarItemName}", $"右键菜单-{Name}");
                    };
                }
            }
        }

        /// <summary>
        /// Ctrl+D, F2 and Ctrl+G are bound here and cleared in UserControl_Unloaded, so the
        /// shortcuts work only while the view is loaded.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            SetHotKey(SetCellLayout, ModifierKeys.Control, Key.D);
            SetHotKey(RenameSheet, ModifierKeys.None, Key.F2);
            SetHotKey(StudyData, ModifierKeys.Control, Key.G);
        }

        private void UserControl_Unloaded(object sender, RoutedEventArgs e)
        {
            RenameSheet.KeyGesture = null;
            SetCellLayout.KeyGesture = null;
            StudyData.KeyGesture = null;
        }

        private void SetHotKey(BarButtonItem item, ModifierKeys ctrkey, Key key)
        {
            var keyGesture = new KeyGesture(key, ctrkey);
            item.KeyGesture = keyGesture;
        }

        public PopupMenu CellPopupMenu
        {
            get => _cellPopupMenu;
            set => _cellPopupMenu = value;
        }

        public PopupMenu CellHeaderPopupMenu
        {
            get => _cellHeaderPopupMenu;
            set => _cellHeaderPopupMenu = value;
        }

        public System.Windows.Forms.Control CellControlContainer
        {
            get => _cellControlContainer;
            private set => _cellControlContainer = value;
        }

        public DockPanel CellControl
        {
            get => _cellControl;
            private set => _cellControl = value;
        }

        public ICellOper CellOper
        {
            get => _cellOper;
            private set => _cellOper = value;
        }

        /// <summary>
        /// Writes to the given path through the cell operator, while Save() without a path uses the
        /// operator's own save.
        /// </summary>
        public bool Save(string fileName)
        {
            return CellOper.SaveTo(fileName);
        }

        public BrowserType BrowserType => BrowserType.PmCellViewer;

        public bool ReadOnly
        {
            get => _readOnly;
            private set => _readOnly = value;
        }

        /// <summary>
        /// Read-only mode is applied to the cell control only after a successful open.
        /// </summary>
        public bool LoadFile(string fileName, bool readOnly)
        {
            var opened = CellOper.Open(fileName);
            if (opened)
            {
                CellOper.SetCellReadOnly(readOnly);
            }
            // The requested flag is recorded whatever the open returned, so ReadOnly reflects the
            // request and not the result.
            ReadOnly = readOnly;
            return opened;
        }

        public bool LoadFile(Stream fileStream, bool readOnly)
        {
            return false;
        }

        public void LoadData(string filePath, string ext, string nodeName)
        {
        }

        public bool Save()
        {
            return CellOper.Save();
        }

        // This code added to correctly implement the disposable pattern.
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    // Null-conditional calls let disposal finish when there is no cell operator or
                    // no pack.
                    CellOper?.PmPack?.Dispose();
                }

                disposedValue = true;
            }
        }

        // This code added to correctly implement the disposable pattern.
        public void Dispose()
        {
            // Do not change this code. Put cleanup code in Dispose(bool disposing) above.
            Dispose(true);
        }
        #endregion
    }
}
