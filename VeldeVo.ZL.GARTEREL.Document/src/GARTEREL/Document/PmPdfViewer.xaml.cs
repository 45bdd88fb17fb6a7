/*
 * Displays PDF documents through a Foxit Reader SDK ActiveX control placed in a WinForms panel
 * that the constructor puts into the XAML's FormsHost. The path overload of LoadFile copies the
 * file into a memory stream and hands it to the stream overload. The stream overload creates the
 * control on first use, closes any open document, reads the whole stream into a byte array and
 * opens it from that buffer with the reader's toolbars and panels hidden. Save(fileName) calls the
 * control's SaveAs, so it relies on a LoadFile call having created the control.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Automation;
using System.IO;

namespace VeldeVo.ZL.GARTEREL.Document
{
    /// <summary>
    /// PmPdfViewer.xaml 的交互逻辑
    /// </summary>
    public partial class PmPdfViewer : UserControl, IPmDocumentBrowser, IDisposable
    {
        /// <summary>
        /// Created on the first stream LoadFile and reused by later loads.
        /// </summary>
        private AxFoxitReaderSDKProLib.AxFoxitReaderSDK mPDFReader;
        private System.Windows.Forms.Panel PDFPanel;

        public PmPdfViewer()
        {
            InitializeComponent();
            PDFPanel = new System.Windows.Forms.Panel();
            this.PDFPanel.AutoSize = true;
            this.FormsHost.Child = this.PDFPanel;
        }

        #region IPmDocumentBrowser
        public bool LoadFile(string fileName, bool readOnly)
        {
            // Returns false for a missing file. The stream overload is reached only for a file
            // that exists.
            if (!File.Exists(fileName)) return false;
            using (FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read))
            {
                MemoryStream ms = new MemoryStream() { Position = 0 };
                fs.Position = 0;
                fs.CopyTo(ms);
                ms.Position = 0;
                // The return sits inside the using block, so the file handle stays open until the
                // stream overload has finished. The data has already been copied into ms by then.
                return LoadFile(ms, readOnly);
            }
        }

        public bool LoadFile(Stream fileStream, bool readOnly)
        {
            if (fileStream == null) return false;
            if (mPDFReader == null)
            {
                mPDFReader = new AxFoxitReaderSDKProLib.AxFoxitReaderSDK() { Dock = System.Windows.Forms.DockStyle.Fill };
            }
            ((System.ComponentModel.ISupportInitialize)(this.mPDFReader)).BeginInit();
            this.PDFPanel.Controls.Add(this.mPDFReader);
            ((System.ComponentModel.ISupportInitialize)(this.mPDFReader)).EndInit();

            // Closes the previous document before the new buffer is opened, so loads replace the
            // content rather than stacking it.
            this.mPDFReader.CloseFile();

            // The buffer is sized from Length, and the stream is rewound first, so the stream must
            // support Length and Seek. The whole content is read whatever its starting position.
            byte[] _buffer = new byte[fileStream.Length];
            fileStream.Seek(0, SeekOrigin.Begin);
            fileStream.Read(_buffer, 0, _buffer.Length);

            mPDFReader.OpenBuffer(_buffer, _buffer.Length, string.Empty);
            mPDFReader.ShowToolBar(false);
            mPDFReader.ShowTitleBar(false);
            mPDFReader.ShowStatusBar(false);
            mPDFReader.ShowNavigationPanels(false);

            this.mPDFReader.Show();
            this.mPDFReader.BringToFront();

            ReadOnly = readOnly;

            return true;
        }
        public void LoadData(string filePath, string ext, string nodeName)
        {
        }
        public bool Save()
        {
            return true;
        }

        public bool Save(string fileName)
        {
            // mPDFReader is only assigned in LoadFile, so this needs a completed load first.
            this.mPDFReader.SaveAs(fileName);
            return true;
        }

        public BrowserType BrowserType { get { return BrowserType.PmPdfViewer; } }
        public bool ReadOnly { get; private set; }
        #endregion

        #region IDisposable
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                }

                disposedValue = true;
            }
        }
        #region IDisposable Support
        private bool disposedValue = false; // 要检测冗余调用

        public void Dispose()
        {
            // 不要更改此代码。请将清理代码放入上面的 Dispose(bool disposing) 中。
            Dispose(true);
        }
        #endregion

        #endregion


    }
}
