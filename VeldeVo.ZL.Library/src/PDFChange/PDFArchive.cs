using System.IO;
using DebenuPDFLibraryDLL1012;

namespace VeldeVo.ZL.Library.PDFChange
{
    /// <summary>
    /// PDF 文件合并、书签（Debenu PDF Library，动态库在给定目录下）
    /// </summary>
    public class PDFArchive : PDFLibrary
    {
        public const string DllName = "DebenuPDFLibraryDLL1012.dll";

        public PDFArchive(string dllPath) : base(Path.Combine(dllPath, DllName))
        {
        }

        /// <summary>
        /// 释放动态库：这里的库是托管实现，没有要释放的句柄
        /// </summary>
        public void Dispose(bool disposing)
        {
        }
    }
}
