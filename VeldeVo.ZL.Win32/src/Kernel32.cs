using VeldeVo.ZL.Library.IO;

namespace VeldeVo.ZL.Win32
{
    /// <summary>
    /// kernel32.dll 中用到的函数
    /// </summary>
    public static class Kernel32
    {
        /// <summary>
        /// Managed form of the profile function (it runs off Windows as well): the integer under
        /// the key, nDefault when the file, section or key is missing.
        /// </summary>
        public static int GetPrivateProfileInt(string lpAppName, string lpKeyName, int nDefault, string lpFileName)
        {
            int value;
            string text = new IniFile(lpFileName).ReadString(lpAppName, lpKeyName, null);
            return text == null ? nDefault : int.TryParse(text, out value) ? value : 0;
        }
    }
}
