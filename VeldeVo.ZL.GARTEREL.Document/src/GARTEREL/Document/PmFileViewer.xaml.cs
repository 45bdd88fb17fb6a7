/*
 * Shows a stored file as an icon and its name, with buttons that open a temporary copy or export a
 * copy elsewhere. LoadData records the source path, extension and node name, sets the title and
 * picks the icon from the extension. The click handlers read those fields, so LoadData has to run
 * before either button is used. The IPmDocumentBrowser load and save methods only record the
 * read-only flag and report success. Two size handlers keep the icon, name and buttons centred on
 * the canvas.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using VeldeVo.ZL.Library.IO;
using VeldeVo.ZL.GARTEREL.Pack;

namespace VeldeVo.ZL.GARTEREL.Document
{
    /// <summary>
    /// PmFileViewer.xaml 的交互逻辑
    /// </summary>
    public partial class PmFileViewer : UserControl, IPmDocumentBrowser, IDisposable

    {
        public PmFileViewer()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 文件全路径
        /// </summary>
        public string _filePath;

        /// <summary>
        /// 扩展名称
        /// </summary>
        public string _ext;

        /// <summary>
        /// 节点名称
        /// </summary>
        public string _nodeName;

        #region IPmDocumentBrowser

        public BrowserType BrowserType { get { return BrowserType.PmFileViewer; } }

        /// <summary>
        /// 是否只读
        /// </summary>
        private bool _readOnly = false;
        public bool ReadOnly
        {
            get
            {
                return _readOnly;
            }
        }

        /// <summary>
        /// Only records the read-only flag. The file shown comes from LoadData, not from fileName.
        /// </summary>
        public bool LoadFile(string fileName, bool readOnly)
        {
            _readOnly = readOnly;
            return true;
        }

        /// <summary>
        /// The disposedValue check makes any call after the first do nothing.
        /// </summary>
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

        public bool LoadFile(System.IO.Stream fileStream, bool readOnly)
        {
            _readOnly = readOnly;
            return true;
        }

        public bool Save()
        {
            return true;


        }

        public bool Save(string fileName)
        {
            return true;
        }
        #endregion

        /// <summary>
        /// Centres the icon and name, and places the buttons either side of the centre line. For
        /// example, at a width of 400 with an 80-wide BtnOpen, BtnOpen starts at 200 - 10 - 80 =
        /// 110 and ends at 190, and BtnExport starts at 210, leaving a 20-pixel gap centred on 200.
        /// </summary>
        private void UserControl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            Canvas.SetLeft(ImgFile, (ActualWidth - ImgFile.ActualWidth) / 2);
            Canvas.SetLeft(FileName, (ActualWidth - FileName.ActualWidth) / 2);
            Canvas.SetLeft(BtnOpen, ActualWidth / 2 - 10 - BtnOpen.ActualWidth);
            Canvas.SetLeft(BtnExport, ActualWidth / 2 + 10);
        }

        /// <summary>
        /// The title is nodeName followed by ext, for example "Plan" + ".dwg" gives "Plan.dwg".
        /// </summary>
        public void LoadData(string filePath, string ext, string nodeName)
        {
            _filePath = filePath;
            _ext = ext;
            _nodeName = nodeName;
            string title = nodeName + ext;
            FileName.Text = title;
            // Comparing the lower-cased extension makes ".DWG" and ".dwg" match. .dwg and .dgn
            // share one icon, .dwf and .dxf share another, and anything else gets the unknown
            // icon.
            if (ext.ToLower() == ".dwg" || ext.ToLower() == ".dgn")
            {
                ImgFile.Source = new BitmapImage(new Uri("pack://application:,,,/VeldeVo.ZL.GARTEREL.Document;component/Imgs/DWG.png", UriKind.Absolute));
            }
            else if (ext.ToLower() == ".dwf" || ext.ToLower() == ".dxf")
            {
                ImgFile.Source = new BitmapImage(new Uri("pack://application:,,,/VeldeVo.ZL.GARTEREL.Document;component/Imgs/DWF.png", UriKind.Absolute));
            }
            else if (ext.ToLower() == ".zip")
            {
                ImgFile.Source = new BitmapImage(new Uri("pack://application:,,,/VeldeVo.ZL.GARTEREL.Document;component/Imgs/ZIP.png", UriKind.Absolute));
            }
            else
            {
                ImgFile.Source = new BitmapImage(new Uri("pack://application:,,,/VeldeVo.ZL.GARTEREL.Document;component/Imgs/UNKNOWN.png", UriKind.Absolute));
            }
        }


        /// <summary>
        /// Does nothing if the source file no longer exists.
        /// </summary>
        private void BtnOpen_Click(object sender, RoutedEventArgs e)
        {
            if (System.IO.File.Exists(_filePath))
            {
                // A fresh GUID-named folder under the application's Temp directory gives every
                // open its own copy, so repeated opens never collide on the same name.
                string _tempPath = System.IO.Path.Combine(FileHelper.GetAppPath(), "Temp", Guid.NewGuid().ToString());
                // The copy is named nodeName + ext so that the extension in the name decides which
                // program Process.Start opens it with.
                string _tempFileName = System.IO.Path.Combine(_tempPath, this._nodeName + _ext);
                System.IO.Directory.CreateDirectory(_tempPath);
                if (System.IO.Directory.Exists(_tempPath))
                {
                    // Overwrite is true, although the folder is new on each click.
                    System.IO.File.Copy(_filePath, _tempFileName, true);
                    if (System.IO.File.Exists(_tempFileName))
                    {
                        System.Diagnostics.Process.Start(_tempFileName);
                    }
                }
            }
        }

        /// <summary>
        /// The dialog's filter offers only the current extension, and the suggested name is
        /// nodeName + ext. If the user confirms, the source is copied to the chosen path, replacing
        /// any existing file there.
        /// </summary>
        private void BtnExport_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.SaveFileDialog sfd = new System.Windows.Forms.SaveFileDialog();
            sfd.Filter = "(*" + _ext + ")|*" + _ext + "";
            sfd.FilterIndex = 1;
            sfd.RestoreDirectory = true;
            sfd.FileName = this._nodeName + _ext;
            if (sfd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                string path = sfd.FileName.ToString();
                System.IO.File.Copy(_filePath, path, true);
            }
        }

        /// <summary>
        /// Re-centres the name whenever its rendered width changes, for example after LoadData sets
        /// a new title.
        /// </summary>
        private void FileName_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            Canvas.SetLeft(FileName, (ActualWidth - FileName.ActualWidth) / 2);
        }
    }
}
