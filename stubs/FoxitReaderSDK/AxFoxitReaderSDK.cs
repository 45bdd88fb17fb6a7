// Stand-in for the Foxit PDF reader ActiveX control: a plain WinForms control that keeps the opened PDF buffer and saves it; it renders nothing.
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;

namespace AxFoxitReaderSDKProLib
{
    public class AxFoxitReaderSDK : Control, ISupportInitialize
    {
        private byte[] _buffer;

        public void BeginInit() { }

        public void EndInit() { }

        /// <summary>Opens a PDF held in memory; a buffer that does not start with "%PDF" is refused.</summary>
        public bool OpenBuffer(byte[] buffer, int length, string password)
        {
            if (buffer == null || length < 4 || buffer[0] != '%' || buffer[1] != 'P' || buffer[2] != 'D' || buffer[3] != 'F')
            {
                return false;
            }
            _buffer = new byte[length];
            Array.Copy(buffer, _buffer, length);
            return true;
        }

        public void CloseFile()
        {
            _buffer = null;
        }

        public bool SaveAs(string fileName)
        {
            if (_buffer == null)
            {
                return false;
            }
            File.WriteAllBytes(fileName, _buffer);
            return true;
        }

        public void ShowToolBar(bool show) { }

        public void ShowTitleBar(bool show) { }

        public void ShowStatusBar(bool show) { }

        public void ShowNavigationPanels(bool show) { }

        /// <summary>The printer settings of the opened document.</summary>
        public FoxitReaderSDKProLib.FoxitPrinter Printer { get; } = new FoxitReaderSDKProLib.FoxitPrinter();
    }
}
