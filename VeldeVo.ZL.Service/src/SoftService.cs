/*
 * Wraps two native libraries loaded from the Otherlib folder: one checks for updates and uploads
 * error reports, the other sends usage events. Managed methods gather the executable's file
 * version, build JSON lists of name/value parameters and pass plain strings to the native entry
 * points. InitSensors sets up the event library with a work path, user id and parameters, the
 * command methods send named events through DoCommand, and ReleaseSensors calls its release entry.
 * SubmitException writes a log and a screenshot to the temp folder on a background task, passes
 * both paths to the error-report call and then sends an EventError command.
 */
using VeldeVo.ZL.Entity.Constant;
using VeldeVo.ZL.Library;
using VeldeVo.ZL.Library.IO;
using VeldeVo.ZL.Library.Sensors;
using VeldeVo.ZL.Objects.Convert;
using VeldeVo.ZL.Win32;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using Win32 = VeldeVo.ZL.Win32;

namespace VeldeVo.ZL.Service
{
    public class SoftService
    {
        /// <summary>
        /// The update call takes the program's version as five separate integers: the four file
        /// version parts plus a development number.
        /// </summary>
        [DllImport(@"Otherlib\PMUpdate.dll", CharSet = CharSet.Unicode, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private extern static int NotifyUpdate(int msgHandle, string softId, string areaId, string appPath, int ver1, int ver2, int ver3, int ver4, int ver5, bool isAuto);

        /// <summary>
        /// 提交异常
        /// </summary>
        [DllImport(@"Otherlib\PMUpdate.dll", CharSet = CharSet.Auto, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private extern static int SubmitBugFile(
          int msgHandle,
          [MarshalAs(UnmanagedType.LPStr)]StringBuilder softId,
          [MarshalAs(UnmanagedType.LPStr)]StringBuilder areaId,
          [MarshalAs(UnmanagedType.LPStr)]StringBuilder lockCode,
          [MarshalAs(UnmanagedType.LPStr)]StringBuilder softVersion,
          [MarshalAs(UnmanagedType.LPStr)]StringBuilder logFile,
          [MarshalAs(UnmanagedType.LPStr)]StringBuilder catchScreenFile);
        #region Sensors

        [DllImport(@"Otherlib\SensorsUpload.dll", CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private extern static int DoInitSensors(string pWorkPath, string pDistinct_id, int author_mode, string pApp_type, string pApp_version, string pJsonParamInfo);

        [DllImport(@"Otherlib\SensorsUpload.dll", CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private extern static int DoCommand(string pCommand, string pCommandParam);

        [DllImport(@"Otherlib\SensorsUpload.dll", CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private extern static void DoReleaseSensors();

        #endregion

        /// <summary>
        /// 检查更新
        /// </summary>
        public static int CheckUpdate(int handle, string softId, string areaId, bool isAuto)
        {
            // Reads DEV from the AUTO section of the version INI file; when the key or file is
            // missing the Win32 call returns the default 0.
            int verDev = Win32.Kernel32.GetPrivateProfileInt("AUTO", "DEV", 0, Variable.AutoVersionFilePath);
            FileVersionInfo ver = FileVersionInfo.GetVersionInfo(Application.ExecutablePath);
            return NotifyUpdate(handle, softId, areaId, FileHelper.GetAppPath(),
                ver.FileMajorPart, ver.FileMinorPart, ver.FileBuildPart, ver.FilePrivatePart, verDev, isAuto);
        }

        /// <summary>
        /// 获取软件版本信息
        /// </summary>
        public static string GetSoftVersion()
        {
            FileVersionInfo ver = FileVersionInfo.GetVersionInfo(Application.ExecutablePath);
            return ver.FileVersion;
        }

        public static int InitSensors(int mode, string lockCode, string zzUserId, string zzUserName, string softName)
        {
            // The event library works in tools\sensorsdata under the application folder.
            var path = Path.Combine(FileHelper.GetAppPath(), @"tools\sensorsdata");
            var version = GetSoftVersion().ToString();
            // The lock code and user name travel as a JSON list of name/value pairs, while the
            // user id is passed separately as the distinct id.
            var jsonParamInfo = Converter<List<TemplateCommandParameter>>.JsonSerialize(
                new List<TemplateCommandParameter>()
                {
                    new TemplateCommandParameter(){name="t_lock_code",value=lockCode},
                    new TemplateCommandParameter(){name="t_zz_user",value=zzUserName}
                }
            );

            return DoInitSensors(path, zzUserId, mode, softName, version, jsonParamInfo);
        }

        /// <summary>
        /// 释放神测
        /// </summary>
        public static void ReleaseSensors()
        {
            DoReleaseSensors();
        }

        /// <summary>
        /// 发送之间
        /// </summary>
        public static int SensorsCommand(string commandName)
        {
            // Sends the bare event name with an empty parameter string.
            return DoCommand(commandName, "");
        }

        /// <summary>
        /// 部件统计
        /// </summary>
        public static int SensorsFuncCommand(string funcName, string funcCaption)
        {
            // Function usage is always reported under the EventFunc event, with the function's
            // name and caption as parameters.
            var jsonParamInfo = Converter<List<TemplateCommandParameter>>.JsonSerialize(
                new List<TemplateCommandParameter>()
                {
                    new TemplateCommandParameter(){name="t_func_name",value=funcName},
                    new TemplateCommandParameter(){name="t_func_caption",value=funcCaption}
                }
            );
            return DoCommand("EventFunc", jsonParamInfo);
        }

        /// <summary>
        /// Sensors功能
        /// </summary>
        public static int SensorsCommand(string commandName, string soft, string area, string spec)
        {
            // Unlike the one-argument overload, this one attaches software, area and spec values
            // as JSON parameters.
            var jsonParamInfo = Converter<List<TemplateCommandParameter>>.JsonSerialize(
                new List<TemplateCommandParameter>()
                {
                    new TemplateCommandParameter(){name="t_soft",value=soft},
                    new TemplateCommandParameter(){name="t_area",value=area},
                    new TemplateCommandParameter(){name="t_spec",value=spec}
                }
            );
            return DoCommand(commandName, jsonParamInfo);
        }

        /// <summary>
        /// 提交报错信息
        /// </summary>
        public static void SubmitException(int handle, string softId, string areaId, string lockCode, Exception ex)
        {
            // The work runs on a background task so the caller returns at once; the method gives
            // no result and no way to wait for the upload.
            Task.Factory.StartNew(() =>
            {
                try
                {
                    var version = GetSoftVersion().ToString();

                    // A new GUID per call keeps log files from colliding when several errors are
                    // submitted.
                    var logFile = Path.Combine(Variable.TempFloder, Guid.NewGuid() + ".log");
                    using (var writer = new StreamWriter(logFile, false, Encoding.UTF8))
                    {
                        // Thirteen blank lines precede the header block in every log written here.
                        for (int i = 0; i < 13; i++) { writer.WriteLine(); }
                        writer.Write(string.Format("错误日志-{0}\r\n", DateTime.Now));
                        writer.Write(string.Format("#################？更多信息？###################\r\n"));
                        writer.Write(string.Format("##ExceptionSource={0}\r\n", ex.Source));                        
                        writer.Write(string.Format("##Version={0}\r\n", version));
                        writer.Write(string.Format("##ExceptionType={0}\r\n", ex.GetType()));
                        writer.Write(string.Format("##ExceptionMessage={0}\r\n", ex.Message));
                        writer.Write(string.Format("##ExceptionStackTrace={0}\r\n", ex.StackTrace));
                        writer.Write(string.Format("##ExceptionTargetSite={0}\r\n", ex.TargetSite));
                    }

                    // The screenshot gets its own GUID name in the same temp folder as the log.
                    var screenFile = Path.Combine(Variable.TempFloder, Guid.NewGuid() + ".jpg");

                    SystemInfo.SaveScreen(screenFile);

                    // softId must parse as an integer; for "12" the first argument becomes A12J,
                    // and a non-numeric id throws and ends the submission before the upload.
                    var lockCode0 = string.Format("A{0}J", Convert.ToInt32(softId));

                    SubmitBugFile(handle, new StringBuilder(lockCode0), new StringBuilder(areaId), new StringBuilder(lockCode), new StringBuilder(version), new StringBuilder(logFile), new StringBuilder(screenFile));

                    // The error event is sent only after the report call returns, so a failure
                    // earlier in this block skips it.
                    SensorsCommand("EventError");
                }
                catch (Exception ex2)
                {
                    // Failures while reporting are written to the console and swallowed, so one
                    // error report never raises a second exception in the caller.
                    Console.WriteLine(ex2);
                }
            });
        }
    }
}
