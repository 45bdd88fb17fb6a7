using System.IO;
using VeldeVo.ZL.Entity.Constant;
using VeldeVo.ZL.Library.IO;

namespace DebenuPDFLibraryDLL1012
{
    /// <summary>
    /// 程序共用的PDF库实例（动态库在 Install\Bin 下）
    /// </summary>
    public class PmPdfLibrary : PDFLibrary
    {
        private static readonly object Lock = new object();

        private static PmPdfLibrary _instance;

        public static PmPdfLibrary Instance
        {
            get
            {
                LoadInstance();
                return _instance;
            }
        }

        private PmPdfLibrary(string dllFileName) : base(dllFileName)
        {
        }

        /// <summary>
        /// 首次调用时创建实例
        /// </summary>
        public static void LoadInstance()
        {
            lock (Lock)
            {
                if (_instance == null)
                {
                    _instance = new PmPdfLibrary(Path.Combine(FileHelper.GetAppPath(), @"Install\Bin", Constant.Files.DebenuPdfLibraryDll1012));
                }
            }
        }

        /// <summary>
        /// 本程序生成的PDF文件不加密码
        /// </summary>
        public string GetPdfKey()
        {
            return string.Empty;
        }
    }
}
