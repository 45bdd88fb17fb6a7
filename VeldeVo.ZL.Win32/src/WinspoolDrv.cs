using System.Runtime.InteropServices;

namespace VeldeVo.ZL.Win32
{
    /// <summary>
    /// winspool.drv 中用到的函数
    /// </summary>
    public static class WinspoolDrv
    {
        [DllImport("winspool.drv", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern bool SetDefaultPrinter(string name);
    }
}
