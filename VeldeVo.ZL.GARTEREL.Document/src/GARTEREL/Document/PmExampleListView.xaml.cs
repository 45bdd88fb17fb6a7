/*
 * Shows an example list by hosting a Windows Forms cell control in a WPF view and serving it as a
 * document browser. Opening, saving and setting read-only are all passed on to the supplied
 * ICellOper. The constructor places the container in the XAML host, and disposing the view
 * disposes the operator's PmPack. Unlike PmCellViewer, it sets up no popup menus, usage reporting
 * or shortcuts.
 */
namespace VeldeVo.ZL.GARTEREL.Document
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.IO;
    using System.Windows.Controls;
    using Pack;

    /// <summary>
    /// PmExampleListView.xaml 的交互逻辑
    /// </summary>
    public partial class PmExampleListView : IPmDocumentBrowser, IDisposable
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _readOnly;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private System.Windows.Forms.Control _cellControlContainer;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DockPanel _cellControl;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ICellOper _cellOper;

        #region IDisposable Support

        /// <summary>
        /// Set by the first Dispose call, so any repeated call does nothing.
        /// </summary>
        private bool disposedValue; // To detect redundant calls

        public PmExampleListView(System.Windows.Forms.Control container, ICellOper cellOper)
        {
            disposedValue = false;
            // Runs before the assignments because CellControlHost and CellControlPanel are XAML
            // elements created by this call.
            InitializeComponent();
            CellControlContainer = container;
            CellOper = cellOper;
            // Placing the Windows Forms control as the host's child is what makes it appear in the
            // WPF tree.
            CellControlHost.Child = CellControlContainer;
            CellControl = CellControlPanel;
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
        /// Returns the result of the open, and the cell control is only made read-only when that
        /// open succeeds.
        /// </summary>
        public bool LoadFile(string fileName, bool readOnly)
        {
            var opened = CellOper.Open(fileName);
            if (opened)
            {
                CellOper.SetCellReadOnly(readOnly);
            }
            // The flag is stored even when the open fails.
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
                    // Either the operator or its pack may be null, and disposal still marks the
                    // view as disposed.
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
