using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using OpenMcdf;

namespace VeldeVo.MainModel.StartUI
{
    //
    // Revit文件（rvt、rfa、rte）是复合文档，保存时的版本写在流 BasicFileInfo 的UTF-16文字里：
    // "Format: 2019"，较早的文件只有 "Autodesk Revit 2016 (Build: ...)"
    //
    public static class RvtFileVersion
    {
        //
        // 读到版本时写入nVersion并返回true；不是Revit文件或读不出版本时返回false，nVersion不变
        //
        public static bool CheckRteFileVersion(string strFile, ref int nVersion)
        {
            try
            {
                byte[] data;
                using (RootStorage root = RootStorage.OpenRead(strFile))
                using (Stream stream = root.OpenStream("BasicFileInfo"))
                using (MemoryStream memory = new MemoryStream())
                {
                    stream.CopyTo(memory);
                    data = memory.ToArray();
                }

                // 文字前的二进制字段长度不定，两种字节对齐都解码
                string strText = Encoding.Unicode.GetString(data) + "\n" + Encoding.Unicode.GetString(data, 1, Math.Max(data.Length - 1, 0));
                Match match = Regex.Match(strText, "Format: ([2][0][0-9][0-9])");
                if (!match.Success)
                {
                    match = Regex.Match(strText, "Autodesk Revit ([2][0][0-9][0-9])");
                }
                if (!match.Success)
                {
                    return false;
                }
                nVersion = int.Parse(match.Groups[1].Value);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
