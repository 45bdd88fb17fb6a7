/*
 * Hosts a DevExpress rich-edit control that shows a Word (OpenXml) document, loaded from a path or
 * a stream, and saves it either through the editor's default save or to a named file. A path is
 * checked for existence, remembered, opened for reading and handed to the stream overload. That
 * overload is the only place the editor's and the view's read-only flags are set. Every time the
 * editor's context menu opens, it is rebuilt with two authority-controlled buttons bound to the
 * print and print-preview commands created in the constructor.
 */
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Core.DataSources;
using DevExpress.Xpf.RichEdit;
using VeldeVo.ZL.GARTEREL.Controls.AuthorisedControls;
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace VeldeVo.ZL.GARTEREL.Document
{
    /// <summary>
    /// Interaction logic for PmWordView.xaml
    /// </summary>
    public partial class PmWordView : System.Windows.Controls.UserControl, IPmDocumentBrowser, IDisposable
    {
        string CurrentFilePath { get; set; }

        private bool disposedValue;

        public PmWordView()
        {
            this.disposedValue = false;
            InitializeComponent();
            // The popup handler reads these properties each time it builds the menu, so replacing
            // them later changes only the menus built afterwards.
            this.PrintCommand = new GalaSoft.MvvmLight.Command.RelayCommand(OnPrintClick);
            this.PrintPreviewCommand = new GalaSoft.MvvmLight.Command.RelayCommand(OnPrintPreviewClick);
        }

        public bool LoadFile(string fileName, bool readOnly)
        {
            if (!File.Exists(fileName))
            {
                return false;
            }
            // The path is recorded before the stream is opened, so it stays set even if opening or
            // loading then throws.
            this.CurrentFilePath = fileName;
            // The using block closes the file as soon as the stream overload returns.
            using (FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read))
            {
                return LoadFile(fs, readOnly);
            }
        }

        public bool LoadFile(Stream fileStream, bool readOnly)
        {
            if (fileStream != null)
            {
                // Content is always parsed as OpenXml whatever the file extension. A null stream
                // returns false and leaves the current document and both read-only flags
                // unchanged.
                RichEdit.LoadDocument(fileStream, DevExpress.XtraRichEdit.DocumentFormat.OpenXml);
                RichEdit.ReadOnly = readOnly;
                ReadOnly = readOnly;
                return true;
            }
            else
                return false;
        }

        public void LoadData(string filePath, string ext, string nodeName)
        {
        }

        public bool Save()
        {
            // Uses the editor's default save without a file name and passes its result on. Unlike
            // the named overload, exceptions are not caught here.
            return RichEdit.SaveDocument();
        }

        public bool Save(string fileName)
        {
            try
            {
                // Keeps the document's current format. Any exception while writing becomes a false
                // result.
                RichEdit.SaveDocument(fileName, RichEdit.DocumentSaveOptions.CurrentFormat);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        #region Properties

        public BrowserType BrowserType
        {
            get { return BrowserType.PmWordViewer; }
        }

        public bool ReadOnly { get; private set; }

        #endregion Properties

        #region IDisposable Support

        protected virtual void Dispose(bool disposing)
        {
            if (!this.disposedValue)
            {
                if (disposing)
                {
                }

                this.disposedValue = true;
            }
        }

        public void Dispose()
        {
            // 请勿更改此代码。将清理代码放入以上 Dispose(bool disposing) 中。
            Dispose(true);            
        }
        #endregion IDisposable Support

        #region Commands

        public System.Windows.Input.ICommand PrintCommand { get; set; }
        public System.Windows.Input.ICommand PrintPreviewCommand { get; set; }

        private void RichEdit_PopupMenuShowing(object sender, DevExpress.Xpf.RichEdit.PopupMenuShowingEventArgs e)
        {
            // The editor's default items are discarded, so only print and print preview appear.
            e.Menu.Items.Clear();
            var miPrint = new AuthorityBarButtonItem()
            {
                NNodeName = "打印",
                Content = "打印",
                ParentId = -1,
                AuthorityGroup = "文件",
                Command = PrintCommand,
                ToolTip = "打印"
            };
            e.Menu.Items.Add(miPrint);
            var miPrintPreview = new AuthorityBarButtonItem()
            {
                NNodeName = "打印预览",
                Content = "打印预览",
                ParentId = -1,
                AuthorityGroup = "文件",
                Command = PrintPreviewCommand,
                ToolTip = "打印预览"
            };
            e.Menu.Items.Add(miPrintPreview);
        }

        private void OnPrintPreviewClick()
        {
            RichEdit.CommandProvider.PrintPreview.Execute("打印");
        }

        private void OnPrintClick()
        {
            RichEdit.CommandProvider.Print.Execute("打印预览");
        }
        #endregion   Commands
    }
}
