using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Management;
using System.Windows.Forms;
using VeldeVo.ZL.Library.IO;

namespace VeldeVo.ZL.Library
{
    /// <summary>
    /// 本机信息
    /// </summary>
    public static class SystemInfo
    {
        /// <summary>
        /// 本机硬件标识：CPU序列号与主板序列号的MD5（WMI）
        /// </summary>
        public static string GetHardwarId()
        {
            return FileHelper.StrToMD5(ReadWmi("Win32_Processor", "ProcessorId") + "|" + ReadWmi("Win32_BaseBoard", "SerialNumber")).ToUpper();
        }

        private static string ReadWmi(string wmiClass, string property)
        {
            using (var searcher = new ManagementObjectSearcher("SELECT " + property + " FROM " + wmiClass))
            {
                return searcher.Get().Cast<ManagementBaseObject>().Select(o => o[property]?.ToString()?.Trim()).FirstOrDefault() ?? string.Empty;
            }
        }

        /// <summary>
        /// 主屏幕截图保存为JPG文件
        /// </summary>
        public static void SaveScreen(string fileName)
        {
            Rectangle bounds = Screen.PrimaryScreen.Bounds;
            using (var bitmap = new Bitmap(bounds.Width, bounds.Height))
            {
                using (var graphics = Graphics.FromImage(bitmap))
                {
                    graphics.CopyFromScreen(bounds.Location, Point.Empty, bounds.Size);
                }
                bitmap.Save(fileName, ImageFormat.Jpeg);
            }
        }
    }
}
