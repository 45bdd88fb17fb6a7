// Stand-in for the cloud platform server: the file API (fileapi/FileOperate...): file keys, chunked upload and ranged download of files kept in the data folder.
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text.RegularExpressions;

namespace VeldeVo.CloudStandInServer
{
    public partial class CloudServer
    {
        private const string PmsBucket = "pms";
        private const string PhotoBucket = "photo";

        public string StoredFile(string bucket, string key)
        {
            string safe = Regex.Replace(key ?? string.Empty, @"[^\w\.\-]", "_");
            return Path.Combine(_settings.DataFolder, "files", Regex.Replace(bucket ?? string.Empty, @"[^\w\-]", "_"), safe);
        }

        private static string Md5(string file)
        {
            using (MD5 md5 = MD5.Create())
            using (FileStream stream = File.OpenRead(file))
                return BitConverter.ToString(md5.ComputeHash(stream)).Replace("-", "").ToLower();
        }

        /// <summary>
        /// Range: bytes=起点-终点，取起点
        /// </summary>
        private static long RangeStart(Request request, out long end)
        {
            end = -1;
            Match m = Regex.Match(request.Header("Range") ?? string.Empty, @"bytes=(\d+)-(\d*)");
            if (!m.Success) return 0;
            if (m.Groups[2].Value.Length > 0) end = long.Parse(m.Groups[2].Value);
            return long.Parse(m.Groups[1].Value);
        }

        private bool HandleFile(Request request)
        {
            string controller = request.Segments.Length > 2 ? request.Segments[1] : string.Empty;
            string action = request.Segments.Length > 2 ? request.Segments[2].ToLowerInvariant() : string.Empty;
            bool noAuth = controller.EndsWith("NoAuth", StringComparison.OrdinalIgnoreCase);
            if (!noAuth && ApiSession(request) == null)
            {
                Reply(request.Context, 401, "text/plain", new byte[0]);
                return true;
            }
            if (controller.StartsWith("FileServerManager", StringComparison.OrdinalIgnoreCase) && action == "getfileserverparams")
                return Json(request, new { OperateResult = "0", FileServerType = "PmsOss" });
            if (!controller.StartsWith("FileOperate", StringComparison.OrdinalIgnoreCase)) return false;

            string file = StoredFile(request.Query["fileBucket"], request.Query["fileKey"]);
            long end;
            switch (action)
            {
                case "getserverfilekey":
                    return Json(request, new { OperateResult = 0, FileBucket = PmsBucket, FileKey = Guid.NewGuid().ToString("N") + Path.GetExtension(request.Query["FileName"] ?? string.Empty) });
                case "getuploadedfilelength":
                    return Json(request, File.Exists(file) ? new FileInfo(file).Length : 0L);
                case "uploadfile":
                    {
                        // 块写在Range起点处，服务端文件据此续传
                        long start = RangeStart(request, out end);
                        Directory.CreateDirectory(Path.GetDirectoryName(file));
                        using (FileStream stream = new FileStream(file, FileMode.OpenOrCreate, FileAccess.Write))
                        {
                            if (start > stream.Length) { Reply(request.Context, 416, "text/plain", new byte[0]); return true; }
                            stream.SetLength(start);
                            stream.Seek(start, SeekOrigin.Begin);
                            stream.Write(request.Body, 0, request.Body.Length);
                        }
                        return Json(request, 0);
                    }
                case "getuploadfileinfo":
                    return Json(request, File.Exists(file) ? (object)new { OperateResult = 0, FileMd5 = Md5(file) } : new { OperateResult = 51 });
                case "getdownloadfileinfo":
                    return Json(request, File.Exists(file) ? (object)new { OperateResult = 0, FileLength = new FileInfo(file).Length, FileMd5 = Md5(file) } : new { OperateResult = 51 });
                case "downloadfile":
                    {
                        if (!File.Exists(file)) return false;
                        // 返回[起点,终点)的字节，不超过文件尾
                        long start = RangeStart(request, out end);
                        using (FileStream stream = File.OpenRead(file))
                        {
                            long stop = end < 0 || end > stream.Length ? stream.Length : end;
                            byte[] data = new byte[Math.Max(0, stop - start)];
                            stream.Seek(Math.Min(start, stream.Length), SeekOrigin.Begin);
                            int read = 0, n;
                            while (read < data.Length && (n = stream.Read(data, read, data.Length - read)) > 0) read += n;
                            Reply(request.Context, 200, "application/octet-stream", data);
                        }
                        return true;
                    }
                case "deletefile":
                    File.Delete(file);
                    return Json(request, 0);
                case "deletefiles":
                    foreach (var item in Newtonsoft.Json.JsonConvert.DeserializeObject<Tuple<Guid[], string, string[]>[]>(request.BodyText) ?? new Tuple<Guid[], string, string[]>[0])
                        foreach (string key in item.Item3 ?? new string[0]) File.Delete(StoredFile(item.Item2, key));
                    return Json(request, 0);
            }
            return false;
        }
    }
}
