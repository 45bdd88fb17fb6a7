/*
 * Wraps Win32 calls for file icons and window handles. GetIconByFileType maps a file extension to
 * its registered icon through HKEY_CLASSES_ROOT, getting a "path,index" string, and
 * InnerGetIconByIconString extracts that icon from the named file. Folders and unregistered types
 * fall back to shell32.dll icons. GetIcon asks the shell for the icon of one specific file, and
 * the window methods pass their arguments straight to NativeMethods.
 */
using System;
using System.Drawing;
using System.IO;
using Microsoft.Win32;

namespace VeldeVo.Common.WindowsAPI
{
    public class SafetyMethod
    {
        #region 需要调用Win32 API的函数

        /// <summary>
        /// 根据图标字段取得图标
        /// </summary>
        /// <param name="systemDirectory">系统目录</param>
        /// <param name="regIconString">图标字符串</param>
        /// <returns>对应的图标</returns>
        private static Icon InnerGetIconByIconString(string systemDirectory, string regIconString)
        {
            // Expects "file,index". A single part naming an existing file is loaded directly as an
            // icon file; any other string without exactly two parts falls back to shell32.dll icon
            // 2.
            string[] gs = regIconString.Split(',');
            if (gs.Length != 2)
            {
                //如果图标不带,那么而且找到这个文件就返回对应图标
                if (gs.Length == 1 && (File.Exists(gs[0])))
                {
                    return new Icon(gs[0], new Size(255, 255));
                }
                gs = new string[] { systemDirectory + "shell32.dll", "2" };
            }

            // Any failure here, such as a non-numeric index making int.Parse throw, yields null
            // instead of an exception.
            try
            {
                // ExtractIconEx fills these one-element arrays with one large and one small icon
                // handle; only the large one is wrapped and returned.
                IntPtr[] phicon = new IntPtr[1];
                IntPtr[] phiconSmall = new IntPtr[1];
                NativeMethods.ExtractIconEx(gs[0], int.Parse(gs[1]), phicon, phiconSmall, 1);
                return Icon.FromHandle(phicon[0]);
            }
            catch
            {
            }

            return null;
        }

        public static Icon GetIconByFileType(string fileType, bool isLarge, bool isFolder)
        {
            // Null or empty input gives no icon.
            if (fileType == null || fileType.Equals(string.Empty))
            {
                return null;
            }

            string regIconString = null;
            string systemDirectory = Environment.SystemDirectory + "\\";
            // Folders get shell32.dll icon 3 and return before any registry lookup.
            regIconString = systemDirectory + "shell32.dll,3";
            if (isFolder)
            {
                return InnerGetIconByIconString(systemDirectory, regIconString);
            }

            // Default for types without an extension or without a registration: shell32.dll icon
            // 0.
            regIconString = systemDirectory + "shell32.dll,0";
            // Path.GetExtension accepts a full name or a bare extension, so "a.docx" and ".docx"
            // both give ".docx".
            string k = Path.GetExtension(fileType);
            if (!string.IsNullOrWhiteSpace(k))
            {
                // The extension key's default value names the ProgID, and that ProgID's
                // DefaultIcon default value holds the "path,index" string; if either key is
                // absent, the default icon string stays.
                RegistryKey regVersionInfo = Registry.ClassesRoot.OpenSubKey(k, false);
                if (regVersionInfo != null)
                {
                    string progId = regVersionInfo.GetValue("") as string;
                    regVersionInfo.Close();

                    regVersionInfo = Registry.ClassesRoot.OpenSubKey(progId + "\\DefaultIcon", false);
                    if (regVersionInfo != null)
                    {
                        regIconString = regVersionInfo.GetValue("") as string;
                        regVersionInfo.Close();
                    }
                }
            }

            return InnerGetIconByIconString(systemDirectory, regIconString);
        }

        public static Icon GetIcon(string fileName)
        {
            SHFILEINFO fInfo = new SHFILEINFO();
            // SHGFI_ICON | SHGFI_SYSICONINDEX
            int IRET = NativeMethods.SHGetFileInfo(fileName, 0, ref fInfo, 100, 0x4100);
            try
            {
                // A positive return means the call succeeded and hIcon holds the file's icon; zero
                // gives null.
                if (IRET > 0)
                {
                    return Icon.FromHandle(fInfo.hIcon);
                }
                return null;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// This method, SetWindowLong and SetWindowPos return whatever NativeMethods returns,
        /// without checking it.
        /// </summary>
        public static int GetWindowLong(IntPtr hwnd, int nIndex)
        {
            return NativeMethods.GetWindowLong(hwnd, nIndex);
        }

        public static int SetWindowLong(IntPtr hMenu, int nIndex, int dwNewLong)
        {
            return NativeMethods.SetWindowLong(hMenu, nIndex, dwNewLong);
        }

        /// <summary>
        /// 设置窗体在顶级
        //该函数改变一个子窗口，弹出式窗口或顶层窗口在Z顺序中的位置；具体的说就是设置了屏幕坐标中的一个窗口的大小、位置和Z顺序。
        //hWnd：窗口的句柄
        //hWndInsertAfter： 在z-顺序中的窗口句柄，取HWND_BOTTOM 或HWND_TOP 值，还可以是具体的窗口句柄。
        //X:窗口左边位置
        //Y:窗口顶边位置
        //cx:窗口宽度
        //cy:窗口高度
        //uFlags:窗口定位标志
        //标志的值可以取以下常量的组合：  
        //SWP_DRAWFRAME - 围绕该窗口画一个框（定义在窗口的类描述中）。  
        //SWP_FRAMECHANGED - 给窗口发送一个WM_NCCALCSIZE消息，即使窗口的大小并没有发生变化。如果未指定这个标志， WM_NCCALCSIZE消息只当窗口的大小发生变化时才发送。  
        //SWP_HIDEWINDOW - 隐藏窗口。  
        //SWP_NOACTIVATE - 不激活窗口。如果未设置标志，则窗口被激活，并被设置到其它最高级窗口或非最高级组的顶部（根据参数hWndInsertAfter的设置）。  
        //SWP_NOCOPYBITS - 抛弃整个客户区，如果未指定这个标志，客户区的有效内容被保存并且在窗口尺寸更新和重定位后拷贝回客户区。  
        //SWP_NOMOVE - 维持当前位置（忽略X和Y参数）。  
        //SWP_NOOWNERZORDER - 不改变所有者窗口在Z序中的位置。  
        //SWP_NOREDRAW - 窗口不重绘。  
        //SWP_NOREPOSITION - 与标志SWP_NOOWNERZORDER相同。  
        //SWP_NOSENDCHANGING - 阻止窗口接收WM_WINDOWPOSCHANGING消息。  
        //SWP_NOSIZE - 维持当前尺寸（忽略cx和cy参数）。  
        //SWP_NOZORDER - 维持当前Z序（忽略hWndInsertAfter参数）。  
        //SWP_SHOWWINDOW - 显示窗口。 
        /// </summary>
        /// <param name="hWnd"></param>
        /// <param name="hWndInsertAfter"></param>
        /// <param name="X"></param>
        /// <param name="Y"></param>
        /// <param name="cx"></param>
        /// <param name="cy"></param>
        /// <param name="uFlags"></param>
        /// <returns></returns>
        public static int SetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter, int X, int Y, int cx,
                                       int cy, int uFlags)
        {
            return NativeMethods.SetWindowPos(hWnd, hWndInsertAfter, X, Y, cx, cy, uFlags);
        }

        #endregion
    }
}
