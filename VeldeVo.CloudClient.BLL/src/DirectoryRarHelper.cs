/*
 * Extracts an archive into a folder by starting an external command-line program and waiting for
 * it, with optional cancellation. The program path comes from client configuration and falls back
 * to a fixed default. It is cached in a static field after the first lookup.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using VeldeVo.Log;

namespace VeldeVo.CloudClient.BLL
{
    public class DirectoryRarHelper
    {
        /// <summary>
        /// Cached program path. Once non-empty it is returned without reading the configuration
        /// again, even if the file later disappears.
        /// </summary>
        private static string _unzipExe;
        
        /// <summary>
        /// 获得服务器WinRar的目录
        /// </summary>
        /// <returns></returns>
        private static string GetUnZipExePath()
        {
            if (!string.IsNullOrEmpty(_unzipExe)) return _unzipExe;

            _unzipExe = GlobalClientObject.CloudClientConfig?.UnZipExePath;

            if(string.IsNullOrEmpty(_unzipExe))
                _unzipExe = "D:\\Program Files\\WinRAR\\Rar.exe";

            // A missing file only produces a warning here; UnZipDirectory checks existence again
            // and stops.
            if (!File.Exists(_unzipExe))
            {
                PmLog.Instance.Warn(typeof(DirectoryRarHelper), "The unzip exe is not exists in GetUnZipExePath,_unzipExe:{0}", _unzipExe);
            }
            return _unzipExe;
        }

        /// <summary>
        /// 解压文件夹到指定目录
        /// </summary>
        /// <param name="unzipFileSavePath"></param>
        /// <param name="zipFileFullName"></param>
        /// <param name="cancelToken"></param>
        /// <returns></returns>
        public static string UnZipDirectory(string unzipFileSavePath, string zipFileFullName, CancellationTokenSource cancelToken)
        {
            var fileExecPath = GetUnZipExePath();
            if (!File.Exists(fileExecPath))
            {
                PmLog.Instance.Warn(typeof(DirectoryRarHelper), "系统服务器上缺少必须的解压程序文件，不能完成相应操作!");
                return string.Empty;
            }


            try
            {
                if (!Directory.Exists(unzipFileSavePath))
                    Directory.CreateDirectory(unzipFileSavePath);

                var process = new System.Diagnostics.Process();
                // Arguments take the form x "archive" "target", with each path quoted so that
                // spaces survive.
                string commands = " x ";
                commands += $" \"{zipFileFullName}\""; //指定解压包路径
                commands += $" \"{unzipFileSavePath}\""; //指定解压目录 （如果解压目录不存在的话，则会创建）


                process.StartInfo.FileName = fileExecPath;
                process.StartInfo.Arguments = commands;
                process.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                process.Start();

                // With a token, the process is polled once a second and killed on cancellation,
                // which returns an empty string. Without a token the call blocks until the process
                // exits.
                if (cancelToken != null)
                {
                    while (!process.HasExited)
                    {
                        if (cancelToken.IsCancellationRequested)
                        {
                            process.Kill();
                            return string.Empty;
                        }
                        Thread.Sleep(1000);
                    }
                }
                else
                    process.WaitForExit();
            }
            catch (Exception exception)
            {
                PmLog.Instance.Error(typeof(DirectoryRarHelper), "Exception in UnZipDirectory,InnerMessage:{0},Message:{1}", exception.InnerException?.Message, exception.Message);
                return string.Empty;
            }


            // The save path is returned once the process has exited, whatever its exit code.
            return unzipFileSavePath;
        }
    }
}
