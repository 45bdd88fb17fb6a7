using System;
using System.Runtime.InteropServices;
using System.Text;

namespace PMProcessCommLib
{
    /// <summary>
    /// Win32 wrappers for the INI-style settings file shared by host and worker.
    /// </summary>
    public class Common
    {

        /// <summary>
        /// Copies at most nSize characters, including the terminator, into the buffer and returns
        /// the count copied; longer values are cut.
        /// </summary>
        [DllImport("kernel32")]
        public static extern UInt32 GetPrivateProfileString(string lpAppName,
                                                            string lpKeyName,
                                                            string lpDefault,
                                                            StringBuilder lpReturnedString,
                                                            int nSize,
                                                            string lpFileName);

        [DllImport("kernel32")]
        public static extern bool WritePrivateProfileString(string lpAppName, string lpKeyName, string lpString, string lpFileName);
    }
}
