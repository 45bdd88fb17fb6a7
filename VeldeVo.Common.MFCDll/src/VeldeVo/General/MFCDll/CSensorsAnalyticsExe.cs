/*
 * Runs an external executable: each static method formats one command line and passes it with the
 * file name to Module1.StartExe, returning that result, and Release calls a Module1 routine.
 */
namespace VeldeVo.General.MFCDll
{
    using ATL;
    using System.Runtime.CompilerServices;

    public class CSensorsAnalyticsExe
    {
        public static void Release()
        {
            Module1.void___cdecl__CSensorsAnalyticsExe_Release_0();
        }

        //启动统计程序登录；程序不在时返回false
        public static bool DoSensorsLogin(int nRockType, string strUserName, string strSoftName, string strVersion)
        {
            // With (1, user, app, 2.0) the arguments read: login 1 "user" "app" "2.0".
            return Module1.StartExe("SensorsAnalytics.exe", string.Format("login {0} \"{1}\" \"{2}\" \"{3}\"", nRockType, strUserName, strSoftName, strVersion));
        }

        //启动统计程序发送一条命令；程序不在时返回false
        public static bool DoCommand(string strCommand, string strParam)
        {
            return Module1.StartExe("SensorsAnalytics.exe", string.Format("command \"{0}\" \"{1}\"", strCommand, strParam));
        }
    }
}
