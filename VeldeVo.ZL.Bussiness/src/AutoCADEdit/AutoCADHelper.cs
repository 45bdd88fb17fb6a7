/*
 * Wraps four entry points of a native CAD bridge library (open a drawing, create a drawing,
 * capture an image, close CAD) in instance methods that return the native result unchanged. It
 * also adds helpers for choosing a CAD program. One helper lists product display names found under
 * the Autodesk registry keys of the local machine. A dictionary maps product names to executable
 * file names, and another helper builds a fixed WPF hint panel. The class keeps no state besides
 * that dictionary, and the wrappers pass their arguments straight through, so callers must keep
 * any call order the native library needs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Controls;
using Microsoft.Win32;
namespace VeldeVo.ZL.Bussiness.AutoCADEdit
{
    /// <summary>
    /// 图形集辅助类
    /// </summary> 
    public class AutoCADHelper
    {
        #region DLL引用

        /// <summary>
        /// 打开图纸
        /// </summary>
        /// <param name="fdwgFile"></param>
        /// <param name="appOleId"></param>
        /// <returns></returns>
        [DllImport(@"Otherlib\PMZLCAD.dll", CharSet = CharSet.Unicode, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern int OpenDwg(string fdwgFile, string appOleId);

        /// <summary>
        /// 新建CAD
        /// </summary>
        /// <param name="fdwgFile"></param>
        /// <param name="appOleId"></param>
        /// <returns></returns>
        [DllImport(@"Otherlib\PMZLCAD.dll", CharSet = CharSet.Unicode, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern int NewDwg(string fdwgFile, string appOleId);

        /// <summary>
        /// 截取图形
        /// </summary>
        /// <param name="wfmgFile"></param>
        /// <returns></returns>
        [DllImport(@"Otherlib\PMZLCAD.dll", CharSet = CharSet.Unicode, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern bool CatchImage(string wfmgFile);

        /// <summary>
        /// 关闭CAD
        /// </summary>
        /// <returns></returns>
        [DllImport(@"Otherlib\PMZLCAD.dll", CharSet = CharSet.Unicode, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern bool CloseCad();

        #endregion DLL引用

        #region Method

        /// <summary>
        /// 存储相应软件名获取的地址，以软件名为键
        /// </summary>
        public Dictionary<string, string> LocationStrings
        {
            // The setter is private, so callers can read and edit entries but cannot replace the
            // dictionary itself.
            get; private set;
        }
        /// <summary>
        /// 构造函数
        /// </summary>
        public AutoCADHelper()
        {
            // Dictionary.Add throws ArgumentException on a repeated key, so every product name
            // added here must be distinct. Values may repeat, since several products share one
            // executable name.
            LocationStrings = new Dictionary<string, string>();
            LocationStrings.Add("AutoCAD", ".exe");
            LocationStrings.Add("天正电气TElec", "Tangent.exe");
            LocationStrings.Add("SprityCAD", "Sprity2.exe");
            LocationStrings.Add("天正给排水11.0", "Tangent.exe");
            LocationStrings.Add("天正暖通TH", "Tangent.exe");
            LocationStrings.Add("天正建筑", "Tangent.exe");
            LocationStrings.Add("浩辰CAD", "GstarCAD.exe");
            LocationStrings.Add("浩辰电气", "GstarCAD.exe");
            LocationStrings.Add("浩辰CAD建筑通用2013", "GstarCAD.exe");
            LocationStrings.Add("浩辰机械", "GstarCAD.exe");
        }
        /// <summary>
        /// 获取本地CAD应用程序列表
        /// </summary>
        /// <returns></returns>
        public List<string> GetRegistryDic()
        {
            List<string> reg = new List<string>();
            RegistryKey keyPath = null;
            try
            {
                // Registry key names are case-insensitive on Windows, so both spellings normally
                // open the same key. The Contains check below still keeps each name only once.
                string[] keys = new string[] { @"SOFTWARE\Autodesk\", @"SOFTWARE\autodesk\" };
                foreach (string key in keys)
                {
                    // OpenSubKey returns null when the path is absent and opens keys read-only.
                    // Each level is checked for null before the walk goes deeper.
                    keyPath = Registry.LocalMachine.OpenSubKey(key);

                    if (keyPath != null)
                    {
                        // Walks exactly two levels below the vendor key (product, then version)
                        // and reads DisplayName from each version key. Names stored on the product
                        // key itself or deeper down are not collected.
                        foreach (string subkeyName in keyPath.GetSubKeyNames())
                        {
                            RegistryKey productKey = keyPath.OpenSubKey(subkeyName);
                            if (productKey != null)
                            {
                                foreach (string pkey in productKey.GetSubKeyNames())
                                {
                                    RegistryKey versionKey = productKey.OpenSubKey(pkey);
                                    if (versionKey != null)
                                    {
                                        // The null-conditional skips version keys that have no
                                        // DisplayName. Names are trimmed before both the duplicate
                                        // check and the add, so " X " and "X" count as one entry.
                                        var displayName = versionKey.GetValue("DisplayName")?.ToString();
                                        if (!string.IsNullOrEmpty(displayName) && !reg.Contains(displayName.Trim()))
                                        {
                                            reg.Add(displayName.Trim());
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                return reg;
            }
            catch
            {
                // Any exception, such as denied access to a subkey, discards the partial list and
                // yields null. Callers must therefore check for null as well as for an empty list,
                // which is what they get when no Autodesk key exists.
                return null;
            }
        }

        /// <summary>
        /// 创建提示信息
        /// </summary>
        /// <returns></returns>
        public Canvas CreatedMessage()
        {
            // The canvas only positions the panel: the 340x140 text block is pinned 5 units from
            // the top and right edges of whatever size the canvas is given.
            Canvas bg = new Canvas();
            TextBlock tb = new TextBlock();
            tb.Background = (System.Windows.Media.Brush)new System.Windows.Media.BrushConverter().ConvertFrom("#E4E4E4");
            tb.Height = 140;
            tb.Width = 340;
            tb.LineHeight = 20;
            tb.Padding = new System.Windows.Thickness(5);
            TextBlock tb1 = new TextBlock();
            tb1.Text = "温馨提示";
            tb1.FontSize = 14;
            tb1.FontWeight = System.Windows.FontWeights.Bold;
            tb1.Height = 28;
            tb1.Width = 320;
            tb1.TextAlignment = System.Windows.TextAlignment.Center;
            // The title goes into a Grid placed inline, so it can be centred across its fixed 320
            // width inside the text flow.
            Grid g = new Grid();
            g.Children.Add(tb1);

            System.Windows.Documents.Run r = new System.Windows.Documents.Run() { Text = "打开图纸后，绘图工具将自动获取CAD视图界面。" };
            System.Windows.Documents.Run r1 = new System.Windows.Documents.Run() { Text = "1、自动截取CAD图纸上选择的区域，保存为一张不透明的图片；（区域厚度x，y为正，透明为负）" };
            System.Windows.Documents.Run r2 = new System.Windows.Documents.Run() { Text = "2、自动保存截图上的线条坐标，记录起终点、粗细、颜色等" };
            System.Windows.Documents.Run r3 = new System.Windows.Documents.Run() { Text = "如果没有获取到CAD设置，请从菜单栏重新进入图纸。" };
            // The order of the inlines sets the reading order: the title, then the four hint runs,
            // each preceded by a line break.
            tb.Inlines.Add(g);
            tb.Inlines.Add(new System.Windows.Documents.LineBreak());
            tb.Inlines.Add(r);
            tb.Inlines.Add(new System.Windows.Documents.LineBreak());
            tb.Inlines.Add(r1);
            tb.Inlines.Add(new System.Windows.Documents.LineBreak());
            tb.Inlines.Add(r2);
            tb.Inlines.Add(new System.Windows.Documents.LineBreak());
            tb.Inlines.Add(r3);
            tb.SetValue(Canvas.TopProperty, 5.0);
            tb.SetValue(Canvas.RightProperty, 5.0);
            bg.Children.Add(tb);
            return bg;
        }

        /// <summary>
        /// 打开一张图纸
        /// </summary>
        /// <param name="fdwgFile"></param>
        /// <param name="appOleId"></param>
        /// <returns></returns>
        public int OnOpenDwg(string fdwgFile, string appOleId)
        {
            // The native import uses CharSet.Unicode, so strings are passed as UTF-16. Because
            // SetLastError is set, Marshal.GetLastWin32Error can be read right after this call.
            // The meaning of the returned values is defined by the native library.
            return AutoCADHelper.OpenDwg(fdwgFile, appOleId);
        }
        /// <summary>
        /// 新建一张图纸
        /// </summary>
        /// <param name="fdwgFile"></param>
        /// <param name="appOleId"></param>
        /// <returns></returns>
        public int OnNewDwg(string fdwgFile, string appOleId)
        {
            return AutoCADHelper.NewDwg(fdwgFile, appOleId);
        }
        /// <summary>
        /// 捕捉图片
        /// </summary>
        /// <param name="wfmgFile"></param>
        /// <returns></returns>
        public bool OnCatchImage(string wfmgFile)
        {
            return AutoCADHelper.CatchImage(wfmgFile);
        }
        /// <summary>
        /// 关闭CAD
        /// </summary>
        /// <returns></returns>
        public bool OnCloseCad()
        {
            // Nothing here tracks whether a drawing is open, so deciding when to close CAD is left
            // entirely to callers.
            return AutoCADHelper.CloseCad();
        }
        #endregion Method
    }
}
