/*
 * Saves the current default printer name so it can be restored later; the code here never changes
 * the default except to restore the saved name.
 */
using DebenuPDFLibraryDLL1012;
using VeldeVo.ZL.Win32;
using System.Drawing.Printing;

namespace VeldeVo.ZL.Bussiness.PrintDocument
{
    public class PrinterChanged
    {
        private static string defprinter;
        /// <summary>
        /// 打印开始时获取系统当前默认打印机
        /// </summary>
        public static void GetSystemDefPrinter()
        {
            System.Drawing.Printing.PrintDocument syspm = new System.Drawing.Printing.PrintDocument();
            defprinter = syspm.PrinterSettings.PrinterName;
            syspm.Dispose();
        }

        /// <summary>
        /// 恢复系统默认打印机
        /// </summary>
        public static void SetSystemDefPrinter()
        {
            // Does nothing until GetSystemDefPrinter has stored a non-empty name.
            if(!string.IsNullOrEmpty(defprinter))
            {
                WinspoolDrv.SetDefaultPrinter(defprinter);
            }
        }
    }

    public class PrintPdf
    {
    }
}
