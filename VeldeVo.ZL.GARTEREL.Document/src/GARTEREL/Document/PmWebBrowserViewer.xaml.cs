/*
 * Shows either a local image file or a web page in the same area. LoadFile(string) decodes a path
 * to an existing file into the ImgBack image and hides the WebBrowser. Any other non-empty string
 * is navigated to in the WebBrowser, and ImgBack is hidden instead. After each navigation, the
 * handler reaches the browser's underlying COM object and sets its Silent property, so script
 * error pop-ups are suppressed. The stream overload, LoadData and Save only record the flag or
 * report success.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using System.IO;
using System.Runtime.InteropServices;

namespace VeldeVo.ZL.GARTEREL.Document
{
    /// <summary>
    /// PmWebBrowserViewer.xaml 的交互逻辑
    /// </summary>
    public partial class PmWebBrowserViewer : UserControl, IPmDocumentBrowser, IDisposable

    {
        public PmWebBrowserViewer()
        {
            InitializeComponent();
            // Subscribing here re-applies the silent setting after every navigation. The browser's
            // Document is only available once a page has loaded.
            this.WebBrowser.Navigated += new System.Windows.Navigation.NavigatedEventHandler(WebBrowser_Navigated);
        }

        #region WebBrowser独有
        private void WebBrowser_Navigated(object sender, System.Windows.Navigation.NavigationEventArgs e)
        {
            SetSilent(WebBrowser, true); //loaded 弹窗错误 
        }

        /// <summary>
        /// Asks the loaded document for the underlying browser object through the COM
        /// service-provider interface, then sets Silent on it through a late-bound dispatch
        /// property put. If the document is not a service provider, for example before any page has
        /// loaded, nothing is changed.
        /// </summary>
        private void SetSilent(System.Windows.Controls.WebBrowser browser, bool silent)
        {
            if (browser == null) throw new ArgumentNullException("browser");
            // get an IWebBrowser2 from the document
            IOleServiceProvider sp = browser.Document as IOleServiceProvider;
            if (sp != null)
            {
                Guid IID_IWebBrowserApp = new Guid("0002DF05-0000-0000-C000-000000000046");
                Guid IID_IWebBrowser2 = new Guid("D30C1661-CDAF-11D0-8A3E-00C04FC9E26E");

                object webBrowser;
                // QueryService is PreserveSig, so a failing HRESULT is returned rather than
                // thrown. The code checks the output object for null instead of checking the
                // result.
                sp.QueryService(ref IID_IWebBrowserApp, ref IID_IWebBrowser2, out webBrowser);
                if (webBrowser != null)
                {
                    webBrowser.GetType().InvokeMember("Silent", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.PutDispProperty, null, webBrowser, new object[] { silent });
                }
            }
        }

        /// <summary>
        /// COM import declaration of an IUnknown-based service provider. Marshalling the result as
        /// IDispatch gives the object that InvokeMember can use.
        /// </summary>
        [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("6D5140C1-7436-11CE-8034-00AA006009FA")]
        interface IOleServiceProvider
        {
            [PreserveSig]
            int QueryService([In] ref Guid guidService, [In] ref Guid riid, [MarshalAs(UnmanagedType.IDispatch)] out object ppvObject);
        }
        #endregion

        #region IPmDocumentBrowser
        /// <summary>
        /// 是否只读
        /// </summary>
        private bool _readOnly = false;

        /// <summary>
        /// Both branches pass the string to new Uri, which throws for a relative path. A null or
        /// empty fileName leaves the display unchanged and only updates the flag.
        /// </summary>
        public bool LoadFile(string fileName, bool readOnly)
        {

            if (!string.IsNullOrEmpty(fileName))
            {
                if (File.Exists(fileName))
                {
                    // An existing file is always treated as an image to decode, whatever its
                    // extension.
                    ImgBack.Source = new BitmapImage(new Uri(fileName));
                    WebBrowser.Visibility = System.Windows.Visibility.Hidden;
                    ImgBack.Visibility = System.Windows.Visibility.Visible;
                }
                else
                {
                    // Strings that are not existing files, such as web addresses, go to the
                    // browser.
                    WebBrowser.Navigate(new Uri(fileName));
                    ImgBack.Visibility = System.Windows.Visibility.Hidden;
                    WebBrowser.Visibility = System.Windows.Visibility.Visible;
                }

            }
            // The flag is set in every case, including when nothing was loaded.
            _readOnly = readOnly;
            return true;
        }
        public bool LoadFile(System.IO.Stream fileStream, bool readOnly)
        {
            _readOnly = readOnly;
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
            return true;
        }
        public BrowserType BrowserType { get { return BrowserType.PmWebBrowser; } }

        public bool ReadOnly
        {
            get
            {
                return _readOnly;
            }
        }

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
