using System.Collections.Generic;
using System.Drawing.Printing;
using System.Linq;

namespace VeldeVo.ZL.Library.WinSystem
{
    /// <summary>
    /// 系统打印机
    /// </summary>
    public static class Printer
    {
        /// <summary>
        /// 已安装的打印机名称
        /// </summary>
        public static List<string> GetSystemPrinters()
        {
            return PrinterSettings.InstalledPrinters.Cast<string>().ToList();
        }

        /// <summary>
        /// 默认打印机名称，没有打印机时为空字符串
        /// </summary>
        public static string GetDefaultPrinter()
        {
            var settings = new PrinterSettings();
            return settings.IsValid ? settings.PrinterName : string.Empty;
        }

        /// <summary>
        /// 保存的打印机仍已安装时用它，否则用默认打印机
        /// </summary>
        public static string GetEffectivePrinter(string printerName)
        {
            return !string.IsNullOrEmpty(printerName) && GetSystemPrinters().Contains(printerName) ? printerName : GetDefaultPrinter();
        }

        /// <summary>
        /// 打印机上指定名称的纸张，找不到时为该打印机的默认纸张
        /// </summary>
        public static PaperSize GetPaper(string printerName, string paperName)
        {
            var settings = new PrinterSettings { PrinterName = GetEffectivePrinter(printerName) };
            return settings.PaperSizes.Cast<PaperSize>().FirstOrDefault(p => p.PaperName == paperName)
                ?? settings.DefaultPageSettings.PaperSize;
        }
    }
}
