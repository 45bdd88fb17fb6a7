using System.Runtime.InteropServices;

namespace VeldeVo.ZL.Win32
{
    /// <summary>
    /// kernel32.dll 中用到的函数
    /// </summary>
    public static class Kernel32
    {
        [DllImport("kernel32.dll", CharSet = CharSet.Unicode)]
        public static extern int GetPrivateProfileInt(string lpAppName, string lpKeyName, int nDefault, string lpFileName);
    }
}
